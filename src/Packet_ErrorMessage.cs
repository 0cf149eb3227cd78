/*
 * Turns server error and disconnect packets into client reactions. These reactions are log
 * entries, a localized message in one of several UI forms, and a reset of client state that was
 * waiting on the failed request. The Receive_Error overloads for MMO, CHAT and raw codes cast the
 * wire code to E_ERR_PACKET and ask GetErrorMessageFunction for a display delegate. That lookup
 * runs the code-specific resets at once, before it returns. Receive_Error2 handles only the
 * quest-condition portal failure, and ReceiveError3 picks the display form from errorType rather
 * than from the code. Message text for every form comes from GetErrorMessage.
 */
using MMO;
using System;
using UnityEngine;

/// <summary>
/// Has no fields and keeps no state of its own; every member works through singleton instances of
/// other managers, so what happens depends on which of those singletons exist when a packet
/// arrives.
/// </summary>
public class Packet_ErrorMessage
{
    public static void Receive_Error(MMO.Receive_Error _error)
    {
        // The wire code is widened to int and cast to the enum. A value with no named member still
        // casts, then reaches the default tooltip branch of the lookup.
        E_ERR_PACKET errorCode = (E_ERR_PACKET)((int)_error.errorCode);
        LogMgr.LogWarning(LogEnum.MMOPacket, "Error Code = {0}, Error Type = {1}, Error ID = {2}", new object[]
        {
            _error.errorCode,
            errorCode.ToString(),
            _error.packetID.ToString()
        });
        // The same three values are logged a second time on the Default channel, formatted up
        // front and passed with an empty argument array.
        LogMgr.Log(LogEnum.Default, string.Format("Error Code = {0}, Error Type = {1}, Error ID = {2}", new object[]
        {
            _error.errorCode,
            errorCode.ToString(),
            _error.packetID.ToString()
        }), new object[0]);
        Debug.LogWarning(errorCode);
        // Looking up the delegate already runs the code's side effects, such as a warp reset, a
        // gacha reset or an event registration. The returned delegate only shows the message, and
        // null means nothing more is shown.
        VoidPDelegate<E_ERR_PACKET> errorMessageFunction = Packet_ErrorMessage.GetErrorMessageFunction(errorCode);
        if (errorMessageFunction != null)
        {
            errorMessageFunction(errorCode);
        }
    }

    /// <summary>
    /// This overload does no delegate lookup, so every code except
    /// ERR_PORTAL_CONDITION_NOTCOMPLETQUEST is only logged and produces no UI and no state reset.
    /// </summary>
    public static void Receive_Error(MMO.Receive_Error2 _error)
    {
        E_ERR_PACKET errorCode = (E_ERR_PACKET)((int)_error.errorCode);
        LogMgr.LogWarning(LogEnum.MMOPacket, "Error2222 Code = {0}, Error Type = {1}, Error ID = {2}", new object[]
        {
            _error.errorCode,
            errorCode.ToString(),
            _error.packetID.ToString()
        });
        LogMgr.Log(LogEnum.Default, string.Format("Error2222 Code = {0}, Error Type = {1}, Error ID = {2}", new object[]
        {
            _error.errorCode,
            errorCode.ToString(),
            _error.packetID.ToString()
        }), new object[0]);
        // addinfo is narrowed to int and read as a quest id by DirectShowErrorMessage.
        Packet_ErrorMessage.DirectShowErrorMessage(errorCode, (int)_error.addinfo);
    }

    /// <summary>
    /// Here the server picks the display form through errorType, and the error code only selects
    /// the text. No code-specific reset from GetErrorMessageFunction runs on this path.
    /// </summary>
    public static void ReceiveError3(MMO.Receive_Error3 error)
    {
        E_ERR_PACKET errorCode = (E_ERR_PACKET)((int)error.errorCode);
        LogMgr.Log(LogEnum.Default, string.Format("MMO.Receive_Error3 type = {0}, code = {1}, packetID = {2}", new object[]
        {
            error.errorType,
            errorCode,
            error.packetID
        }), new object[0]);
        // The mapping is 0 for a tooltip, 10 for a chat system notice and 20 for a one-button
        // popup. 21 gives a popup whose confirm quits the application, and 22 a popup whose
        // confirm returns to the login scene. Any other errorType is logged and nothing is shown.
        if (error.errorType == 0)
        {
            Packet_ErrorMessage.ShowErrorMessage_Tooltip(errorCode);
        }
        else
        {
            if (error.errorType == 10)
            {
                Packet_ErrorMessage.ShowErrorMessage_SystemNotice(errorCode);
            }
            else
            {
                if (error.errorType == 20)
                {
                    Packet_ErrorMessage.ShowErrorMessage_OneBtn(errorCode);
                }
                else
                {
                    if (error.errorType == 21)
                    {
                        Packet_ErrorMessage.ShowErrorMessageConfirmButton(ErrorTypeDefine.ETD_POPUP_SHUTDOWN, errorCode);
                    }
                    else
                    {
                        if (error.errorType == 22)
                        {
                            Packet_ErrorMessage.ShowErrorMessageConfirmButton(ErrorTypeDefine.ETD_POPUP_LOGIN, errorCode);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Chat-server codes are cast into the same E_ERR_PACKET table, so a chat code equal in value
    /// to an MMO code triggers the same resets and the same display.
    /// </summary>
    public static void Receive_Error(CHAT.Receive_Error _error)
    {
        E_ERR_PACKET errorCode = (E_ERR_PACKET)((int)_error.errorCode);
        LogMgr.LogWarning(LogEnum.MMOPacket, "CHAT Error Code = {0}, CHAT Error Type = {1}, CHAT Error ID = {2}", new object[]
        {
            _error.errorCode,
            errorCode.ToString(),
            _error.packetID.ToString()
        });
        VoidPDelegate<E_ERR_PACKET> errorMessageFunction = Packet_ErrorMessage.GetErrorMessageFunction(errorCode);
        if (errorMessageFunction != null)
        {
            errorMessageFunction(errorCode);
        }
    }

    /// <summary>
    /// Entry point for callers that already hold an enum value; it does the same lookup and display
    /// as the packet overloads, without logging.
    /// </summary>
    public static void Receive_Error(E_ERR_PACKET _error)
    {
        E_ERR_PACKET errorCode = _error;
        VoidPDelegate<E_ERR_PACKET> errorMessageFunction = Packet_ErrorMessage.GetErrorMessageFunction(errorCode);
        if (errorMessageFunction != null)
        {
            errorMessageFunction(errorCode);
        }
    }

    /// <summary>
    /// Disconnect reasons not listed here leave message null, so nothing is shown and the player stays
    /// in the current scene.
    /// </summary>
    public static void Disconnect_Error(E_DISCONNECTERR_PACKET _error)
    {
        string message = null;
        switch (_error)
        {
            case E_DISCONNECTERR_PACKET.SCI_NEW_LOGIN:
                message = CommonMethod.GetLocalText("SysMsg_Multiple_device_connect");
                break;
            case E_DISCONNECTERR_PACKET.SCI_DUPLICATED_LOGIN:
                message = CommonMethod.GetLocalText("SysMsg_Already_Connect_user");
                break;
            case E_DISCONNECTERR_PACKET.SCI_DUPLICATED_CHECKIN:
                message = CommonMethod.GetLocalText("SysMsg_overlap_checkin");
                break;
            case E_DISCONNECTERR_PACKET.SCI_SQL_CHARACTER_NOTEXIST:
                message = CommonMethod.GetLocalText("SysMsg_Character_not_info");
                break;
        }
        // A known reason always raises the tooltip. The same text goes to Disconnect_GoTitle only
        // when a packet manager instance exists; without one, only the tooltip appears.
        if (message != null)
        {
            CommonMethod.CreateEventOpenTooltip(message);
            if (WorldMap_PacketManager.instance != null)
            {
                WorldMap_PacketManager.instance.Disconnect_GoTitle(message);
            }
        }
    }

    /// <summary>
    /// Maps a code to its display delegate, but also runs each case's client-side reset
    /// immediately, so two calls repeat those effects. Null is returned for ERR_SUCCESS, the
    /// login-session, raid-not-open, quick-slot, duplicate, channel-full and revenge cases; these
    /// either handle their own display or show nothing. Every code not listed gets the tooltip.
    /// </summary>
    private static VoidPDelegate<E_ERR_PACKET> GetErrorMessageFunction(E_ERR_PACKET _error)
    {
        VoidPDelegate<E_ERR_PACKET> result = null;
        switch (_error)
        {
            case E_ERR_PACKET.ERR_SUCCESS:
                break;
            case E_ERR_PACKET.ERR_LOGIN_NOTEXISTSESSION:
                // No delegate is returned here because LoginFail opens its own popup, whose
                // confirm goes to the title.
                Packet_ErrorMessage.LoginFail();
                break;
            case E_ERR_PACKET.ERR_HERO_RESURRECTION_NOTENOUGHCRYSTAL:
                result = new VoidPDelegate<E_ERR_PACKET>(Packet_ErrorMessage.ShowErrorMessage_Tooltip);
                // Outside a dungeon, the local cash-revival count goes down by one and the death
                // UI is reactivated in its DEFAULT state for the local player's object id. Inside
                // a dungeon, only the tooltip appears.
                if (!WorldMap_FieldManager.instance.IsDungeon)
                {
                    WorldMap_PC_Controller localPlayerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
                    localPlayerController.AddCashRevivalCount(-1);
                    UI_WorldDie.instance.Activate(localPlayerController.objectID, WorldMap_UI_DIE_STATE.DEFAULT);
                }
                break;
            case E_ERR_PACKET.ERR_GUILD_NOT_EXIST:
                result = new VoidPDelegate<E_ERR_PACKET>(Packet_ErrorMessage.ShowErrorMessage_Tooltip);
                // These event registrations pass key values that are kept exactly as
                // written. Changing them changes which listener reacts.
                EventManager.instance.CreateEventRegister(EventManager.eMajorEventDefine.EMED_SUCCESIS_ENTER_GUILDARREST, (int)UI_GuildManager.GuildEvent.MMO_Guild_Not_Exist, EventManager.eEventDisseminate.None);
                break;
            case E_ERR_PACKET.ERR_SHOP_VERSION_DIFFERENT:
                result = new VoidPDelegate<E_ERR_PACKET>(Packet_ErrorMessage.ShowErrorMessage_Tooltip);
                // Registers a shop update event with the version-changed sub-key, alongside the
                // tooltip.
                EventManager.instance.CreateEventRegister(EventManager.eMajorEventDefine.EMED_UPDATE_SHOP, (int)UI_StoreManager.StoreEvent.MMO_Version_Changed, EventManager.eEventDisseminate.None);
                break;
            case E_ERR_PACKET.ERR_WARP_EQUALPOSITION:
            case E_ERR_PACKET.ERR_WARP_NOTEXIST_SECTOR:
            case E_ERR_PACKET.ERR_WARP_EQUALSECTION:
            case E_ERR_PACKET.ERR_WARP_NOTEXIST_WARPSECTOR:
            case E_ERR_PACKET.ERR_WARP_NOTINSTARTAREA:
            case E_ERR_PACKET.ERR_WARP_NOTVALIDDEST:
            case E_ERR_PACKET.ERR_WARP_SAMEREGION:
            case E_ERR_PACKET.ERR_WARP_NOTEXIST_SESSION:
            case E_ERR_PACKET.ERR_WARP_NOTWEBLOBBY:
            case E_ERR_PACKET.ERR_WARP_WEBLOBBYENTERFAIL:
            case E_ERR_PACKET.ERR_WARP_INVALIDREGION:
                // Every warp failure listed above shows the tooltip and also clears the local
                // player's warp flag through WarpError.
                result = new VoidPDelegate<E_ERR_PACKET>(Packet_ErrorMessage.ShowErrorMessage_Tooltip);
                Packet_ErrorMessage.WarpError();
                break;
            case E_ERR_PACKET.ERR_ITEM_GACHA_WRONG_OPEN_TYPE:
            case E_ERR_PACKET.ERR_ITEM_GACHA_NOTENUGHT_GACHABOX:
            case E_ERR_PACKET.ERR_ITEM_GACHA_NOTENUGHT_INVEN_SLOT:
            case E_ERR_PACKET.ERR_ITEM_GACHA_NOTENUGHT_INVEN_SLOT_ON_DB:
            case E_ERR_PACKET.ERR_ITEM_GACHA_INVALIDITEM:
            case E_ERR_PACKET.ERR_ITEM_GACHA_INVALID_CASHDATA:
            case E_ERR_PACKET.ERR_ITEM_GACHA_INVALID_REWARDDATA:
                // Gacha failures show the tooltip and also reset the inventory window through
                // ResetGacha.
                result = new VoidPDelegate<E_ERR_PACKET>(Packet_ErrorMessage.ShowErrorMessage_Tooltip);
                Packet_ErrorMessage.ResetGacha();
                break;
            case E_ERR_PACKET.ERR_PARTY_ISPARTYUSER:
            case E_ERR_PACKET.ERR_PARTY_CANNOTMOVETOREGION:
            case E_ERR_PACKET.ERR_PARTY_INVITE_OFFLINEUSER:
            case E_ERR_PACKET.ERR_PARTY_FULLPARTY:
                // Party failures use a popup with one confirm button instead of a tooltip.
                result = new VoidPDelegate<E_ERR_PACKET>(Packet_ErrorMessage.ShowErrorMessage_OneBtn);
                break;
            case E_ERR_PACKET.ERR_PORTAL_NOTINTONESERVER:
                result = new VoidPDelegate<E_ERR_PACKET>(Packet_ErrorMessage.ShowErrorMessage_Tooltip);
                Packet_ErrorMessage.Portal_Not_In_OneServer();
                break;
            case E_ERR_PACKET.ERROR_INVEN_NOT_ENOUGH_SLOT:
            case E_ERR_PACKET.ERROR_POST_NOT_ENOUGH_SLOT:
            case E_ERR_PACKET.ERROR_GOLD_HAVE_MAX_AMOUNT:
                // Slot and gold capacity errors go into the chat window as a system notice rather
                // than a popup or tooltip.
                result = new VoidPDelegate<E_ERR_PACKET>(Packet_ErrorMessage.ShowErrorMessage_SystemNotice);
                break;
            case E_ERR_PACKET.ERROR_FRIEND_ALREADY_REQUEST_USER:
                result = new VoidPDelegate<E_ERR_PACKET>(Packet_ErrorMessage.ShowErrorMessage_Tooltip);
                if (SupportManager.instance != null)
                {
                    // A duplicate friend request reports ApplySuccess(false) to SupportManager
                    // when it exists.
                    SupportManager.instance.ApplySuccess(false);
                }
                break;
            case E_ERR_PACKET.ERR_AUCTION_UNREGISTER_SOLD:
                result = new VoidPDelegate<E_ERR_PACKET>(Packet_ErrorMessage.ShowErrorMessage_Tooltip);
                // Registers an auction end event with the sell-list reset network sub-key,
                // alongside the tooltip.
                EventManager.instance.CreateEventRegister<EventManager.EventParam>(EventManager.eMajorEventDefine.EMED_AUCTION_END_SUCCESS, (int)EventManager.eEventNetWork.Market_SelllistReset, EventManager.eEventDisseminate.None);
                break;
            case E_ERR_PACKET.ERR_QUEST_DIRECTMOVE_EXCEPTION1:
            case E_ERR_PACKET.ERR_QUEST_DIRECTMOVE_EXCEPTION2:
            case E_ERR_PACKET.ERR_QUEST_DIRECTMOVE_NOTMYQUEST:
            case E_ERR_PACKET.ERR_QUEST_DIRECTMOVE_QUESTPOINTER:
            case E_ERR_PACKET.ERR_QUEST_DIRECTMOVE_NOTENOUGHCOST:
            case E_ERR_PACKET.ERR_QUEST_DIRECTMOVE_PORTALPOINTER:
            case E_ERR_PACKET.ERR_QUEST_DIRECTMOVE_INVALIDQUESTID:
            case E_ERR_PACKET.ERR_QUEST_DIRECTMOVE_NOTENOUGHCHARLEVEL:
            case E_ERR_PACKET.ERR_QUEST_DIRECTMOVE_NOTEXISTPREDONEQUEST:
            case E_ERR_PACKET.ERR_QUEST_DIRECTMOVE_INVALIDPORTALID:
                result = new VoidPDelegate<E_ERR_PACKET>(Packet_ErrorMessage.ShowErrorMessage_Tooltip);
                // Quest direct-move failures reset the quest guide's warp-after auto-start state
                // when the guide exists.
                if (QuestGuideManager.instance != null)
                {
                    QuestGuideManager.instance.ResetQuestWarpAfter_AutoStart();
                }
                break;
            case E_ERR_PACKET.ERR_PORTAL_PARTY_MEMBERINRAID:
                result = new VoidPDelegate<E_ERR_PACKET>(Packet_ErrorMessage.ShowErrorMessage_Tooltip);
                // EnterRaidError resets acceptance on the dungeon sign board when one is returned.
                Packet_ErrorMessage.EnterRaidError(_error);
                break;
            case E_ERR_PACKET.ERR_PORTAL_CONDITION_NOTCOMPLETQUEST:
                result = new VoidPDelegate<E_ERR_PACKET>(Packet_ErrorMessage.ShowErrorMessage_Tooltip);
                if (WorldMap_FieldManager.instance != null)
                {
                    WorldMap_PC_Controller localPlayerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
                    if (localPlayerController != null)
                    {
                        // SetIsWarp(false, -1) clears the warp flag; the same call appears on
                        // every warp-related failure path in this class.
                        localPlayerController.SetIsWarp(false, -1);
                    }
                }
                break;
            case E_ERR_PACKET.ERR_SKILL_NOTEXIST:
            case E_ERR_PACKET.ERR_SKILL_COOLTIME:
            case E_ERR_PACKET.ERR_SKILL_NOTEXISTTARGET:
            case E_ERR_PACKET.ERR_SKILL_TARGET_TOOFAR:
            case E_ERR_PACKET.ERR_SKILL_EXISTACTIONEVENT:
            case E_ERR_PACKET.ERR_SKILL_DEAD:
            case E_ERR_PACKET.ERR_SKILL_NOTVALIDTARGET:
            case E_ERR_PACKET.ERR_SKILL_NOTENOUGHGAUGE:
            case E_ERR_PACKET.ERR_SKILL_TARGETISDEAD:
            case E_ERR_PACKET.ERR_SKILL_NOTEXISTHITEVENT:
            case E_ERR_PACKET.ERR_SKILL_DEADORACTIONEVENT:
            case E_ERR_PACKET.ERR_SKILL_BUFFFAIL:
            case E_ERR_PACKET.ERR_SKILL_ISNOTNORMALSKILL:
            case E_ERR_PACKET.ERR_SKILL_ALREADY_MAX_LEVEL:
            case E_ERR_PACKET.ERR_SKILL_ALREADY_RUNE_MAX_LEVEL:
            case E_ERR_PACKET.ERR_SKILL_NOTENOUGH_SKILL_POINT:
            case E_ERR_PACKET.ERR_SKILL_WRONG_LEVELUP_TYPE:
            case E_ERR_PACKET.ERR_SKILL_WRONG_RUNE_ID:
            case E_ERR_PACKET.ERR_SKILL_NOT_FOUND_RUNE_TABLE_DATA:
            case E_ERR_PACKET.ERR_SKILL_NOTENOUGH_RUNE_UNLOCK_LEVEL:
            case E_ERR_PACKET.ERR_SKILL_INIT_NOTENOUGH_COST:
            case E_ERR_PACKET.ERR_SKILL_NOT_FOUND_NEXT_SKILL_TABLE_DATA:
            case E_ERR_PACKET.ERR_SKILL_NOT_FOUND_SKILL_TABLE_DATA:
            case E_ERR_PACKET.ERR_SKILL_NOT_FOUND_WEALTHCOST_TABLE_DATA:
            case E_ERR_PACKET.ERR_SKILL_BUY_POINT_NOTENOUGH_COST:
            case E_ERR_PACKET.ERR_SKILL_ALREADY_BUY_MAX_POINT:
            case E_ERR_PACKET.ERR_SKILL_AMOUNT_CANNOT_BE_LESSER_THEN_ZERO:
            case E_ERR_PACKET.ERR_SKILL_INVALID_USE_SKILL_POINT:
            case E_ERR_PACKET.ERR_SKILL_CAN_NOT_SELECT:
            case E_ERR_PACKET.ERR_SKILL_NOT_FOUND_UNLOCK_TABLE_DATA:
            case E_ERR_PACKET.ERR_SKILL_NOT_ENOUGH_UNLOCK_LEVEL:
            case E_ERR_PACKET.ERR_MOVE_CANNOTMOVE:
                // Skill and move failures show no text at all. ResetAttack only resets the local
                // player's attack state, so the player sees nothing.
                result = new VoidPDelegate<E_ERR_PACKET>(Packet_ErrorMessage.ResetAttack);
                break;
            case E_ERR_PACKET.ERR_INDUN_NOTOPENINDUN:
                // No text is shown; ResetIsWarp clears the warp flag only when a field scene is
                // loaded.
                result = new VoidPDelegate<E_ERR_PACKET>(Packet_ErrorMessage.ResetIsWarp);
                break;
            case E_ERR_PACKET.ERR_PORTAL_NOTOPENRAID:
            {
                // No delegate and no message for this code; the dungeon sign board is closed if
                // one exists.
                UI_DungeonSignBoard dungeonSignBoard = UI_WorldMap.instance.GetDungeonSignBoard();
                if (dungeonSignBoard != null)
                {
                    dungeonSignBoard.CloseBoard();
                }
                break;
            }
            case E_ERR_PACKET.ERR_QUICKSLOT_ALEADYDEAD:
            case E_ERR_PACKET.ERR_QUICKSLOT_NOTEXISTITEM:
            case E_ERR_PACKET.ERR_QUICKSLOT_ITEMCOUNTZERO:
            case E_ERR_PACKET.ERR_QUICKSLOT_NOTEXISTINVEN:
            case E_ERR_PACKET.ERR_QUICKSLOT_INCOOLTIME:
            case E_ERR_PACKET.ERR_QUICKSLOT_NOTQUICKSLOTITEM:
            case E_ERR_PACKET.ERR_QUICKSLOT_NOTEXISTSLOT:
            case E_ERR_PACKET.ERR_QUICKSLOT_WRONG_ITEMID:
            case E_ERR_PACKET.ERR_QUICKSLOT_EXIST_BLEEDING:
                // Quick-slot failures show no message; only the pending quick-slot packet on the
                // local player is reset.
                Packet_ErrorMessage.Error_QuickSlot();
                break;
            case E_ERR_PACKET.ERR_DUPLECATE_FAIL:
                // No message is shown; the quest list's wait-for-server state is released.
                UI_QuestListAll.instance.SetWaitResponseServer(false);
                break;
            case E_ERR_PACKET.ERR_LOBBY_CHANNEL_IS_FULL:
                if (UI_WorldMap_Channel.instance != null)
                {
                    // A full channel is reported by the channel window's own popup, so no delegate
                    // is returned.
                    UI_WorldMap_Channel.instance.Channel_Full_Popup();
                }
                break;
            case E_ERR_PACKET.ERR_HERO_CHARACTER_CHANGE_SAMESTUFF:
                result = new VoidPDelegate<E_ERR_PACKET>(Packet_ErrorMessage.ShowErrorMessage_Tooltip);
                // A failed character change registers the character-select failure event under
                // EMED_CHANGESTUFF, alongside the tooltip.
                EventManager.instance.CreateEventRegister(EventManager.eMajorEventDefine.EMED_CHANGESTUFF, (int)LOCAL_EVENT.NETWORK_EVENT_CHARACTER_SELECT_CHANGE_CHARACTER_FAIL, EventManager.eEventDisseminate.None);
                break;
            case E_ERR_PACKET.ERR_TITLE_FAIL_TO_CHANGE:
            case E_ERR_PACKET.ERR_TITLE_HAVENT_THE_TITLE:
            case E_ERR_PACKET.ERR_TITLE_SAME_CURRENT_TITLE:
            case E_ERR_PACKET.ERR_USE_OBJECT_CANCEL_ALREADY_COLLECTING:
            case E_ERR_PACKET.ERR_USE_OBJECT_CANCEL_ALREADY_ACTIVATION:
                // Title and object-use failures show no text. ResetGadgetAction releases the
                // action button and forces the player to idle.
                result = new VoidPDelegate<E_ERR_PACKET>(Packet_ErrorMessage.ResetGadgetAction);
                break;
            case E_ERR_PACKET.ERR_FIELDMANAGE_RESERVE_OCCUPY_WAR_START:
            case E_ERR_PACKET.ERR_CASTLE_WAR_BE_NOT_ENTRY_GUILD:
                result = new VoidPDelegate<E_ERR_PACKET>(Packet_ErrorMessage.ShowErrorMessage_Tooltip);
                // Both the field and the lobby controllers are cleared here. WarpError is
                // different: it reaches the lobby only when no field manager exists.
                Packet_ErrorMessage.CastleOccupationInit();
                if (WorldMap_FieldManager.instance != null)
                {
                    WorldMap_PC_Controller localPlayerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
                    if (localPlayerController != null)
                    {
                        localPlayerController.SetIsWarp(false, -1);
                    }
                }
                if (WorldMapLobby.instance != null)
                {
                    WorldMap_PC_LobbyController localLobbyController = WorldMapLobby.instance.GetLocalPlayerController();
                    if (localLobbyController != null)
                    {
                        localLobbyController.SetIsWarp(false, -1);
                    }
                }
                break;
            // Same warp clearing on field and lobby as the case above, but without the
            // castle-occupation reset.
            case E_ERR_PACKET.ERR_FIELDMANAGE_RESERVE_FREEBATTLE_NOTOPEN:
                result = new VoidPDelegate<E_ERR_PACKET>(Packet_ErrorMessage.ShowErrorMessage_Tooltip);
                if (WorldMap_FieldManager.instance != null)
                {
                    WorldMap_PC_Controller localPlayerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
                    if (localPlayerController != null)
                    {
                        localPlayerController.SetIsWarp(false, -1);
                    }
                }
                if (WorldMapLobby.instance != null)
                {
                    WorldMap_PC_LobbyController localLobbyController = WorldMapLobby.instance.GetLocalPlayerController();
                    if (localLobbyController != null)
                    {
                        localLobbyController.SetIsWarp(false, -1);
                    }
                }
                break;
            case E_ERR_PACKET.ERR_REVENGE_MOVE_NOTEXISTSITEM:
            case E_ERR_PACKET.ERR_REVENGE_MOVE_CANNOTMOVEREGION:
            case E_ERR_PACKET.ERR_REVENGE_MOVE_OFFLINE:
                // Revenge-move failures build their own popup that includes the target's nickname,
                // so no delegate is returned.
                Packet_ErrorMessage.PKRevengMessage(_error);
                break;
            case E_ERR_PACKET.ERR_COUPON_NOTEXIST:
            case E_ERR_PACKET.ERR_COUPON_REWARD_INSERT_FAIL:
            case E_ERR_PACKET.ERR_COUPON_ALREAY_USED:
                result = new VoidPDelegate<E_ERR_PACKET>(Packet_ErrorMessage.ShowErrorMessage_OneBtn);
                break;
            default:
                result = new VoidPDelegate<E_ERR_PACKET>(Packet_ErrorMessage.ShowErrorMessage_Tooltip);
                break;
        }
        return result;
    }

    /// <summary>
    /// Builds the message from the quest's localized title plus a space and the fixed not-move
    /// text. For example, quest id 42 gives that quest's title followed by the
    /// IDS_System_NotMoveQuest text. Any other code returns before showing anything.
    /// </summary>
    private static void DirectShowErrorMessage(E_ERR_PACKET _error, int _questId)
    {
        if (_error != E_ERR_PACKET.ERR_PORTAL_CONDITION_NOTCOMPLETQUEST)
        {
            return;
        }
        string message = CommonMethod.GetQuestLocalText(TableManager.instance.tableDataQuestMMO.GetData(_questId).localize_questtitle) + " " + CommonMethod.GetLocalText("IDS_System_NotMoveQuest");
        CommonMethod.CreateEventOpenTooltip(message);
        if (WorldMap_FieldManager.instance != null)
        {
            WorldMap_PC_Controller localPlayerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
            if (localPlayerController != null)
            {
                localPlayerController.SetIsWarp(false, -1);
            }
        }
    }

    /// <summary>
    /// Looks the text up by the code's integer value. A null or empty result is replaced by a
    /// diagnostic string holding the numeric id and the enum name, so callers always get a
    /// non-empty string.
    /// </summary>
    private static string GetErrorMessage(E_ERR_PACKET _errorType)
    {
        string message = CommonMethod.GetLocalTextPacketError((int)_errorType);
        if (string.IsNullOrEmpty(message))
        {
            message = string.Format("Fail Message Find!!!!!. Error Message ID = {0}, Error Type = {1}", (int)_errorType, _errorType);
        }
        return message;
    }

    private static void ShowErrorMessage_Tooltip(E_ERR_PACKET _errorType)
    {
        string errorMessage = Packet_ErrorMessage.GetErrorMessage(_errorType);
        if (string.IsNullOrEmpty(errorMessage))
        {
            LogMgr.LogWarning(LogEnum.Default, "Not Found Err Packet Message", new object[0]);
            return;
        }
        CommonMethod.CreateEventOpenTooltip(errorMessage);
    }

    /// <summary>
    /// The popup title is the localized IDS_System_Chat_Notice_001 text, shared by every one-button
    /// popup in this class, and no confirm callback is attached.
    /// </summary>
    private static void ShowErrorMessage_OneBtn(E_ERR_PACKET _errorType)
    {
        string errorMessage = Packet_ErrorMessage.GetErrorMessage(_errorType);
        CommonMethod.CreateEventOpenTitlePopup_OneBtn(errorMessage, CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), null, null, null);
    }

    /// <summary>
    /// Only the login and shutdown kinds open a popup; they differ only in the confirm callback,
    /// GotoLogin or Shutdown. Any other ErrorTypeDefine value shows nothing.
    /// </summary>
    private static void ShowErrorMessageConfirmButton(ErrorTypeDefine errorType, E_ERR_PACKET errorCode)
    {
        string errorMessage = Packet_ErrorMessage.GetErrorMessage(errorCode);
        if (errorType == ErrorTypeDefine.ETD_POPUP_LOGIN)
        {
            CommonMethod.CreateEventOpenTitlePopup_OneBtn(errorMessage, CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), new UICommonEvent.OnClickConfirm(Packet_ErrorMessage.GotoLogin), null, null);
            return;
        }
        if (errorType == ErrorTypeDefine.ETD_POPUP_SHUTDOWN)
        {
            CommonMethod.CreateEventOpenTitlePopup_OneBtn(errorMessage, CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), new UICommonEvent.OnClickConfirm(Packet_ErrorMessage.Shutdown), null, null);
        }
    }

    /// <summary>
    /// Runs from the popup's confirm button. In order, it disconnects, marks SupportManager as
    /// logged out, loads the Login scene, then stops the chat UI.
    /// </summary>
    private static void GotoLogin()
    {
        WorldMap_PacketManager.instance.Disconnect();
        SupportManager.instance.IsLogout = true;
        CommonMethod.LoadLevel("Login", true);
        UI_Chatting.instance.StopChat_UI();
    }

    private static void Shutdown()
    {
        // Application.Quit closes a built player; it does nothing when running inside the Unity
        // editor.
        Application.Quit();
    }

    /// <summary>
    /// Queues the text as a system-notice chat message instead of opening a popup, so it shows in
    /// the chat stream in queue order.
    /// </summary>
    private static void ShowErrorMessage_SystemNotice(E_ERR_PACKET _errorType)
    {
        string errorMessage = Packet_ErrorMessage.GetErrorMessage(_errorType);
        ChatMessage chatMessage = UI_Chatting.instance.chat_manager.CreateChatData_SystemNotice(errorMessage, e_chat_notice_alarm_type.SYSTEM_NOTICE);
        UI_Chatting.instance.chat_manager.RegisterQueueChatMessage(chatMessage);
    }

    /// <summary>
    /// The field scene takes precedence. When a field manager exists, the lobby controller is not
    /// touched even if a lobby instance also exists.
    /// </summary>
    private static void WarpError()
    {
        if (WorldMap_FieldManager.instance != null)
        {
            WorldMap_PC_Controller localPlayerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
            if (localPlayerController != null)
            {
                localPlayerController.SetIsWarp(false, -1);
            }
        }
        else
        {
            if (WorldMapLobby.instance != null)
            {
                WorldMap_PC_LobbyController localLobbyController = WorldMapLobby.instance.GetLocalPlayerController();
                if (localLobbyController != null)
                {
                    localLobbyController.SetIsWarp(false, -1);
                }
            }
        }
    }

    private static void EnterRaidError(E_ERR_PACKET _errorType)
    {
        UI_DungeonSignBoard dungeonSignBoard = UI_WorldMap.instance.GetDungeonSignBoard();
        if (dungeonSignBoard != null)
        {
            dungeonSignBoard.ResetAccept();
        }
    }

    /// <summary>
    /// Does nothing when there is no field manager instance or no local player controller.
    /// </summary>
    private static void ResetAttack(E_ERR_PACKET _errorType)
    {
        if (WorldMap_FieldManager.instance == null)
        {
            return;
        }
        WorldMap_PC_Controller localPlayerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
        if (localPlayerController != null)
        {
            localPlayerController.pcState.ResetAttack();
        }
    }

    private static void ResetIsWarp(E_ERR_PACKET _errorType)
    {
        // The scene type comes from the loaded application scene. Only FIELD clears the warp flag;
        // BASE, LOBBY and any other type do nothing.
        E_SceneType application_LoadedSceneType = GlobalUtil.GetApplicationLoaded_SceneType(null);
        switch (application_LoadedSceneType)
        {
            case E_SceneType.FIELD:
            {
                WorldMap_PC_Controller localPlayerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
                if (localPlayerController != null)
                {
                    localPlayerController.SetIsWarp(false, -1);
                }
                break;
            }
            case E_SceneType.BASE:
            case E_SceneType.LOBBY:
                break;
        }
    }

    private static void Portal_Not_In_OneServer()
    {
        UI_DungeonSignBoard dungeonSignBoard = UI_WorldMap.instance.GetDungeonSignBoard();
        // The board is closed only when the player had already decided on it, as shown by
        // isDecide.
        if (dungeonSignBoard != null && dungeonSignBoard.isDecide)
        {
            dungeonSignBoard.CloseBoard();
        }
    }

    /// <summary>
    /// Skipped entirely when no packet manager exists. Otherwise it logs on the KeepAliveCheck
    /// channel and opens a one-button popup with false passed in; its confirm calls the packet
    /// manager's GoTitle.
    /// </summary>
    private static void LoginFail()
    {
        if (WorldMap_PacketManager.instance != null)
        {
            LogMgr.Log(LogEnum.KeepAliveCheck, "KeepAliveCheck : Packet_ErrorMessage.LoginFail.RECONECT_FAIL", new object[0]);
            CommonMethod.CreateEventOpenTitlePopup_OneBtn(CommonMethod.GetLocalText("IDS_System_NotConnect"), CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), false, new UICommonEvent.OnClickConfirm(WorldMap_PacketManager.instance.GoTitle), null, null);
        }
    }

    private static void Error_QuickSlot()
    {
        if (WorldMap_FieldManager.instance != null)
        {
            WorldMap_PC_Controller localPlayerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
            if (localPlayerController != null)
            {
                localPlayerController.ResetQuickSlotPacket();
            }
        }
    }

    /// <summary>
    /// Works like Error_QuickSlot but resets the pending potion quick-slot packet instead.
    /// </summary>
    private static void Error_PotionQuickSlot()
    {
        if (WorldMap_FieldManager.instance != null)
        {
            WorldMap_PC_Controller localPlayerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
            if (localPlayerController != null)
            {
                localPlayerController.ResetPotionQuickSlotPacket();
            }
        }
    }

    /// <summary>
    /// The action button is released with 0u, then the local player is forced back to idle. Each
    /// step is skipped on its own when its singleton or controller is missing.
    /// </summary>
    private static void ResetGadgetAction(E_ERR_PACKET _type)
    {
        if (UI_Gadget_ActionButton.instance != null)
        {
            UI_Gadget_ActionButton.instance.Release(0u);
        }
        if (WorldMap_FieldManager.instance != null)
        {
            WorldMap_PC_Controller localPlayerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
            if (localPlayerController != null)
            {
                localPlayerController.ChangeStateForceIdle();
            }
        }
    }

    private static void CastleOccupationInit()
    {
        if (UI_WorldMap.instance != null)
        {
            // Turns off castle occupation on the world map UI when it exists.
            UI_WorldMap.instance.SetCastleOccupation(false);
        }
    }

    private static void ResetGacha()
    {
        if (UI_WorldMap_Inventory.instance != null)
        {
            // Calls InitializeSend on the inventory window when it exists.
            UI_WorldMap_Inventory.instance.InitializeSend();
        }
    }

    /// <summary>
    /// The popup title is always the generic not-move text. For a missing item, the body is fixed
    /// text. For cannot-move-region and offline, the body inserts the stored revenge target
    /// nickname into different texts. Any other code leaves the body as an empty string.
    /// </summary>
    private static void PKRevengMessage(E_ERR_PACKET _error)
    {
        string localText = CommonMethod.GetLocalText("IDS_Chat_Location_NotMove");
        string empty = string.Empty;
        if (_error != E_ERR_PACKET.ERR_REVENGE_MOVE_NOTEXISTSITEM)
        {
            if (_error != E_ERR_PACKET.ERR_REVENGE_MOVE_CANNOTMOVEREGION)
            {
                if (_error == E_ERR_PACKET.ERR_REVENGE_MOVE_OFFLINE)
                {
                    empty = CommonMethod.GetLocalText("IDS_PK_Location_NotMoveDesc1", new string[]
                    {
                        NetworkData.UserInfo.instance.revengTargetNickName
                    });
                }
            }
            else
            {
                empty = CommonMethod.GetLocalText("IDS_PK_Location_NotMoveDesc2", new string[]
                {
                    NetworkData.UserInfo.instance.revengTargetNickName
                });
            }
        }
        else
        {
            empty = CommonMethod.GetLocalText("IDS_Chat_Location_NotMoveDesc");
        }
        CommonMethod.CreateEventOpenTitlePopup_OneBtn(empty, localText, null, null, null);
    }
}
