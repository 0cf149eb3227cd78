/*
 * Hands each server packet received in the world field to the client code that acts on it.
 * PacketProcess is the only method: a switch on the protocol id casts the packet to its receive
 * type and passes it to the player, monster, gimmick, gadget and vehicle managers on instance, to
 * UI singletons, to NetworkData.UserInfo and GameItem, or to EventManager events and
 * PacketProcessResult entries that other screens read. Some cases answer the server at once
 * through WorldMap_PacketManager: keep-alive, account check-in, zone reload and dungeon ready.
 * State carried between calls sits on instance: IsLoadingDungeon and IsExitDungeon stop dispatch,
 * Ready_Dungeon limits the dungeon ready request to one per dungeon, and FIELD_SM_INDUN_LEAVE
 * clears IsExitDungeon so packets flow again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class WorldMap_FieldManager : MonoBehaviour {
    /// <summary>
    /// Entry point for every server message while in the world. It does nothing for a null packet
    /// and, while a dungeon is loading or being exited, drops every packet after the log line. Each
    /// case casts to its own receive type and skips its work when the cast fails.
    /// </summary>
    public void PacketProcess(MMO.ReceivePacket _packet) {
        // The log line and the switch both read _packet.protocol, so a null packet has to leave
        // before either of them.
        if (_packet == null) {
            return;
        }

        // Monster movement arrives far more often than anything else, so it is left out of the
        // per-packet warning log to keep the log readable.
        if (_packet.protocol != MMO.WorldMap_SM_Protocol.FIELD_SM_MONMOVE) {
            // The line is written before the drop check below. A packet thrown away during a
            // dungeon load or exit therefore still leaves a log entry, and that entry shows the
            // two flags that caused the drop.
            LogMgr.LogWarning(LogEnum.MMOPacket, "Field Packet Protocol : " + _packet.protocol.ToString() + ", \n is_loading_dungeon : " + instance.IsLoadingDungeon + ", \n IsExitDungeon : " + instance.IsExitDungeon);
        }


        // Packets that arrive during a dungeon load or exit are discarded, not queued. Anything
        // the server sends in that window has to be re-sent or reloaded afterwards.
        if (instance != null) {
            // The flags can only block dispatch when instance exists. Either flag being true ends
            // the call here, so no case in the switch sees the packet.
            if (instance.IsLoadingDungeon || instance.IsExitDungeon) {
                return;
            }
        }

        // Dispatch on the protocol id. Several cases share a body through fall-through labels:
        // move start, update and end, and guild change-unit with guild dismiss.
        switch (_packet.protocol) {
            // b"Error"
            case MMO.WorldMap_SM_Protocol.SM_ERROR: {
                    // The three error variants below are handled the same way. Each clears the
                    // network-check flag, shows the message, unblocks the quest guide, and rolls
                    // back any warp that the failed request belonged to.
                    MMO.Receive_Error packet = _packet as MMO.Receive_Error;
                    // The cast gives null when the packet's type does not match. In that case
                    // nothing in this block runs: netCheck is not cleared, no message is shown and
                    // the quest guide stays waiting.
                    if (packet != null) {
                        // netCheck is set false on each error reply. The guard lets the rest of
                        // the error handling run when SupportManager has no instance.
                        if (SupportManager.instance != null)
                            SupportManager.instance.netCheck = false;

                        // The message is built from the packet itself. SM_ERROR2 calls a method of
                        // the same name with its own packet type, and SM_ERROR3 calls
                        // ReceiveError3.
                        Packet_ErrorMessage.Receive_Error(packet);

                        // The quest guide may be waiting for this response. Without this call it
                        // would stay blocked after a failed request.
                        QuestGuideManager.instance.SetWaitResponseServer(false);

                        // The controller can be null, and the next line guards against it. When
                        // there is no controller, the warp rollback is skipped and the error has
                        // already been shown.
                        WorldMap_PC_Controller playerController = GetLocalPlayerController();
                        if (null != playerController) {
                            // The failed request id is passed so the controller resets a warp only
                            // when the failure came from a warp request.
                            playerController.ResetWarpFromPacketError((int)packet.packetID);
                        }
                    }
                }
                break;

            // SM_ERROR2 repeats the SM_ERROR steps, in the same order, for its own receive type. A
            // change to error handling has to be made in all three error cases, or they will drift
            // apart.
            case MMO.WorldMap_SM_Protocol.SM_ERROR2: {
                    MMO.Receive_Error2 packet = _packet as MMO.Receive_Error2;
                    if (packet != null) {
                        if (SupportManager.instance != null)
                            SupportManager.instance.netCheck = false;

                        // Called with a Receive_Error2. The overload used is chosen by the
                        // packet's type.
                        Packet_ErrorMessage.Receive_Error(packet);

                        QuestGuideManager.instance.SetWaitResponseServer(false);

                        WorldMap_PC_Controller playerController = GetLocalPlayerController();
                        if (null != playerController) {
                            playerController.ResetWarpFromPacketError((int)packet.packetID);
                        }
                    }
                }
                break;

            // SM_ERROR3 differs from the other two only in its message call. The netCheck, quest
            // guide and warp steps are the same.
            case MMO.WorldMap_SM_Protocol.SM_ERROR3: {
                    MMO.Receive_Error3 packet = _packet as MMO.Receive_Error3;
                    if (packet != null) {
                        if (SupportManager.instance != null)
                            SupportManager.instance.netCheck = false;

                        // The third error form has its own display method, ReceiveError3. The
                        // remaining steps match the first two cases.
                        Packet_ErrorMessage.ReceiveError3(packet);
                        QuestGuideManager.instance.SetWaitResponseServer(false);

                        WorldMap_PC_Controller playerController = GetLocalPlayerController();
                        if (null != playerController) {
                            playerController.ResetWarpFromPacketError((int)packet.packetID);
                        }
                    }
                }
                break;

            // DISCONNECT_INFO
            case MMO.WorldMap_SM_Protocol.SM_DISCONNECT_INFO: {
                    // A packet of another type is cast to null and no disconnect message is shown.
                    MMO.Receive_Disconnect_info packet = _packet as MMO.Receive_Disconnect_info;
                    // Only a packet that casts to Receive_Disconnect_info reaches the disconnect
                    // handling.
                    if (packet != null) {
                        // The numeric code is cast straight to the disconnect enum, so server
                        // codes must match that enum's values.
                        Packet_ErrorMessage.Disconnect_Error((E_DISCONNECTERR_PACKET)packet.nCode);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_SYSTEM_MSG: {
                    MMO.Receive_SystemMsg packet = _packet as MMO.Receive_SystemMsg;
                    if (packet != null) {
                        // msgType 0 is a plain localized notice. Types 1 and 2 are random-boss
                        // messages, where 1 means spawn and 2 means the other state. Any other
                        // type is ignored.
                        if (packet.msgType == 0) {
                            // When the chat UI or its manager is missing, the notice is dropped.
                            // It is not kept for later.
                            if (UI_Chatting.instance != null && UI_Chatting.instance.chat_manager != null) {
                                // msgId is a text table id. GetLocalText turns it into the
                                // localized string that becomes the notice.
                                string msg = CommonMethod.GetLocalText((int)packet.msgId);
                                // The text becomes a system notice of the NOTICE alarm kind. It is
                                // only shown once the next line queues it.
                                ChatMessage chatMessage = UI_Chatting.instance.chat_manager.CreateChatData_SystemNotice(msg, e_chat_notice_alarm_type.NOTICE);
                                // Chat lines built here appear through the chat manager's queue,
                                // the same path used by the other system lines in this method.
                                UI_Chatting.instance.chat_manager.RegisterQueueChatMessage(chatMessage);
                            }
                        }
                        else if (packet.msgType == 1 || packet.msgType == 2) {
                            if (UI_Chatting.instance != null && UI_Chatting.instance.chat_manager != null) {
                                // Example: msgType 1 gives isSpawn true, and msgType 2 gives
                                // false.
                                bool isSpawn = packet.msgType == 1 ? true : false;
                                // For boss messages the id goes to the chat manager as a number,
                                // and the chat manager builds the boss text itself. GetLocalText
                                // is not called here.
                                ChatMessage chatMessage = UI_Chatting.instance.chat_manager.CreateChatData_SystemRandomBoss((int)packet.msgId, isSpawn);
                                UI_Chatting.instance.chat_manager.RegisterQueueChatMessage(chatMessage);
                            }
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.LOBBY_SM_SERVER_READY: {
                    // A server-ready signal is answered at once with an account check-in. Its
                    // result arrives later as FIELD_SM_ACCOUNT_CHECKIN.
                    WorldMap_PacketManager.instance.SendAccountCheckIn(MMO.WorldMap_CM_Protocol.FIELD_CM_ACCOUNT_CHECKIN);
                    // The warning is logged after the check-in request has been handed to the
                    // packet manager.
                    Debug.LogWarning("Receive LOBBY_SM_SERVER_READY");
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_ACCOUNT_RECONNECT: {
                    // Only a Receive_Account_Reconnect packet reaches the result check. A failed
                    // cast changes no reconnect state.
                    MMO.Receive_Account_Reconnect packet = _packet as MMO.Receive_Account_Reconnect;
                    if (null != packet) {
                        // A positive result means the reconnect failed. Zero or below is treated
                        // as success.
                        if (packet.result > 0) {
                            // 실패 처리
                            WorldMap_PacketManager.instance.UpdateReconnectState(false);
                            // The failure code is logged with the message. This case neither
                            // retries nor returns to the title.
                            LogMgr.LogWarning(LogEnum.Default, "Reconnect Error. Error Message = {0}", packet.result);
                        }
                        else {
                            // The reconnect state is marked true before the zone reload request,
                            // the warp and the attack reset that follow.
                            WorldMap_PacketManager.instance.UpdateReconnectState(true);
                            // After a successful reconnect the whole zone is reloaded, the local
                            // player is re-placed by a warp, and attack state is cleared.
                            // Auto-play is restarted only if it was on, so it resumes from a clean
                            // state.
                            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_ReloadFieldInfo(MMO.WorldMap_CM_Protocol.FIELD_CM_ZONE_ALLINFO_RELOAD));

                            // Only the warp checks for a missing player manager. The reload
                            // request has already been sent whether or not the player manager
                            // exists.
                            if (null != instance.playerMgr) {
                                instance.playerMgr.LocalPlayerWarp();
                            }

                            // The controller is taken from instance. When no local controller
                            // exists, the attack reset and auto restart are skipped.
                            WorldMap_PC_Controller pc = instance.GetLocalPlayerController();
                            if (pc != null) {
                                // AttackReset runs for any controller found. The auto restart on
                                // the next line depends on IsAuto.
                                pc.AttackReset();
                                // Restarting only when IsAuto is true means a player who had
                                // auto-play off stays in manual control after the reconnect.
                                if (pc.IsAuto()) { pc.AutoRestart(); }
                            }
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_SYSTEM_MSG_EQUIPITEMGET: {
                    MMO.Receive_SystemItemGet packet = _packet as MMO.Receive_SystemItemGet;
                    if (packet != null) {
                        // The chat manager gets the whole item-get packet and builds the chat line
                        // from it.
                        ChatMessage chatMessage = UI_Chatting.instance.chat_manager.CreateChatData_System_GetItem(packet);
                        // The item line is queued the same way as the notices built in the system
                        // message case.
                        UI_Chatting.instance.chat_manager.RegisterQueueChatMessage(chatMessage);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_ACCOUNT_CHECKIN: {
                    MMO.Receive_AccountCheckIn packet = _packet as MMO.Receive_AccountCheckIn;
                    if (packet != null) {
                        // The receipt is logged before the result is read, so every check-in reply
                        // leaves a warning whatever its result.
                        Debug.LogWarning("Receive FIELD_SM_ACCOUNT_CHECKIN");
                        // Any non-zero check-in result sends the player back to the title screen.
                        // No retry happens here.
                        if (packet.result != 0) {
                            // The log goes to the KeepAliveCheck category, so check-in failures
                            // appear alongside the keep-alive trace.
                            LogMgr.Log(LogEnum.KeepAliveCheck, "KeepAliveCheck : WorldMap_FieldManager.FIELD_SM_ACCOUNT_CHECKIN.RECONECT_FAIL");
                            // GoTitle is the only reaction to a failed check-in. Result 0 gets no
                            // further handling in this case.
                            WorldMap_PacketManager.instance.GoTitle();
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_ACCOUNT_ENTER_ROOM: {
                    MMO.Receive_AccountEnterRoom packet = _packet as MMO.Receive_AccountEnterRoom;
                    if (packet != null) {
                        // The receipt is logged for any result. Only result 0 goes on to the
                        // reload.
                        Debug.LogWarning("Receive FIELD_SM_ACCOUNT_ENTER_ROOM");
                        // Entering a room succeeded only on result 0, and only then is the full
                        // zone state requested again.
                        if (packet.result == 0) {
                            // This line logs only the success path, just before the reload request
                            // is sent.
                            LogMgr.LogWarning(LogEnum.Default, "Room Enter. Send Reload");
                            // The same full zone reload request is sent after a successful
                            // reconnect.
                            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_ReloadFieldInfo(MMO.WorldMap_CM_Protocol.FIELD_CM_ZONE_ALLINFO_RELOAD));
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_LOGIN_ATTEND_INFO: {
                    MMO.Receive_Login_Attend_Info packet = _packet as MMO.Receive_Login_Attend_Info;
                    if (packet != null) {
                        // Attendance can arrive before the init data exists, so an empty record is
                        // created first to hold the values.
                        if (NetworkData.UserInfo.instance.data == null) {
                            // The new record starts with its defaults, and only the three
                            // attendance fields below are written into it here.
                            NetworkData.UserInfo.instance.data = new RES_INIT();
                        }

                        // nFirst == 1 marks the first login. Every other value reads as not first.
                        NetworkData.UserInfo.instance.data.firstLogin = packet.nFirst == 1 ? true : false;
                        // The attendance counts are copied exactly as the server sends them. They
                        // are not compared with earlier values.
                        NetworkData.UserInfo.instance.data.attendNormal = packet.nAttendNormal;
                        NetworkData.UserInfo.instance.data.attendContinue = packet.nAttendContinue;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_ZONE_INFO: {
                    MMO.Receive_ZoneInfo packet = _packet as MMO.Receive_ZoneInfo;
                    if (packet != null) {
                        // Packet processing is locked while the zone data is applied and unlocked
                        // at the end. The unlock call has to stay after the dungeon block.
                        WorldMap_PacketManager.instance.PacketProcessLock(true);
                        // The zone's hero list is stored while packet processing is locked.
                        instance.playerMgr.SaveUserData(packet.lst_hero);
                        // The area name popup uses the region code saved in PlayerPrefs and the
                        // local player's current position, and it is shown as a region move.
                        CommonMethod.CreateEventOpenPopupAreaName(PlayerPrefs.GetInt("RegionCode"), instance.GetLocalPlayerPosition(), EventParamPopupAreaName2.NameType.MOVE_REGION);
                        // The dungeon ready request is sent only once per dungeon. Ready_Dungeon
                        // stops a repeat zone-info packet from sending it again.
                        if (instance.IsDungeon && !instance.Ready_Dungeon) {
                            // The request goes out before Ready_Dungeon is set on the next line.
                            // Any later zone info in the same dungeon skips this whole block.
                            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Indun_Ready(MMO.WorldMap_CM_Protocol.FIELD_CM_INDUN_READY));
                            instance.Ready_Dungeon = true;
                            if (NetworkData.UserInfo.instance != null) {
                                // In a party the dungeon alarm is shown. Solo, the contribution
                                // board is reset instead.
                                if (NetworkData.UserInfo.instance.partyMemberCount > 0) {
                                    // A party count above zero shows the dungeon alarm, turned on
                                    // for instance.dungeonID. The UI is only called when
                                    // UI_PartyAlarm_mmo exists.
                                    if (UI_PartyAlarm_mmo.instance != null) { UI_PartyAlarm_mmo.instance.DisplayAlarm_Dungeon(true, instance.dungeonID); }
                                }
                                else {
                                    // Solo play resets the contribution board with zero for each
                                    // of its three arguments.
                                    if (UI_DungeonManager.instance != null) { UI_DungeonManager.instance.InitContribution(0, 0, 0); }
                                }
                            }
                        }
                        // The unlock must come after every step above. An exception between lock
                        // and unlock would leave packet processing locked.
                        WorldMap_PacketManager.instance.PacketProcessLock(false);
                        // The vehicle state is checked again after zone info so that riding is
                        // refused inside dungeons.
                        GetLocalPlayerController().UpdateVehicleState();   // 던전에서는 탑승 못하게 체크하기.
                    }
                }
                break;

            // b"TMS Load PC Info Complete"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_HERO_LOADINFO: {
                    MMO.Receive_HeroDetailInfo packet = _packet as MMO.Receive_HeroDetailInfo;
                    if (packet != null) {
                        if (NetworkData.UserInfo.instance != null) {
                            // SetPacketData stores the hero details first. The six SetGoods calls
                            // below then write wealth values from the same packet.
                            NetworkData.UserInfo.instance.SetPacketData(packet);
                            // crytal_green is stored as WealthType.Crystal. The red value on the
                            // next line is stored as Cash.
                            NetworkData.UserInfo.instance.SetGoods(WealthType.Crystal, packet.detailInfo.crytal_green);
                            NetworkData.UserInfo.instance.SetGoods(WealthType.Cash, packet.detailInfo.crytal_red);
                            // PK gold and PK points are set separately from the two fields
                            // pkGoldPoint and pkPoint.
                            NetworkData.UserInfo.instance.SetGoods(WealthType.PKGold, packet.detailInfo.pkGoldPoint);
                            NetworkData.UserInfo.instance.SetGoods(WealthType.PKPoint, packet.detailInfo.pkPoint);
                            // Mine points take the character's total mine exp, so the stored value
                            // is a running total and not a level.
                            NetworkData.UserInfo.instance.SetGoods(WealthType.MinePoint, packet.detailInfo.totalMineExp);
                            // Mileage closes the list of wealth values set from detailInfo.
                            NetworkData.UserInfo.instance.SetGoods(WealthType.Mileage, packet.detailInfo.nMileage);
                        }

                        // The exp gauge is only worked out when the exp panel exists.
                        if (UI_PanelEXP.instance != null) {
                            // Levels are 1-based and the exp table is 0-based, so the table holds
                            // the total exp needed to reach each level. Example: at level 5 with
                            // total exp 12,300 and table[4] = 12,000, the gauge shows 300 into the
                            // level. Level 0 or a level past the table skips the gauge.
                            int levelIndex = packet.heroInfo.level - 1;
                            // Three conditions keep the index inside the table: it is not
                            // negative, the table exists, and the index is below Count.
                            if ((levelIndex >= 0) && (TableManager.instance.lst_levelExp != null) && (levelIndex < TableManager.instance.lst_levelExp.Count)) {
                                // The cast to long keeps the subtraction in 64 bits, so large
                                // totals do not overflow an int.
                                long experience = (long)packet.detailInfo.charTotalExp - TableManager.instance.lst_levelExp[levelIndex];
                                // The gauge receives the exp into the level together with the
                                // character type and the level, so it can find that level's span.
                                UI_PanelEXP.instance.SetEXPGauge(experience, (int)packet.heroInfo.character, packet.heroInfo.level);
                            }
                        }

                        if (UI_UserInfo_mmo.instance != null) {
                            // The user info panel reads the fields it needs from the whole packet.
                            UI_UserInfo_mmo.instance.ReceivedPacket(packet);
                        }

                        // The start area is activated at the hero's ground position (y forced to
                        // 0) before the player object is created there.
                        ActiveStartFieldArea(new Vector3(packet.heroInfo.pos.x, 0.0f, packet.heroInfo.pos.z));

                        if (null != instance && null != instance.playerMgr) {
                            // The player is created after the start area is active, at the hero
                            // info position that was used for the area.
                            instance.playerMgr.CreatePlayer(packet.heroInfo, true);
                        }

                        if (null != GameItem.instance) {
                            // Inventory size, free box time, item index list and bead count reach
                            // GameItem in one call.
                            GameItem.instance.SetGachaInventoryInfo(packet.detailInfo.inventorySize, packet.detailInfo.lastFreeBoxOpenTime, packet.lst_itemIndex, packet.detailInfo.bead);
                        }


                        // 게더링, 쿡, 길드 퀘스트, 보상획득, 보상집중, 장비상자는 프로토콜 새로 보낼 필요가 없을 때도 있기 때문에 직접 핸들링해줌.
                        if (NoticeManager.instance != null) {
                            // Notices are refreshed with NoticeType.NONE and both flags true,
                            // after the player and inventory data above have been set.
                            NoticeManager.instance.RefreshNotice(NoticeType.NONE, true, true);
                        }

                        if (WorldMap_PacketManager.instance != null) {
                            // A full hero load ends any reload that was started when the
                            // application resumed.
                            WorldMap_PacketManager.instance.StopApplicationReload();
                        }

                        if (UI_SingleDungeon.instance != null) {
                            // The level is passed so the single dungeon screen can tell which
                            // unlock animation is ready at that level.
                            UI_SingleDungeon.instance.SetIsReadyUnLockAnimation(packet.heroInfo.level);
                        }

                        // BattlPwer 세팅해줌.
                        if (NetworkData.UserInfo.instance != null) {
                            // Battle power is set near the end, from detailInfo.nBattlePower,
                            // after SetPacketData has run.
                            NetworkData.UserInfo.instance.SetBattlePower(packet.detailInfo.nBattlePower);
                        }

                        // The SDK is told the game was entered, with the hero info. This call sits
                        // outside the null checks used for the UI singletons above.
                        QuickSDKEventHandler.instance.EnterGame(packet.heroInfo);
                    }
                }
                break;

            // b"stat window client info result"
            case MMO.WorldMap_SM_Protocol.SM_HERO_JOB_UPGRADE: {
                    MMO.Receive_JobUpgrade packet = _packet as MMO.Receive_JobUpgrade;
                    if (packet != null) {
                        Debug.LogWarning("Receive Job Upgrade Packet. Job Step = " + packet.jobStep);
                        // The packet carries only the job step, and it is applied to the local
                        // player's controller.
                        instance.GetLocalPlayerController().SetHeroJobUpgradeUI(packet.jobStep);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_HERO_JOB_UPGRADABLE: {
                    MMO.Receive_JobUpgradable packet = _packet as MMO.Receive_JobUpgradable;
                    if (packet != null) {
                        // Any positive nUpgradable enables the class upgrade, and the main-screen
                        // arrow is refreshed for that notice.
                        SupportManager.instance.SetUpgradeClass(packet.nUpgradable > 0 ? true : false);
                        // The event goes to the NOTICE state as MAIN_BLUEARROW_REFRESH. Its
                        // parameter names UPGRADE_CLASS as the notice kind to refresh.
                        EventManager.instance.CreateEventRegister((int)EventManager.eEvent.NOTICE, (int)WorldinfoEventType.MAIN_BLUEARROW_REFRESH).event_param.param = NoticeType.UPGRADE_CLASS;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_HERO_SEASON_REWARD: {
                    MMO.Receive_SeasonReward packet = _packet as MMO.Receive_SeasonReward;
                    if (packet != null && SupportManager.instance != null) {
                        // The whole packet is passed on. Without SupportManager the season reward
                        // is ignored.
                        SupportManager.instance.SeaseonRewardSetting(packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_HERO_NICKNAME_CHANGE: {
                    MMO.Receive_Hero_NickName_Change packet = _packet as MMO.Receive_Hero_NickName_Change;
                    if (packet != null) {
                        // The popup event is raised first with CHARACTER as the rename kind. The
                        // guild rename case raises the same event with GUILD.
                        EventManager.instance.CreateEventRegister((int)FSMState.WorldField, (int)WorldinfoEventType.SHOW_CHAR_NAME_CHANGE_POPUP).event_param.param = UI_PopupNameChange.NameChangeType.CHARACTER;

                        // The new nickname is written to three places: account data, the local
                        // controller and the player manager's user record. All three must be
                        // updated, or they will show different names.
                        NetworkData.UserInfo.instance.data.NickName = packet.wstrNewNickName;

                        // The local controller's nickName is set directly.
                        instance.GetLocalPlayerController().nickName = packet.wstrNewNickName;

                        // The local object id comes from GetPlayerMgr. The update then goes
                        // through playerMgr, and both are read from instance.
                        uint localObjId = instance.GetPlayerMgr().GetLocalPlayerObjId();
                        instance.playerMgr.UpdateUserData_NickName(localObjId, packet.wstrNewNickName);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_HERO_NICKNAME_CHANGED: {
                    MMO.Receive_Hero_NickName_Changed packet = _packet as MMO.Receive_Hero_NickName_Changed;
                    if (packet != null) {
                        // The broadcast form renames another player by object id and touches only
                        // the player manager's record.
                        instance.playerMgr.UpdateUserData_NickName(packet.nObjectID, packet.wstrNewNickName);
                    }
                }
                break;

            // b"rev quickslot data"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_HERO_QUICKSLOTINFO: {
                    MMO.Receive_QuickSlotInfo packet = _packet as MMO.Receive_QuickSlotInfo;
                    if (packet != null) {
                        WorldMap_PC_Controller pc = instance.GetLocalPlayerController();
                        // SetQuickSlot takes the whole quick slot packet here. The two cases below
                        // pass either the nested quickSlotInfo or the whole multi-slot packet, so
                        // each call uses the overload that matches its argument.
                        pc.SetQuickSlot(packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_HERO_QUICKSLOT_INFO: {
                    MMO.Receive_Hero_Quickslot_Info packet = _packet as MMO.Receive_Hero_Quickslot_Info;
                    if (packet != null) {
                        WorldMap_PC_Controller pc = instance.GetLocalPlayerController();
                        // Only the nested quickSlotInfo is passed, which is a different shape from
                        // the packets in the cases above and below.
                        pc.SetQuickSlot(packet.quickSlotInfo);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_HERO_QUICKSLOT_INFOS: {
                    MMO.Receive_Hero_Quickslot_Infos packet = _packet as MMO.Receive_Hero_Quickslot_Infos;
                    if (packet != null) {
                        WorldMap_PC_Controller pc = instance.GetLocalPlayerController();
                        // The multi-slot packet is passed whole, the same as
                        // FIELD_SM_HERO_QUICKSLOTINFO above.
                        pc.SetQuickSlot(packet);
                    }
                }
                break;

            // b"receive count item count changed"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_ITEM_COUNTCHANGED: {
                    MMO.Receive_ItemCountChanged packet = _packet as MMO.Receive_ItemCountChanged;
                    if (packet != null) {
                        WorldMap_PC_Controller pc = instance.GetLocalPlayerController();
                        // The local controller gets the whole count-change packet for its
                        // consumables.
                        pc.SetConsumItemInfo(packet);
                    }
                }
                break;

            // b"receive field quickslot change info"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_HERO_QUICKSLOTCHANGE: {
                    MMO.Receive_QuickSlot_Change packet = _packet as MMO.Receive_QuickSlot_Change;
                    if (packet != null) {
                        WorldMap_PC_Controller pc = instance.GetLocalPlayerController();
                        // The quick slot change packet is passed whole to the local controller.
                        pc.ChangeConsumItemSlot(packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_HERO_RECOVERHP: {
                    MMO.Receive_RecoveryHP packet = _packet as MMO.Receive_RecoveryHP;
                    if (packet != null) {
                        // The player manager gets the whole recovery packet. This case does not
                        // check whose HP it is.
                        instance.playerMgr.RecoveryHP(packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_ZONE_NEWHERO: {
                    MMO.Receive_ZoneNewHero packet = _packet as MMO.Receive_ZoneNewHero;
                    if (packet != null) {
                        // Only the hero record is stored here. Unlike the sector cases further
                        // down, no CreatePlayer call follows.
                        instance.playerMgr.AddUserData(packet.heroInfo);
                        // In PVP sub-scenes every new hero also gets a rank row starting at score
                        // 0, and the rank UI is rebuilt.
                        if (GlobalUtil.GetApplicationLoaded_SubSceneType().Equals(E_FIELDSCENE_SUBTYPE.PVP)) {
                            // The rank row is keyed by object id and starts at score 0 with the
                            // hero's nickname. The last argument is true.
                            UI_WorldMap.instance.PvpUI().RankDataSetting(packet.heroInfo.object_id, 0, packet.heroInfo.nickName, true);
                            // The rank UI is rebuilt after each new row, so the order shown
                            // includes the newcomer at once.
                            UI_WorldMap.instance.PvpUI().RankUISetting();
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_ACCOUNT_GUEST_ANDROID_LINK: {
                    MMO.Receive_Account_Guest_Android_Link packet = _packet as MMO.Receive_Account_Guest_Android_Link;
                    if (packet != null) {
                        // The result code is logged for every link reply, whether it succeeded or
                        // failed.
                        string strLog = string.Format("WorldMap_SM_Protocol.SM_ACCOUNT_GUEST_ANDROID_LINK - {0}", packet.result);
                        LogMgr.Log(LogEnum.Default, strLog);

                        // Result 0 relabels the account panel's link button. The label is found by
                        // its path in the object hierarchy, so renaming any object on that path
                        // breaks the lookup.
                        if (packet.result == 0) {
                            // 성공
                            UI_Common.instance.ChangeLabelText("PanelAccount/Account/GoogleButton/Label", CommonMethod.GetLocalText("SysMsg_Google_ID_Connect"));
                        }
                        else {
                            // Example: result 1500 gives the localized error text followed by " :
                            // 1500".
                            string tooltipMsg = string.Format("{0} : {1}", CommonMethod.GetLocalText("SysMsg_ID_Connect_Error"), packet.result);
                            // Result 1922 replaces the generic "error : code" tooltip with the "ID
                            // already exists" text.
                            if (packet.result == 1922) {
                                // 해당 Android Google 계정으로 이미 계정 있음
                                tooltipMsg = CommonMethod.GetLocalText("SysMsg_ID_Exist");
                            }
                            // Any non-zero result, including 1922, ends in this tooltip.
                            CommonMethod.CreateEventOpenTooltip(tooltipMsg);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_ZONE_REMOBJECT: {
                    MMO.Receive_ZoneRemoveObject packet = _packet as MMO.Receive_ZoneRemoveObject;
                    if (packet != null) {
                        // The visual object is removed before its stored user data, so the
                        // leave-out step can still read that data.
                        instance.playerMgr.LeaveOut(packet.objectID);
                        instance.playerMgr.ClearUserData(packet.objectID);
                        // Only PVP sub-scenes keep rank rows, so DeleteUserRank is called only
                        // there.
                        if (GlobalUtil.GetApplicationLoaded_SubSceneType().Equals(E_FIELDSCENE_SUBTYPE.PVP))
                            UI_WorldMap.instance.PvpUI().DeleteUserRank(packet.objectID);
                    }
                }
                break;

            // b"move start"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_MOVE_START:
            case MMO.WorldMap_SM_Protocol.FIELD_SM_UPDATE_POSITION: 
            case MMO.WorldMap_SM_Protocol.FIELD_SM_MOVE_END: {
                    // All three movement kinds go to one handler, which tells them apart by the
                    // packet itself.
                    instance.playerMgr.Move(_packet);
                }
                break;

            // b"position adjust"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_ADJUST_POSITION: {
                    MMO.Receive_PositionUpdate packet = _packet as MMO.Receive_PositionUpdate;
                    if (packet != null) {
                        // Only the move part of the packet is passed to MoveUpdate.
                        instance.playerMgr.MoveUpdate(packet.move);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_ADJUST_START_POSITION: {
                    MMO.Receive_AdjustStartPosition packet = _packet as MMO.Receive_AdjustStartPosition;
                    if (packet != null) {
                        WorldMap_PC_Controller controller = GetLocalPlayerController();
                        if (controller != null) {
                            // AdjustPosition takes no data from the packet. The packet only serves
                            // as the trigger.
                            controller.AdjustPosition();
                        }
                    }
                }
                break;        

            // b"field new pc list"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_SECTOR_NEWINFO: {
                    MMO.Receive_SectorNewInfo packet = _packet as MMO.Receive_SectorNewInfo;
                    if (packet != null) {
                        // Players are recorded before they are created, because creation looks up
                        // the record by object id.
                        for (int loop = 0; loop < packet.lst_hero.Count; loop++) {
                            instance.playerMgr.UpdateUserData(packet.lst_hero[loop]);
                            // CreatePlayer gets only the object id. It relies on the record stored
                            // by the line above.
                            instance.playerMgr.CreatePlayer(packet.lst_hero[loop].objectID);
                        }

                        for (int loop = 0; loop < packet.lst_monster.Count; loop++) {
                            // IsDungeon goes with each monster to the pool activation.
                            instance.monsterMgr.ActivateMonsters_Pool(packet.lst_monster[loop], instance.IsDungeon);
                        }

                        for (int loop = 0; loop < packet.lst_gimmick.Count; loop++) {
                            // Gimmick type 1 is skipped here. In the single-object packet below,
                            // type 1 goes to the gimmick manager and other types become gadgets.
                            if (packet.lst_gimmick[loop].gimmickType != 1) {
                                instance.gagetMgr.ActivateGagetObject(packet.lst_gimmick[loop]);
                            }
                        }
                    }
                }
                break;

            // b"Reveived FIELD_SM_SECTOR_NEWOBJECT_HERO"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_SECTOR_NEWOBJECT_HERO: {
                    MMO.Receive_SectorNewHero packet = _packet as MMO.Receive_SectorNewHero;
                    if (packet != null) {
                        // A single new hero follows the same order as the list form: record first,
                        // then create by object id.
                        instance.playerMgr.UpdateUserData(packet.heroInfo);
                        instance.playerMgr.CreatePlayer(packet.heroInfo.objectID);
                    }
                }
                break;

            // b"Reveived MMO.WorldMap_SM_Protocol.FIELD_SM_SECTOR_NEWOBJECT_MONSTER"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_SECTOR_NEWOBJECT_MONSTER: {
                    MMO.Receive_SectorNewMonster packet = _packet as MMO.Receive_SectorNewMonster;
                    if (packet != null) {
                        // The monster is activated before the boss checks, which look it up by
                        // object id.
                        instance.monsterMgr.ActivateMonsters_Pool(packet.monsterInfo, instance.IsDungeon);

                        // Only in a dungeon does a boss spawn trigger the boss UI, face the boss
                        // along the server direction flattened to the ground plane, and play the
                        // appear coroutine.
                        if (instance.IsDungeon) {
                            // IsBossMonster returns a grade number, and that number is compared
                            // with E_MONSTERGRADE.BOSS.
                            int grade = instance.monsterMgr.IsBossMonster(packet.monsterInfo.objectID);
                            if (grade == (int)E_MONSTERGRADE.BOSS) {
                                // The boss object id is recorded on the dungeon manager before the
                                // boss UI appears.
                                if (UI_DungeonManager.instance != null) { UI_DungeonManager.instance.boss_object_id = packet.monsterInfo.objectID; }
                                // The boss UI is shown for this object and this dungeon even when
                                // the monster controller below is missing.
                                AppearBoss_UI(packet.monsterInfo.objectID, instance.dungeonID);
                                WorldMap_Monster_Controller monsterControl = instance.monsterMgr.GetMonsterController(packet.monsterInfo.objectID);
                                if (monsterControl != null) {
                                    // Example: dir x 0, z 1 gives a rotation facing world +z with
                                    // up kept as Vector3.up.
                                    monsterControl.transform.rotation = Quaternion.LookRotation(new Vector3(packet.monsterInfo.dir.x, 0, packet.monsterInfo.dir.z), Vector3.up);
                                    // The coroutine is started on instance, so it runs only while
                                    // that object stays active.
                                    instance.StartCoroutine(instance.coAppearDungeonBoss(monsterControl, instance.dungeonID));
                                }
                            }
                        }
                    }
                }
                break;

            // b"enchant effect change"
            case MMO.WorldMap_SM_Protocol.SM_HERO_SHAPEEFFECT_CHANGED: {
                    MMO.Receive_ChangeEnchantEffect packet = _packet as MMO.Receive_ChangeEnchantEffect;
                    if (packet != null) {
                        // Only the weapon enchant level is applied to the object's effect.
                        instance.playerMgr.ShapeffectChange(packet.nObjectID, packet.nWeaponEnchantLevel);
                    }
                }
                break;

            // b"Reveived CSGU_SECTOR_NEWOBJECT_BUFF"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_SECTOR_NEWOBJECT_BUFF: {
                    MMO.Receive_SectorNewBuff packet = _packet as MMO.Receive_SectorNewBuff;
                    if (packet != null) {
                        // Buff zones appear through the player manager, which gets the whole
                        // packet.
                        instance.playerMgr.CreateBuffZone(packet);
                    }
                }
                break;

            // b"Reveived CSGU_SECTOR_NEWOBJECT_GIMMICK"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_SECOTR_NEWOBJECT_GIMMICK: {
                    MMO.Receive_SectorNewGimmick packet = _packet as MMO.Receive_SectorNewGimmick;
                    if (packet != null) {                     
                        if (packet.info.gimmickType == 1) {
                            // The gimmick manager stores the whole packet. Gadgets, in the else
                            // branch, take only its info.
                            instance.gimmickMgr.AddGimmickInfo(packet);
                        }
                        else {
                            instance.gagetMgr.ActivateGagetObject(packet.info);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GIMMICK_COUNT_CHANGED: {
                    MMO.Receive_GimmickCountChanged packet = _packet as MMO.Receive_GimmickCountChanged;
                    if (packet != null) {
                        // Count changes go only to the gadget manager.
                        instance.gagetMgr.UpdateGadgetCount(packet);
                    }
                }

                break;

            // b"Reveived FIELD_SM_SECTOR_REMINFO 끝"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_SECTOR_REMINFO: {
                    MMO.Receive_SectorRemoveInfo packet = _packet as MMO.Receive_SectorRemoveInfo;
                    if (packet != null) {
                        // The id is reassigned for each entry and holds the last id once the loop
                        // ends.
                        uint removeObjId = 0;
                        // Each removed id is tried as a player first, then as a gimmick or a
                        // gadget. A released gadget skips the monster release. A released gimmick
                        // still falls through to the monster release, which receives that id as
                        // well.
                        for (int loop = 0; loop < packet.lst_infos.Count; loop++) {
                            removeObjId = packet.lst_infos[loop];
                            // SectorRemovePlayer both tests and removes. A true result means the
                            // id was a player and is done, so the next entry starts.
                            if (instance.playerMgr.SectorRemovePlayer(removeObjId)) {   //= true이면 삭제됨 제대로
                                continue;
                            }

                            if (instance.gimmickMgr.CheckGimmickObject(removeObjId)) {
                                // A gimmick release does not end this entry. The same id then
                                // reaches the monster release at the bottom of the loop.
                                instance.gimmickMgr.ReleaseGimmick(removeObjId);
                            }
                            else if (instance.gagetMgr.Check_ActivateGadgetObject(removeObjId)) {
                                instance.gagetMgr.Release_Gaget(removeObjId);
                                continue;
                            }

                            instance.monsterMgr.ReleaseMonsters(removeObjId, true);
                        }
                    }
                }
                break;

            // b"field sector rem object"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_SECTOR_REMOBJECT: {
                    MMO.Receive_SectorRemoveObject packet = _packet as MMO.Receive_SectorRemoveObject;
                    if (packet != null) {
                        // The single-object removal checks gimmick, gadget and player in turn, and
                        // only an id that matches none of them is released as a monster.
                        if (instance.gimmickMgr.CheckGimmickObject(packet.objectID)) {
                            instance.gimmickMgr.ReleaseGimmick(packet.objectID);
                        }
                        else if (instance.gagetMgr.Check_ActivateGadgetObject(packet.objectID)) {
                            instance.gagetMgr.Release_Gaget(packet.objectID);
                        }
                        else if (instance.playerMgr.CheckPlayer(packet.objectID)) {
                            // Here the player test runs before removal. The list form above uses
                            // the removal call itself as the test.
                            instance.playerMgr.SectorRemovePlayer(packet.objectID);
                        }
                        else {
                            instance.monsterMgr.ReleaseMonsters(packet.objectID, true);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_HERO_EQUIPINFO: {
                    MMO.Receive_Field_HeroEquip packet = _packet as MMO.Receive_Field_HeroEquip;
                    if (packet != null) {
                        LogMgr.LogWarning(LogEnum.Default, "Receive Equip Change");
                        // The equip list at packet.equips.equips replaces the parts shown on that
                        // object.
                        instance.playerMgr.PlayerPartsChange(packet.objectID, packet.equips.equips);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_ZONE_HEROINFO: {
                    MMO.Receive_Map_Hero_Info packet = _packet as MMO.Receive_Map_Hero_Info;
                    if (packet != null) {
                        // The simple info view opens with the object id and power from the packet.
                        UI_WorldMap.instance.OpenPlayerInfo_Simple(packet.heroInfo.objectID, packet.heroInfo.power);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_HERO_LEVELUP: {
                    MMO.Receive_Hero_Levelup packet = _packet as MMO.Receive_Hero_Levelup;
                    if (packet != null) {
                        // PlayerLevelUp runs for any object id. The steps below apply only when
                        // that id is the local player.
                        instance.playerMgr.PlayerLevelUp(packet.objectID);

                        // Only the local player's level-up refreshes the status tab, when it is
                        // open, and reports the new level. The new level is taken as the
                        // controller's current level + 1, which assumes the controller has not yet
                        // applied the level-up.
                        if (instance.playerMgr.CheckLocalPlayer(packet.objectID)) {
                            // Only the STATUS_INFO tab triggers a new stat request. Other open
                            // tabs are not refreshed here.
                            if (UI_CharManagement.instance.CurTap == CHAR_MANAGEMENT_TAB.STATUS_INFO) {
                                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Hero_StatWindow_AllInfos(MMO.WorldMap_CM_Protocol.CM_HERO_STATWINDOW_ALLINFOS));
                            }

                            // Example: controller level 29 gives nextLevel 30.
                            int nextLevel = GetLocalPlayerController().level + 1;
                            SupportManager.instance.OnLocalPlayerLevelUp(nextLevel);
                            // The SDK role update gets the same worked-out level as
                            // SupportManager.
                            QuickSDKEventHandler.instance.UpdateRole(nextLevel);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_HERO_BATTLEPOWER_INFO: {
                    MMO.Receive_Hero_BattlePower_Info packet = _packet as MMO.Receive_Hero_BattlePower_Info;
                    if (packet != null) {
                        // The battle power is stored without a check that UserInfo exists.
                        NetworkData.UserInfo.instance.SetBattlePower(packet.battle_power);
                    }
                    // This break sits inside the case block. It leaves the switch just as the
                    // outer breaks do.
                    break;
                }

            case MMO.WorldMap_SM_Protocol.SM_HERO_COMBOHIT_INFO: {
                    MMO.Receive_ComboHitInfo packet = _packet as MMO.Receive_ComboHitInfo;
                    if (packet != null) {
                        // The combo count from the packet becomes the current max shown by the
                        // combo UI.
                        UI_Combo.instance.SetCurrentMaxCombo(packet.comboCount);
                    }
                    break;
                }

            case MMO.WorldMap_SM_Protocol.SM_MONSTER_REWARD_INFO: {
                    MMO.Receive_Monster_Reward_Info packet = _packet as MMO.Receive_Monster_Reward_Info;
                    if (packet != null) {
                        // The monster manager keeps the reward info from the packet.
                        instance.monsterMgr.SetDropItemInfo(packet);
                    }

                    break;
                }

            case MMO.WorldMap_SM_Protocol.FIELD_SM_HERO_REWARD_COLLECT: {
                    MMO.Receive_CollectReward packet = _packet as MMO.Receive_CollectReward;
                    if (packet != null) {
                        // The collect reward is shown through the gadget manager.
                        instance.gagetMgr.ShowCollectReward(packet);
                    }
                }
                break;

            // b"Field HP Change"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_SECTOR_OBJECT_HPCHANGE: {
                    MMO.Receive_Object_HpChange packet = _packet as MMO.Receive_Object_HpChange;
                    if (packet != null) {
                        // 공용
                        if (instance.playerMgr.CheckPlayer(packet.objectID)) {
                            // Ids the player manager knows go to it. Hp and maxHp are cast to int
                            // and passed with hpType.
                            instance.playerMgr.HPChange(packet.objectID, packet.hpType, (int)packet.Hp, (int)packet.maxHp);
                        }
                        else {
                            // Any id the player manager does not know is handed to the monster
                            // manager.
                            instance.monsterMgr.HPChange(packet.objectID, packet.hpType, (int)packet.Hp, (int)packet.maxHp);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_SECTOR_OBJECT_COMBAK: {
                    MMO.Receive_Object_Comeback packet = _packet as MMO.Receive_Object_Comeback;
                    if (packet != null) {
                        // This call dereferences the packet outside its null check. The player
                        // check below also reads packet.objectID.
                        monsterMgr.ClearAllPacket(packet.objectID);
                    }

                    if (instance.playerMgr.CheckPlayer(packet.objectID)) {
                        // A returning player is restored to full HP and MP.
                        instance.playerMgr.HpChange_Max(packet.objectID, (int)E_HPTYPE.HP);
                        instance.playerMgr.HpChange_Max(packet.objectID, (int)E_HPTYPE.MP);
                    }

                }
                break;

            // MONSTER 
            case MMO.WorldMap_SM_Protocol.FIELD_SM_MONMOVE: {
                    MMO.Receive_MonsterMove packet = _packet as MMO.Receive_MonsterMove;
                    if (packet != null) {
                        // Only the move part of the packet reaches the monster manager.
                        instance.monsterMgr.MonsterMove(packet.move);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_PORTAL_WARP: {
                    MMO.Receive_PortalWarp packet = _packet as MMO.Receive_PortalWarp;
                    if (packet != null) {
                        // RegionWarp runs first, then DungeonInOut with the same packet. The
                        // region warp case below keeps the same order.
                        RegionWarp(packet);
                        // DungeonInOut is called on instance after RegionWarp has run.
                        instance.DungeonInOut(packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_REGION_WARP: {
                    MMO.Receive_RegionWarp packet = _packet as MMO.Receive_RegionWarp;
                    if (packet != null) {
                        // A region warp takes the same two steps as the portal warp, with its own
                        // packet type.
                        RegionWarp(packet);
                        instance.DungeonInOut(packet);
                    }
                }
                break;

            // b"warp in the zone same server"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_ZONE_WARP: {
                    MMO.Receive_Zone_Warp packet = _packet as MMO.Receive_Zone_Warp;
                    if (packet != null) {
                        // The player is warped first. All monsters are then released from the
                        // monster manager.
                        instance.playerMgr.PlayerWarp(packet);
                        // ReleaseAllMonster leaves no monsters. The sector packets are what bring
                        // monsters back.
                        instance.monsterMgr.ReleaseAllMonster();
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_ZONE_WARP_IN:
                {
                    MMO.Receive_Zone_Warp_In packet = _packet as MMO.Receive_Zone_Warp_In;
                    if (null != packet) {
                        // Warp-in places the object at the packet's position.
                        instance.playerMgr.WarpIn(packet.objectID, packet.pos);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_ZONE_WARP_OUT:
                {
                    MMO.Receive_Zone_Warp_Out packet = _packet as MMO.Receive_Zone_Warp_Out;
                    if(null != packet) {
                        // Warp-out takes only the object id.
                        instance.playerMgr.WarpOut(packet.objectID);
                    }
                }
                break;

            // b"FIELD_SM_NORMALATTACK"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_NORMALATTACK: {
                    MMO.Receive_NormalAttack packet = _packet as MMO.Receive_NormalAttack;
                    // Normal attacks are shown only for known players.
                    if (packet != null && CheckPlayer(packet.attack.objectID)) {
                        // SetAttack gets the whole packet once the attacker is known.
                        instance.playerMgr.SetAttack(packet);
                    }
                }
                break;

            // b"FIELD_SM_NORMALSTRUCK"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_NORMALSTRUCK: {
                    MMO.Receive_NormalStruck packet = _packet as MMO.Receive_NormalStruck;
                    if (packet != null) {
                        // Strikes made by gadgets or monsters are ignored here. Only player-made
                        // strikes are applied.
                        if (instance.CheckGadget(packet.attackerID)) {
                            // return ends the whole method. Nothing follows the switch, so here it
                            // has the same effect as break.
                            return;
                        }
                        if (instance.monsterMgr.CheckMonster(packet.attackerID)) {
                            return;
                        }

                        // Only ids that are neither gadget nor monster reach the strike handler.
                        instance.playerMgr.SetAttackStrike(packet);
                    }
                }
                break;

            // b"FIELD_SM_ARCHER_NORMALATTACK"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_ARCHER_NORMALATTACK: {
                    MMO.Receive_Archer_NormalAttack packet = _packet as MMO.Receive_Archer_NormalAttack;
                    if (packet != null) {
                        // A gadget shooter is ignored. A monster shooter shows its arrow and hits
                        // players. Any other shooter is treated as a player's long attack.
                        if (instance.CheckGadget(packet.info.objectID)) {
                            return;
                        }
                        else if (instance.monsterMgr.CheckMonster(packet.info.objectID)) {
                            instance.monsterMgr.SetArrowAttack(packet);
                            // The monster arrow is shown first, then its hits on players are
                            // applied from the same packet.
                            instance.monsterMgr.SetHitPlayers(packet);       
                        }
                        else {
                            // A player's long attack goes to the player manager.
                            instance.playerMgr.SetAttack_Long(packet);
                        }
                    }
                }
                break;

            // b"FIELD_SM_SKILL_ARCHER"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_SKILL_ARCHER: {
                    MMO.Receive_SkillArcher packet = _packet as MMO.Receive_SkillArcher;
                    // Archer skills are played only for known players.
                    if (packet != null && CheckPlayer(packet.info.objectID)) {
                        instance.playerMgr.SetSkill(packet, packet.info.objectID, packet.info.skillID);
                    }
                }
                break;

            // b"FIELD_SM_SKILL_ARCHER_TARGET"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_SKILL_ARCHER_TARGET: {
                    MMO.Receive_SkillArcher_Target packet = _packet as MMO.Receive_SkillArcher_Target;
                    if (packet != null) {
                        // The target form has no player check, unlike FIELD_SM_SKILL_ARCHER above.
                        instance.playerMgr.SetSkill(packet, packet.info.objectID, packet.info.skillID);
                    }
                }
                break;

            // b"FIELD_SM_DIE"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_DIE: {
                    MMO.Receive_ObjectDie packet = _packet as MMO.Receive_ObjectDie;
                    if (packet != null) {
                        // CheckPlayer chooses the path. Any id that is not a player is handled as
                        // a monster.
                        if (CheckPlayer(packet.objectID)) {
                            instance.playerMgr.PlayerDie(packet.objectID);

                            //던전이면 Ui가 켜지고, 플레이어가 죽은 경우 UI를 활성화시켜 줌.
                            if (instance.IsDungeon && instance.CheckLocalPlayer(packet.objectID)) {
                                // FIELD_SM_HERO_RESURRECTION reverses this with
                                // SetDungeonDie(false).
                                if (UI_DungeonManager.instance != null) { UI_DungeonManager.instance.SetDungeonDie(true); }
                            }
                        }
                        else {
                            // DieMonster gets the protocol id as well as the object id.
                            instance.monsterMgr.DieMonster(MMO.WorldMap_SM_Protocol.FIELD_SM_DIE, packet.objectID);
                        }
                    }
                }
                break;

            // b"FIELD_SM_SKILLATTACK"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_SKILLATTACK: {
                    MMO.Receive_SkillAttack packet = _packet as MMO.Receive_SkillAttack;
                    if (packet != null) {
                        // A failed skill result is logged and the case ends early. break inside
                        // this if leaves the switch.
                        if (packet.result != 0) {
                            LogMgr.LogWarning(LogEnum.Default, "[WorldMap_FieldManager : PacketProcess.FIELD_SM_SKILLATTACK] Skill Attack Faill : {0}", packet.result);
                            break;
                        }

                        // Skill attacks by known players go to the player manager with the object
                        // id and skill id.
                        if (CheckPlayer(packet.info.objectID)) {
                            instance.playerMgr.SetSkill(packet, packet.info.objectID, packet.info.skillID);
                        }
                        else {
                            // The monster's transform is set from the packet before its attack
                            // starts.
                            instance.monsterMgr.SetMonsterTransform(packet);
                            instance.monsterMgr.SetAttack_New(packet);
                        }
                    }
                }
                break;

            // b"FIELD_SM_SKILLSTRUCK"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_SKILLSTRUCK: {
                    MMO.Receive_SkillStrike packet = _packet as MMO.Receive_SkillStrike;
                    if (packet != null) {
                        // The struck source is tried as a monster, then as a player. Anything else
                        // is treated as a gimmick attack.
                        if (instance.monsterMgr.CheckMonster(packet.attackerID)) {
                            instance.monsterMgr.SetSkillHit(packet);                           
                        }
                        else if (instance.CheckPlayer(packet.attackerID)) {
                            instance.playerMgr.SetSkillHit(packet);
                        }
                        else {
                            instance.gimmickMgr.Attack(packet);
                        }
                    }
                }
                break;

            // b"FIELD_SM_SKILLATTACK_TARGETAOE_CHASE"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_SKILLATTACK_TARGETAOE_CHASE: {
                    MMO.Receive_SkillException packet = _packet as MMO.Receive_SkillException;
                    if (packet != null) {
                        // The failure rule is the same as for FIELD_SM_SKILLATTACK: any non-zero
                        // result is logged and leaves the switch.
                        if (packet.result != 0) {
                            LogMgr.LogWarning(LogEnum.Default, "[WorldMap_FieldManager : PacketProcess.FIELD_SM_SKILLATTACK_TARGETAOE_CHASE] Skill Attack Faill : {0}", packet.result);
                            break;
                        }
                        // A chase AOE needs client handling only when a monster casts it. Player
                        // casts are ignored here.
                        if (!CheckPlayer(packet.info.objectID)) {
                            // The same transform-then-attack order as FIELD_SM_SKILLATTACK is
                            // followed.
                            instance.monsterMgr.SetMonsterTransform(packet);
                            instance.monsterMgr.SetAttack_New(packet);
                            // SetSkill_Event runs after the attack for chase skills.
                            instance.monsterMgr.SetSkill_Event(packet);
                        }
                    }
                }
                break;

            // b"FIELD_SM_SKILL_AOE_STRUCK"
            case MMO.WorldMap_SM_Protocol.SM_SKILL_AOE_STRUCK: {
                    MMO.Receive_Skill_AOE_Struck packet = _packet as MMO.Receive_Skill_AOE_Struck;
                    if (packet != null) {
                        // A monster AOE is turned into the ordinary skill-strike shape so the
                        // existing hit path can be reused.
                        if (!CheckPlayer(packet.attackerID)) {
                            // 변환 한번하고
                            MMO.Receive_SkillStrike sendData = Converter_Receive_SkillStrike(packet);
                            // 실행
                            instance.monsterMgr.SetSkillHit(sendData);
                            // SetSkill_Event gets the original AOE packet, not the converted
                            // strike.
                            instance.monsterMgr.SetSkill_Event(packet);
                        }                        
                    }
                }
                break;

            // b"FIELD_SM_USERBUFF"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_USERBUFF: {
                    MMO.Receive_Buff packet = _packet as MMO.Receive_Buff;
                    if (packet != null) {
                        // Buff targets are looked up as monsters first. Every other id is treated
                        // as a player.
                        if (instance.monsterMgr.CheckMonster(packet.buffInfo.objectID)) {
                            instance.monsterMgr.ApplyBuff(packet.buffInfo);
                        }
                        else {
                            instance.playerMgr.ApplyBuff(packet.buffInfo);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_USERBUFF_END: {
                    MMO.Receive_BuffEnd packet = _packet as MMO.Receive_BuffEnd;
                    if (packet != null) {
                        if (instance.monsterMgr.CheckMonster(packet.endInfo.objectID)) {
                            // Buff ends use the same lookup order as buff starts: monster first,
                            // then player.
                            instance.monsterMgr.EndBuff(packet.endInfo);
                        }
                        else {
                            instance.playerMgr.EndBuff(packet.endInfo);
                        }

                        if (SupportManager.instance != null) {
                            // Every ended buff id is reported, so continuous buffs can be
                            // reapplied.
                            SupportManager.instance.UseContinuousBuff(packet.endInfo.buffID);
                        }

                    }
                }
                break;

            // b"FIELD_SM_SECTOR_OBJECT_ABILITYCHANGE"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_SECTOR_OBJECT_ABILITYCHANGE: {
                    MMO.Receive_AbilityChange packet = _packet as MMO.Receive_AbilityChange;
                    // instance is checked here before the managers on it are used.
                    if ((packet != null) && (null != instance)) {
                        if (CheckPlayer(packet.ability.objectID)) {
                            if (null != instance.playerMgr) {
                                instance.playerMgr.SetAbility(packet.ability);
                            }

                            // The local controller is fetched only to compare its object id with
                            // the packet's.
                            WorldMap_PC_Controller player = instance.GetLocalPlayerController();
                            if (null != player) {
                                // The profile HP bar is updated only when the changed ability
                                // belongs to the local player.
                                if (player.objectID.Equals(packet.ability.objectID)) {
                                    // hp and maxHp are cast to int for the profile.
                                    UpdateUserProfile((int)packet.ability.hp, (int)packet.ability.maxHp);
                                }
                            }
                        }
                        else {
                            if (null != instance.monsterMgr) {
                                // Any id that is not a player updates a monster's ability.
                                instance.monsterMgr.SetAbility(packet.ability);
                            }
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_USERBUFF_STRUCK: {
                    MMO.Receive_UserBuffStruck packet = _packet as MMO.Receive_UserBuffStruck;
                    if (packet != null) {
                        // Buff strikes follow the same lookup order as buffs: monster first, then
                        // player.
                        if (instance.monsterMgr.CheckMonster(packet.buffStruck.objectID)) {
                            instance.monsterMgr.BuffStrike(packet);
                        }
                        else {
                            instance.playerMgr.BuffStruck(packet);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_HERO_RECOVERYHP: {
                    // This protocol is only logged. FIELD_SM_HERO_RECOVERHP, above, is the one
                    // that changes HP.
                    LogMgr.LogWarning(LogEnum.Default, "[WorldMap_FieldManager : PacketProcess.FIELD_SM_HERO_RECOVERYHP] Receive Packet ");
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_HERO_CRYSTALCHANGED: {
                    MMO.Receive_CrystalChanged packet = _packet as MMO.Receive_CrystalChanged;
                    if (packet != null) {
                        // finalCrystal is the total after the change. It is stored as the crystal
                        // amount.
                        NetworkData.UserInfo.instance.SetGoods(WealthType.Crystal, (long)packet.finalCrystal);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_HERO_RESURRECTION: {
                    MMO.Receive_HeroResurrection packet = _packet as MMO.Receive_HeroResurrection;
                    if (packet != null) {
                        // The player is revived at the packet's position.
                        instance.playerMgr.PlayerRevival(packet.objectID, packet.pos);

                        // With a dungeon manager, death and watch mode are turned off. Without
                        // one, the quest info is requested again instead.
                        if (UI_DungeonManager.instance != null) {
                            UI_DungeonManager.instance.SetDungeonDie(false);
                            UI_DungeonManager.instance.ActiveWatchMode(false);
                        }
                        else {
                            // The field branch requests quest info.
                            QuestGuideManager.instance.Request_QuestInfo();
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_GRABATTACK: {
                    MMO.Receive_GrabAttack packet = _packet as MMO.Receive_GrabAttack;
                    if (packet != null) {
                        // The grab attack reply is only logged.
                        LogMgr.LogWarning(LogEnum.Default, "[WorldMap_FieldManager : PacketProcess.FIELD_SM_GRABATTACK] Grab Fail");
                    }
                }
                break;

            // b"grab_struck"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_GRABSTRUCK: {
                    MMO.Receive_GrabStruck packet = _packet as MMO.Receive_GrabStruck;
                    if (packet != null) {
                        // The player side of the grab runs first, then the packet is stored on the
                        // grabbed monster.
                        instance.playerMgr.GrabAttack(packet);

                        // The grab packet is also stored on the grabbed monster's controller, if
                        // it exists, so the monster can play its side of the grab.
                        Transform monster = instance.monsterMgr.GetMonster(packet.mainInfo.targetID);
                        if (monster != null) {
                            WorldMap_Monster_Controller control = monster.GetComponent<WorldMap_Monster_Controller>();
                            if (control != null) {
                                // The stored packet stays on the controller until another grab
                                // replaces it.
                                control.grabInfo = packet;
                            }
                        }
                    }
                }
                break;

            // b"FIELD_SM_SKILL_ROLLING"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_SKILL_ROLLING: {
                    MMO.Receive_ActionRoll packet = _packet as MMO.Receive_ActionRoll;
                    if (packet != null) {
                        // Rolls go to the player manager.
                        instance.playerMgr.SpecialActionRoll(packet);
                    }
                }
                break;

            // b"FIELD_SM_ITEM_BEADINFO"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_ITEM_BEADINFO: {
                    MMO.Receive_BeadInfo packet = _packet as MMO.Receive_BeadInfo;
                    if (packet != null) {
                        // The bead amount is added to the item data first. The player manager then
                        // gets the same packet.
                        GameItem.instance.AddBead(packet.Bead);
                        instance.playerMgr.UpdateBeadInfo(packet);
                    }
                }
                break;

            // b"FIELD_SM_ITEM_GET"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_ITEM_GET: {
                    MMO.Receive_ItemGet packet = _packet as MMO.Receive_ItemGet;

                    if (packet != null) {
                        // The item box is added from the whole packet.
                        GameItem.instance.AddItemBox(packet);

                        // The drop's ground position is converted to a 2D (x, z) point for the
                        // bead pickup effect.
                        Vector2 targetPos = new Vector2(packet.pos.x, packet.pos.z);
                        // The bead amount, the flattened position and the object id go to the
                        // pickup effect.
                        instance.playerMgr.LastGetBead(packet.bead, targetPos, packet.objectID);
                    }
                }
                break;

            // PARTY
            // b"receive party info"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_PARTYINFO: {
                    // The party packets below use direct casts, which throw on a type mismatch
                    // rather than yielding null.
                    MMO.Receive_PartyInfo packet = (MMO.Receive_PartyInfo)(_packet);
                    if (packet != null) {
                        // Party info is passed whole to the party UI.
                        UI_Party_mmo.instance.ReceivedPartyInfo(packet);

                        if (instance.GetLocalPlayerController() != null) {
                            // The weapon area depends on party membership, so it is refreshed
                            // after every party change.
                            instance.GetLocalPlayerController().UpdateWeaponArea();
                        }
                    }
                }
                break;

            // b"receive party member enter"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_PARTYMEMBERENTER: {
                    MMO.Receive_Party_MemberEnter packet = (MMO.Receive_Party_MemberEnter)(_packet);
                    if (packet != null) {
                        if (UI_Party_mmo.instance != null) {
                            // The member enter event is only passed on when the party UI exists.
                            UI_Party_mmo.instance.ReceivedMemberEnter(packet);
                        }
                        if (instance.GetLocalPlayerController() != null) { instance.GetLocalPlayerController().UpdateWeaponArea(); }
                    }
                }
                break;

            // b"receive party member leave"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_PARTY_LEAVE: {
                    MMO.Receive_Party_Leave_Field packet = (MMO.Receive_Party_Leave_Field)(_packet);
                    if (packet != null) {
                        if (UI_Party_mmo.instance != null) {
                            // When the local player is the one leaving, the whole party UI is
                            // reset for the given reason. Otherwise only that member is removed.
                            // Host reassignment runs in both cases.
                            if (UI_Party_mmo.instance.IsLocalPlayer((long)packet.partyMemberKey)) {
                                // reson is cast to the leave type enum for the reset.
                                UI_Party_mmo.instance.Reset_PartyMember((ePARTYLEAVE_TYPE)packet.reson);
                            }
                            else {
                                // Another member's leave removes only that member.
                                UI_Party_mmo.instance.ReceivedMemberLeave(packet);
                            }

                            // newMasterKey is applied whoever left.
                            UI_Party_mmo.instance.ChangePartyHost(packet.newMasterKey);
                        }

                        if (instance.GetLocalPlayerController() != null) { instance.GetLocalPlayerController().UpdateWeaponArea(); }
                    }
                }
                break;

            // b"FIELD_SM_ZONE_MAPBUFF"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_ZONE_MAPBUFF: {
                    MMO.Receive_ZoneMapBuff packet = _packet as MMO.Receive_ZoneMapBuff;
                    if (packet != null) {
                        // Map buffs go only to the player manager.
                        instance.playerMgr.ApplyBuff(packet);
                    }
                }
                break;

            // b"FIELD_SM_SECTOR_OBJECT_STATECHANGE"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_SECTOR_OBJECT_STATECHANGE: {
                    MMO.Receive_SectorStateChange packet = _packet as MMO.Receive_SectorStateChange;
                    if (packet != null) {
                        // 가젯, 수호신을 체크해야 한다.
                        if (instance.gagetMgr != null) { instance.gagetMgr.ReceivedObjectChange(packet); }
                        // The same packet goes to the gadget manager and to the guardian handling
                        // in the monster manager. There is no test of which of them owns the id.
                        if (instance.monsterMgr != null) { instance.monsterMgr.ReceiveGardianState(packet); }
                    }
                }
                break;

            // b"FIELD_SM_USEOBJECT"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_USEOBJECT: {
                    MMO.Receive_Use_Object packet = _packet as MMO.Receive_Use_Object;
                    if (packet != null) {
                        if (instance.playerMgr != null) {
                            // Gadget use completion is handled by the player manager.
                            instance.playerMgr.ReceviedGadgetComplete(packet);
                        }
                    }
                }
                break;

            // b"FIELD_SM_USEOBJECT_READY"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_USEOBJECT_READY: {
                    MMO.Receive_Use_Object_Ready packet = _packet as MMO.Receive_Use_Object_Ready;
                    if (packet != null) {
                        if (instance.playerMgr != null) {
                            // The ready reply also goes to the player manager.
                            instance.playerMgr.ReceviedGadgetReady(packet);
                        }
                    }
                }
                break;

            // b"FIELD_SM_USEOBJECT_CANCEL"
            case MMO.WorldMap_SM_Protocol.SM_USEOBJECT_CANCEL: {
                    MMO.Receive_Use_Object_Cancel packet = _packet as MMO.Receive_Use_Object_Cancel;
                    if (packet != null) {

                    }
                }
                break;

            // b"FIELD_SM_PARTY_INDUNINFO"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_PARTY_INDUNINFO: {
                    MMO.Receive_Party_IndunInfo packet = (MMO.Receive_Party_IndunInfo)(_packet);
                    if (packet != null) {
                        // The party dungeon info is stored first. The sign board is closed
                        // afterwards only when the dungeon has closed.
                        instance.playerMgr.Set_PartyDungeonInfo(packet);

                        // 던전을 종료하면 비활성화.
                        if (packet.partyIndunInfo.isOpen == false) {
                            // This closes the sign board that SM_PORTAL_RAID_INFO opens.
                            UI_WorldMap.instance.CloseDungeonSignBoard();
                        }

                    }
                }
                break;

            // b"FIELD_SM_INDUN_LEAVE"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_INDUN_LEAVE: {
                    MMO.Receive_Indun_Leave packet = (MMO.Receive_Indun_Leave)(_packet);
                    if (packet != null) {
                        // Receiving the leave packet clears IsExitDungeon. Until then, all packets
                        // are dropped at the top of this method.
                        instance.IsExitDungeon = false;
                    }
                }
                break;

            // b"FIELD_SM_INDUN_START"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_INDUN_START: {
                    MMO.Receive_Indun_Start packet = (MMO.Receive_Indun_Start)(_packet);
                    if (packet != null) {
                        // The dungeon timer starts from the local clock at receipt plus the
                        // server's play time.
                        DateTime nowTime = System.DateTime.Now;

                        if (UI_DungeonInfo.instance != null) {
                            // play_time is cast to int and passed with nowTime and the dungeon id.
                            UI_DungeonInfo.instance.InitDungeonUI(instance.dungeonID, nowTime, (int)packet.play_time);
                        }

                        // 파티 푯말 던전 끄기.
                        if (NetworkData.UserInfo.instance != null && NetworkData.UserInfo.instance.partyMemberCount > 0) {
                            // The party alarm is turned off only when the player is in a party.
                            if (UI_PartyAlarm_mmo.instance != null) { UI_PartyAlarm_mmo.instance.DisplayAlarm_Dungeon(false, instance.dungeonID); }
                        }

                        // 조우 가능 보스
                        TableDataWorld_BossRaid dungeonTable = TableManager.instance.tableDataWorldRaidDungeon.GetData(dungeonID);
                        // Without table data for the dungeon, the boss tooltip step is skipped.
                        if (dungeonTable == null) { break; }

                        // The tooltip needs a dungeon manager, a boss_appear_type other than NONE,
                        // and an appear-type UI.
                        if ((UI_DungeonManager.instance != null) && (dungeonTable.boss_appear_type != (int)BOSS_APPEAR_TYPE.NONE) && (UI_DungeonManager.instance.ui_appearType != null)) {
                            UI_DungeonManager.instance.ui_appearType.SetTooltip(dungeonID);
                        }
                    }
                }
                break;

            // b"FIELD_SM_INDUN_SUCCESS"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_INDUN_SUCCESS: {
                    MMO.Receive_Indun_Success packet = (MMO.Receive_Indun_Success)(_packet);
                    if ((null != packet) && (null != UI_DungeonManager.instance)) {
                        // Success data goes to the dungeon manager.
                        UI_DungeonManager.instance.InitDungeonSuccess(packet);
                    }
                }
                break;

            // b"FIELD_SM_INDUN_FAIL"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_INDUN_FAIL: {
                    MMO.Receive_Indun_Fail packet = (MMO.Receive_Indun_Fail)(_packet);
                    if ((null != packet) && (null != UI_DungeonManager.instance) && (null != UI_DungeonManager.instance)) {
                        // Fail needs no data from the packet.
                        UI_DungeonManager.instance.InitDungeonFail();
                    }
                }
                break;

            // b"FIELD_SM_INDUN_ADDCONDITIONINFO"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_INDUN_ADDCONDITIONINFO: {
                    MMO.Receive_Indun_AddCondition_Info packet = (MMO.Receive_Indun_AddCondition_Info)(_packet);
                    if ((null != packet) && (null != UI_DungeonManager.instance) && (null != UI_DungeonManager.instance.ui_addMission)) {
                        // The added missions arrive as two parallel lists: condition indices and
                        // their values.
                        UI_DungeonManager.instance.ui_addMission.InitAddMission(packet.lst_conditionIndex, packet.lst_conditionValue);
                    }
                }
                break;

            // b"FIELD_SM_INDUN_ADDCONDITION_CHANGED"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_INDUN_ADDCONDITION_CHANGED: {
                    MMO.Receive_Indun_AddCondition_Changed packet = (MMO.Receive_Indun_AddCondition_Changed)(_packet);
                    if ((null != packet) && (null != UI_DungeonManager.instance) && (null != UI_DungeonManager.instance.ui_addMission)) {
                        // A single condition's value is updated by its index.
                        UI_DungeonManager.instance.ui_addMission.SetAddMissionValue(packet.conditionIndex, packet.conditionValue);
                    }
                }
                break;

            // b"SM_INDUN_CONTRIBUTION"
            case MMO.WorldMap_SM_Protocol.SM_INDUN_CONTRIBUTION: {
                    MMO.Receive_Indun_Contribution packet = (MMO.Receive_Indun_Contribution)(_packet);
                    if (packet != null && UI_DungeonManager.instance != null && UI_Party_mmo.instance != null) {
                        // Contribution for an object that is not a party member is recorded under
                        // key 0.
                        long partyMemberKey = UI_Party_mmo.instance.Find_PartyMemberKey(packet.objectID);
                        if (partyMemberKey > 0) { UI_DungeonManager.instance.SetContribution(partyMemberKey, (int)packet.value); }
                        else { UI_DungeonManager.instance.SetContribution(0, (int)packet.value); }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_INDUN_SUCCESS_PRIVATE: {
                    MMO.Receive_Indun_Success_Private packet = (MMO.Receive_Indun_Success_Private)(_packet);
                    if (packet != null && UI_DungeonComplete.instance != null) {
                        // The dungeon manager gets this player's own result.
                        UI_DungeonManager.instance.SetNewDungeonResult(packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_PORTAL_RAID_INFO: {
                    MMO.Receive_Raid_Info packet = (MMO.Receive_Raid_Info)(_packet);

                    // 마을에서 천마동굴 포탈 눌렀을 때.
                    // 1. 난이도 정보 세팅
                    // 2. 시간 표시된 타이머 활성화. 
                    if (packet != null) {
                        // raid_id is cast to int. The remaining open time is passed with it.
                        UI_WorldMap.instance.OpenDungeonSignBoard((int)packet.raid_id, packet.remain_open_time);
                    }
                    break;
                }

            case MMO.WorldMap_SM_Protocol.FIELD_SM_HERO_TRANSFORMGAUGE: {
                    MMO.Receive_HeroTransformGauge packet = _packet as MMO.Receive_HeroTransformGauge;
                    if (packet != null) {
                        // The transform gauge goes to SoulManager.Active.
                        SoulManager.instance.Active(packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_HERO_SKILLGAUGE: {
                    MMO.Receive_SkillGauge packet = _packet as MMO.Receive_SkillGauge;
                    if (packet != null) {
                        // The skill gauge uses Active as well, with its own packet type.
                        SoulManager.instance.Active(packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_ITEM_MFRAGMENTINFO: {
                    MMO.Receive_MFragmentInfo packet = _packet as MMO.Receive_MFragmentInfo;
                    if (packet != null) {
                    }
                }
                break;

            #region - Quest Master -

            case MMO.WorldMap_SM_Protocol.SM_QUEST_INFO: {
                    MMO.Receive_Quest_Info packet = _packet as MMO.Receive_Quest_Info;
                    if (packet != null) {
                        if (QuestGuideManager.instance) {
                            // Both list counts are logged before the quest set is applied.
                            LogMgr.LogWarning(LogEnum.Default, "+++++++ lst_info.Count : {0}", packet.lst_info.Count);
                            LogMgr.LogWarning(LogEnum.Default, "+++++++ lst_Doneinfo.Count : {0}", packet.lst_Doneinfo.Count);
                            // The whole packet is passed to the quest guide.
                            QuestGuideManager.instance.ReveivedQuest_Set(packet);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_QUEST_PROGRESS: {
                    MMO.Receive_Quest_Progress packet = _packet as MMO.Receive_Quest_Progress;
                    if (packet != null) {
                        if (QuestGuideManager.instance != null) {
                            // Progress is passed on only when the quest guide exists.
                            QuestGuideManager.instance.ReveivedQuest_Progress(packet);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_QUEST_COMPLETE: {
                    MMO.Receive_Quest_Complete packet = _packet as MMO.Receive_Quest_Complete;
                    if (packet != null) {
                        if (QuestGuideManager.instance != null) {
                            QuestGuideManager.instance.Received_QuestComplete(packet);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_QUEST_GRADE_CHANGE: {
                    MMO.Receive_Quest_Grade_Change packet = _packet as MMO.Receive_Quest_Grade_Change;
                    if (packet != null) {
                        if (QuestGuideManager.instance != null) {
                            QuestGuideManager.instance.Received_GradeChange(packet);
                        }
                    }
                }
                break;

            // 퀘스트 스크롤 보상 자동 처리.
            case MMO.WorldMap_SM_Protocol.SM_QUEST_COMPLETE_NOTIFY: {
                    MMO.Receive_Quest_Complete_Notify packet = _packet as MMO.Receive_Quest_Complete_Notify;

                    if (packet != null) {
                        // Only scroll quests complete automatically, and only when the quest is
                        // still current on the client.
                        if (packet.IsScrollType > 0) {
                            // 해당 퀘스트가 완료상태일 경우 OK, 아니라면 NO OPERATION
                            QuestInfo checkComplete = QuestGuideManager.instance.GetCurrentQuestInfo((int)packet.CompleteQuestID);
                            // A null result means the quest is not current, and no reward is
                            // claimed.
                            if (checkComplete != null) {
                                // The reward is claimed with the completed quest id cast to int.
                                QuestGuideManager.instance.Reward_Quest((int)packet.CompleteQuestID);
                            }
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_QUEST_GIVEUP: {
                    MMO.Receive_Quest_GiveUp packet = _packet as MMO.Receive_Quest_GiveUp;
                    if (packet != null) {
                        if (QuestGuideManager.instance != null) {
                            // Scroll give-ups go to the quest guide.
                            QuestGuideManager.instance.Received_QuestScroll_GiveUp(packet);
                        }
                    }
                }
                break;

            // 기존 Achievement는 ACHIVEMENT QUEST ALL -> 업적 시스템의 경우
            //  기존 Achievement system과는 다른 관계!!
            case MMO.WorldMap_SM_Protocol.SM_ACHIEVEMENT_INFO: {
                    MMO.Receive_Achievement_Info packet = _packet as MMO.Receive_Achievement_Info;
                    if (packet != null) {
                        if (UI_QuestListAll.instance != null) {
                            // Achievement info is used only while the quest list screen exists.
                            UI_QuestListAll.instance.Reveived_Achievement_Info(packet);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_ACHIEVEMENT_REWARD: {
                    MMO.Receive_Achievement_Complete packet = _packet as MMO.Receive_Achievement_Complete;
                    if (packet != null) {
                        if (UI_QuestListAll.instance != null) {
                            // A single reward passes the achievement id as int. The all-complete
                            // case passes a list.
                            UI_QuestListAll.instance.ShowGetItemList((int)(packet.m_nAchievementID));
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_ACHIEVEMENT_ALL_COMPLETE: {
                    MMO.Receive_Achievement_All_Complete packet = _packet as MMO.Receive_Achievement_All_Complete;
                    if (packet != null) {
                        if (UI_QuestListAll.instance != null) {
                            // The all-complete list is shown in one call.
                            UI_QuestListAll.instance.ShowGetItemList(packet.listAchievement);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_DAILY_QUEST_ALL_COMPLETE: {
                    MMO.Receive_Daily_Quest_All_Complete packet = _packet as MMO.Receive_Daily_Quest_All_Complete;
                    if (packet != null) {
                        if (UI_QuestListAll.instance != null) {
                            // Daily quest completions pass the whole list.
                            UI_QuestListAll.instance.ShowGetItemList(packet.listDailyQuest);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_ACHIEVEMENT_CHANGE: {
                    MMO.Receive_Achievement_Change packet = _packet as MMO.Receive_Achievement_Change;
                    if (packet != null) {
                        if (UI_QuestListAll.instance != null) {
                            // Achievement changes go to the quest list screen.
                            UI_QuestListAll.instance.Reveived_Achivement_Change(packet);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_DAILY_QUEST_INFO: {
                    MMO.Receive_DailyQuest_Info packet = _packet as MMO.Receive_DailyQuest_Info;
                    if (packet != null) {
                        if (UI_QuestListAll.instance != null) {
                            // Daily quest info also goes to the quest list screen.
                            UI_QuestListAll.instance.Reveived_DailyQuest_Info(packet);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_DAILY_QUEST_REWARD: {
                    MMO.Receive_DailyQuest_Complete packet = _packet as MMO.Receive_DailyQuest_Complete;
                    if (packet != null) {
                        if (UI_QuestListAll.instance != null) {
                            // A daily quest reward passes the quest id as int.
                            UI_QuestListAll.instance.ShowGetItemList((int)(packet.questID));
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_DAILY_QUEST_CHANGE: {
                    MMO.Receive_DailyQuest_Change packet = _packet as MMO.Receive_DailyQuest_Change;
                    if (packet != null) {
                        if (UI_QuestListAll.instance != null) {
                            UI_QuestListAll.instance.Reveived_DailyQuest_Change(packet);
                        }
                    }
                }
                break;
            #endregion

            #region - Transportation Master -

            case MMO.WorldMap_SM_Protocol.SM_PORTAL_PARTYMOVE_ASK: {
                    MMO.Receive_PortalWarp_PartyMove_Ask packet = _packet as MMO.Receive_PortalWarp_PartyMove_Ask;
                    if (packet != null) {
                        if (UI_PartyMove_Alarm.instance != null) {
                            // The party move question is shown by the alarm.
                            UI_PartyMove_Alarm.instance.Received_PartyMove_Ask(packet);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_PORTAL_PARTYMOVE_REPLY: {
                    MMO.Receive_PortalWarp_PartyMove_Reply packet = _packet as MMO.Receive_PortalWarp_PartyMove_Reply;
                    if (packet != null) {
                        if (packet != null && UI_PartyMove_AnswerBox.instance != null) {
                            // The member's slot is marked FINISH with the reply, whether accepted
                            // or not.
                            UI_PartyMove_AnswerBox.instance.SetStatus_Slot(packet.objectID, eSLOT_STATUS.FINISH, packet.reply);
                        }
                        // A reply of 0 counts as a rejection and cancels the party-move alarm.
                        if (packet.reply == 0 && UI_PartyMove_Alarm.instance != null) {
                            // The rejection handling runs after the slot update.
                            UI_PartyMove_Alarm.instance.Received_Reject();
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_PORTAL_PARTYMOVE_TIMEOUT: {
                    MMO.Receive_PortalWarp_PartyMove_Timeout packet = _packet as MMO.Receive_PortalWarp_PartyMove_Timeout;
                    if (packet != null && UI_PartyMove_Alarm.instance != null && UI_PartyMove_AnswerBox.instance != null) {
                        // The timeout needs both the alarm and the answer box. If either is
                        // missing, the reset and the tooltip are skipped.
                        UI_PartyMove_Alarm.instance.ResetAlarm();
                        UI_PartyMove_AnswerBox.instance.Reset_Slot();
                        // The timeout text is taken from the localized table.
                        string appStrLocalized = CommonMethod.GetLocalText("IDS_Party_Msg_TimeOut");
                        CommonMethod.CreateEventOpenTooltip(appStrLocalized);
                    }
                }
                break;
            #endregion

            // b"FIELD_SM_PKSTATE_CHANGED"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_PKSTATE_CHANGED: {
                    MMO.Receive_Hero_PKState_Changed packet = _packet as MMO.Receive_Hero_PKState_Changed;
                    // These PK cases return from the method on a failed cast instead of breaking
                    // out of the switch.
                    if (packet == null) {
                        return;
                    }

                    // The stored user data is updated before the live object, so a player
                    // recreated later shows the same state.
                    instance.playerMgr.UpdateUserData_PKState(packet.objectID, packet.pkState);
                    // SetPKState updates the live object after the stored record has been written.
                    instance.playerMgr.SetPKState(packet.objectID, packet.pkState);
                }
                break;

            // b"FIELD_SM_HERO_PKMODE"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_HERO_PKMODE: {
                    MMO.Receive_Hero_PkMode packet = _packet as MMO.Receive_Hero_PkMode;
                    if (packet == null) {
                        return;
                    }

                    instance.playerMgr.UpdateUserData_PKMode(packet.objectID, packet.pkMode);
                    // PK mode uses the same order as PK state: stored record first, then the live
                    // object.
                    instance.playerMgr.SetPKMode(packet.objectID, packet.pkMode);
                }
                break;

            // b"SM_HERO_PKPOINT_CHANGE"
            case MMO.WorldMap_SM_Protocol.SM_HERO_PKPOINT_CHANGED: {
                    MMO.Receive_PKPoint_Change packet = _packet as MMO.Receive_PKPoint_Change;
                    if (packet == null) {
                        return;
                    }

                    if (instance.GetLocalPlayerController() != null) {
                        // The PK point is cast to int for the local controller.
                        instance.GetLocalPlayerController().SetPkPoint((int)packet.pkPoint);
                    }
                }
                break;

            // b"SM_HERO_PK_HISTORY"
            case MMO.WorldMap_SM_Protocol.SM_HERO_PK_HISTORY: {
                    MMO.Receive_PK_History packet = _packet as MMO.Receive_PK_History;
                    if (packet == null) {
                        return;
                    }

                    // The stored history list is replaced with the packet's list.
                    NetworkData.UserInfo.instance.lst_pkHistory = packet.lstHistory;
                }
                break;

            // b"SM_HERO_PK_ITEM_DROP"
            case MMO.WorldMap_SM_Protocol.SM_HERO_PK_ITEM_DROP: {
                    MMO.Receive_PK_Item_Drop packet = _packet as MMO.Receive_PK_Item_Drop;
                    if (packet == null) {
                        return;
                    }

                    // The empty strings are the starting values. Both branches below overwrite the
                    // key.
                    string tableKey = string.Empty;
                    string chatMsg = string.Empty;

                    // 드롭한 장비 없음.
                    if (packet.info.equipItem <= 0 && packet.info.skillBookItem <= 0 && packet.info.consumeItemInfo.item_id <= 0) {
                        // This branch runs when all three item ids are zero or below, and only the
                        // nickname fills the message.
                        tableKey = "IDS_PK_KillMe_Msg03";
                        chatMsg = CommonMethod.GetLocalText(tableKey, packet.info.nickName);
                    }
                    // 드롭한 장비 있음.
                    else {
                        // Msg02 takes the nickname, the item name and the count.
                        tableKey = "IDS_PK_KillMe_Msg02";
                        // 무기, 스킬북 인벤토리에서 삭제.
                        GameItem.instance.RemoveInventoryItemData((long)packet.info.equipItem);
                        // RemoveInventoryItemData is called with both the equip id and the skill
                        // book id, whatever their values.
                        GameItem.instance.RemoveInventoryItemData((long)packet.info.skillBookItem);

                        // The dropped item's name and count are resolved from the packet.
                        CommonClass.PK_ItemInfo getItemInfo = GameItem.instance.GetPkDropItemInfo(packet);

                        // If the drop info cannot be resolved, the message stays empty and an
                        // empty notice is still queued.
                        if (getItemInfo != null) {
                            chatMsg = CommonMethod.GetLocalText(tableKey, packet.info.nickName, getItemInfo.itemName, getItemInfo.itemCount.ToString());
                        }
                    }

                    // The notice is built through ChattingManager.instance and queued on
                    // UI_Chatting's chat manager.
                    ChatMessage chatMessage = ChattingManager.instance.CreateChatData_SystemNotice(chatMsg, e_chat_notice_alarm_type.SYSTEM_NOTICE);
                    UI_Chatting.instance.chat_manager.RegisterQueueChatMessage(chatMessage);
                }
                break;

            // b"SM_HERO_PK_DROPITEM_GET"
            case MMO.WorldMap_SM_Protocol.SM_HERO_PK_DROPITEM_GET: {
                    MMO.Receive_PK_DropItem_Get packet = _packet as MMO.Receive_PK_DropItem_Get;
                    if (packet == null) {
                        return;
                    }

                    string tableKey = string.Empty;
                    string chatMsg = string.Empty;

                    // 드롭 : 획득한 장비 없음.
                    if (packet.info.equipItemInfo.itemID <= 0 && packet.info.skillbookItemInfo.nID <= 0 && packet.info.consumeItemInfo.item_id <= 0) {
                        // Nothing was picked up, so only the nickname fills the message.
                        tableKey = "IDS_PK_UserKill_Msg03";
                        chatMsg = CommonMethod.GetLocalText(tableKey, packet.info.nickName);
                    }
                    // 드롭 : 획득한 장비 있음.
                    else {
                        // The picked-up case uses the UserKill Msg02 key.
                        tableKey = "IDS_PK_UserKill_Msg02";

                        // The drop is shown on the field before the message is built.
                        UI_WorldMap_FieldDrop.instance.AddItem(packet);

                        // The picked-up item's name and count are resolved from the packet.
                        CommonClass.PK_ItemInfo getItemInfo = GameItem.instance.GetPkDropItemInfo(packet);

                        if (getItemInfo != null) {
                            chatMsg = CommonMethod.GetLocalText(tableKey, packet.info.nickName, getItemInfo.itemName, getItemInfo.itemCount.ToString());
                        }
                    }

                    // The notice is queued even when chatMsg is still empty.
                    ChatMessage chatMessage = ChattingManager.instance.CreateChatData_SystemNotice(chatMsg, e_chat_notice_alarm_type.SYSTEM_NOTICE);
                    UI_Chatting.instance.chat_manager.RegisterQueueChatMessage(chatMessage);
                }
                break;

            // b"SM_HERO_PK_RESULT"
            case MMO.WorldMap_SM_Protocol.SM_HERO_PK_RESULT: {
                    MMO.Receive_PK_Result_Info packet = _packet as MMO.Receive_PK_Result_Info;
                    if (packet == null) {
                        return;
                    }

                    // msg stays empty only if GetLocalText returns an empty string. The check
                    // below skips the notice in that case.
                    string msg = string.Empty;

                    // PK 승리 : PK 킬 성공함.
                    if (CheckLocalPlayer(packet.info.attacker_object_id)) {
                        // The local player attacked, so the name shown is the target's.
                        string pkUserName = instance.GetPlayerManager().GetPlayerNickName(packet.info.target_object_id);
                        // A pk_gold above zero picks the gold message with the amount. Otherwise
                        // the plain record line is used.
                        if (packet.info.pk_gold > 0) {
                            msg = CommonMethod.GetLocalText("IDS_PK_UserKill_Msg01", pkUserName, packet.info.pk_gold.ToString());
                        }
                        else {
                            // Without gold, the kill record line names the target.
                            msg = CommonMethod.GetLocalText("IDS_PK_Record_KillDesc", pkUserName);
                        }
                    }
                    // PK 실패 : 공격 대상자가 내가 됨
                    else {
                        // When the local player is not the attacker, the attacker's name is shown.
                        string pkUserName = instance.GetPlayerManager().GetPlayerNickName(packet.info.attacker_object_id);
                        if (packet.info.pk_gold > 0) {
                            msg = CommonMethod.GetLocalText("IDS_PK_KillMe_Msg01", pkUserName, packet.info.pk_gold.ToString());
                        }
                        else {
                            msg = CommonMethod.GetLocalText("IDS_PK_Record_DeadDesc", pkUserName);
                        }
                    }

                    // Only a non-empty message is queued.
                    if (!string.IsNullOrEmpty(msg)) {
                        ChatMessage chatMessage = ChattingManager.instance.CreateChatData_SystemNotice(msg, e_chat_notice_alarm_type.SYSTEM_NOTICE);
                        UI_Chatting.instance.chat_manager.RegisterQueueChatMessage(chatMessage);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_FORCED_AGGRO_TARGET: {
                    MMO.Receive_Forced_Aggro_Target packet = _packet as MMO.Receive_Forced_Aggro_Target;
                    if (packet != null) {
                        // The variable is reassigned for each object in the loop.
                        MMO.CSPACKET_BUFFINFO buffInfo;

                        // Forced aggro is shown as a synthetic buff (id 10021) on each listed
                        // object, with zero position and direction and a 10-slot value array.
                        for (int loop = 0; loop < packet.m_nListCount; loop++) {
                            // A new buff info is made for each object, so no ApplyBuff call shares
                            // an instance.
                            buffInfo = new MMO.CSPACKET_BUFFINFO();
                            buffInfo.objectID = packet.m_list[loop];
                            buffInfo.pos = new MMO.vector2(0, 0);
                            buffInfo.dir = new MMO.vector2(0, 0);
                            buffInfo.buffID = 10021;
                            // Each object in the list gets the packet's duration.
                            buffInfo.durationTime = packet.m_nDuration;
                            // The ten-slot array is new and all zero, so the first slot being set
                            // to 0 leaves it unchanged.
                            buffInfo.value = new float[10];
                            buffInfo.value[0] = 0;

                            // Players get the buff through the player manager. Other ids go
                            // through the monster manager.
                            if (CheckPlayer(packet.m_list[loop])) {
                                instance.playerMgr.ApplyBuff(buffInfo);
                            }
                            else {
                                instance.monsterMgr.ApplyBuff(buffInfo);
                            }
                        }
                    }
                }
                break;

            // b"SM_PARTY_MEMBER_CHECKIN"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_PARTY_MEMBER_CHECKIN: {
                    MMO.Receive_Party_Member_CheckIN packet = (MMO.Receive_Party_Member_CheckIN)(_packet);
                    if (packet != null && UI_Party_mmo.instance != null) {
                        // The member check-in is applied first.
                        UI_Party_mmo.instance.ReceivedMemberCheckIN(packet);
                        // The member's dungeon contribution is reset by party member key.
                        UI_Party_mmo.instance.InitDungeonContribution((long)packet.partyMemberKey);
                        // The weapon area is refreshed after every party change, check-in
                        // included.
                        if (instance.GetLocalPlayerController() != null) { instance.GetLocalPlayerController().UpdateWeaponArea(); }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_HERO_CHANGESHAPE: {
                    MMO.Receive_Field_ChangeShape packet = _packet as MMO.Receive_Field_ChangeShape;
                    if (packet != null) {
                        LogMgr.LogWarning(LogEnum.Default, "Receive Change Shape");
                        // The equip info is built twice from the same three fields: once for the
                        // stored record and once for the live parts.
                        instance.playerMgr.UpdateUserData_Shape(packet.objectID, CommonMethod.GetCurrentCharEquipInfo(packet.equip_items, packet.nCostume, packet.nCostumeShow));
                        instance.playerMgr.PlayerPartsChange(packet.objectID, CommonMethod.GetCurrentCharEquipInfo(packet.equip_items, packet.nCostume, packet.nCostumeShow));
                        // The enchant effect is applied after the parts change.
                        instance.playerMgr.ShapeffectChange(packet.objectID, packet.nWeaponEnchantLevel);
                    }
                }
                break;

            // b"SM_PARTY_MEMBER_CHECKOUT"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_PARTY_MEMBER_CHECKOUT: {
                    MMO.Receive_Party_Member_CheckOUT packet = (MMO.Receive_Party_Member_CheckOUT)(_packet);
                    if (packet != null) {
                        if (UI_Party_mmo.instance != null) {
                            // The check-out is passed to the party UI when it exists.
                            UI_Party_mmo.instance.ReceivedMemberCheckOUT(packet);
                        }
                        if (instance.GetLocalPlayerController() != null) { instance.GetLocalPlayerController().UpdateWeaponArea(); }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_SYS_KEEPALIVE: {
                    MMO.Receive_KEEPALIVE packet = (MMO.Receive_KEEPALIVE)_packet;
                    if (packet != null) {
                        // A keep-alive is answered at once with the client's keep-alive request.
                        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_KeepAlive(MMO.WorldMap_CM_Protocol.CM_SYS_KEEPALIVE));
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_ACCOUNT_WITHDRAWAL: {
                    MMO.Receive_Account_Withdrawal packet = (MMO.Receive_Account_Withdrawal)_packet;
                    if (packet != null) {
                        // Only withdrawal result 0 logs the user out. Other results do nothing
                        // here.
                        if (packet.nResult == 0) {
                            // The SDK logout is the whole reaction to a successful withdrawal.
                            quicksdk.QuickSDK.getInstance().logout();
                        }
                    }
                }
                break;
          
            case MMO.WorldMap_SM_Protocol.FIELD_SM_WAYPOINT_INFO: {
                    MMO.Receive_WayPointInfo packet = _packet as MMO.Receive_WayPointInfo;
                    if (packet != null) {
                        // The list stays empty when nCount is 0, and that empty list is still
                        // passed on.
                        var list = new List<int>();
                        // The waypoint list is built from the first nCount entries of the array.
                        if (packet.nCount > 0) {
                            for (int i = 0; i < packet.nCount; i++) {
                                // Example: nCount 3 copies arrWayPoint[0] to [2] as ints.
                                list.Add((int)packet.arrWayPoint[i]);
                            }
                        }

                        // The way point list is stored only when SupportManager exists.
                        if (SupportManager.instance != null)
                            SupportManager.instance.WayPointInfoSetting(list);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_WAYPOINT_ARRIVE: {
                    MMO.Receive_WayPointArrive packet = _packet as MMO.Receive_WayPointArrive;
                    if (packet != null) {
                        // One arrival index is added, cast to int.
                        if (SupportManager.instance != null)
                            SupportManager.instance.AddWayPointInfo((int)packet.nWayPointIndex);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_MAP_RANDOMBOSS_INFO: {
                    MMO.Receive_RANDOMBOSS_INFO packet = _packet as MMO.Receive_RANDOMBOSS_INFO;
                    if (packet != null) {
                        // The random boss id is cast to int for the chat line.
                        ChatMessage chatMessage = UI_Chatting.instance.chat_manager.CreateChatData_SystemRandomBoss_Show((int)packet.BossID);
                        UI_Chatting.instance.chat_manager.RegisterQueueChatMessage(chatMessage);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.FIELD_SM_ITEM_USE: {
                    MMO.Receive_Item_Use packet = _packet as MMO.Receive_Item_Use;
                    if (packet != null) {
                        // false marks this as a field item use. SM_INVEN_COUNT_USE passes true.
                        UI_CharManagement.instance.Complete_UseItem(packet, false);
                        // The quest guide checks the same use for scroll items.
                        QuestGuideManager.instance.ReceivedQuest_ScrollItem(packet);
                    }
                }
                break;

            // b"SM_PARTY_DELEGATE"
            case MMO.WorldMap_SM_Protocol.FIELD_SM_PARTY_DELEGATE: {
                    MMO.Receive_Party_Delegate packet = _packet as MMO.Receive_Party_Delegate;
                    if (packet != null) {
                        // The new host is set by party member key.
                        UI_Party_mmo.instance.SuccessMandate(packet.partyMemberKey);
                    }
                }
                break;

            // b"FIELD_SM_PARTY_INVITE_INSERVER "
            case MMO.WorldMap_SM_Protocol.FIELD_SM_PARTY_INVITE_INSERVER: {
                    MMO.Receive_Party_Invite_InServer packet = _packet as MMO.Receive_Party_Invite_InServer;
                    if (packet != null) {

                        LogMgr.LogWarning(LogEnum.Default, "Receive_Party_Invite_InServer : {0}"
                            , packet.masterObjectID
                        );

                        // A same-server invite is shown by the master's object id.
                        UI_Party_mmo.instance.MemberToJoinHost(packet.masterObjectID);
                    }
                }
                break;

            // b"FIELD_SM_PARTY_INVITEREPLY_INSERVER "
            case MMO.WorldMap_SM_Protocol.FIELD_SM_PARTY_INVITEREPLY_INSERVER: {
                    MMO.Receive_Party_InviteReply_InServer packet = _packet as MMO.Receive_Party_InviteReply_InServer;
                    if (packet != null) {

                        LogMgr.LogWarning(LogEnum.Default, "Receive_Party_InviteReply_InServer : {0}, {1}"
                            , packet.destObjectID
                            , packet.reply
                        );

                        // Any reply above OKAY is shown as an error, but the join-result UI is
                        // still updated with that reply.
                        if (packet.reply > (uint)E_ERR_PACKET.OKAY) {
                            // Example: reply 0 equals OKAY and shows no error. Any larger reply is
                            // shown as that error code.
                            Packet_ErrorMessage.Receive_Error((E_ERR_PACKET)(int)packet.reply);
                        }

                        // The join UI needs the target's name, which is only looked up for a known
                        // player.
                        if (instance.CheckPlayer(packet.destObjectID)) {
                            string destName = instance.GetPlayerManager().GetPlayerNickName(packet.destObjectID);
                            // The reply is passed on with the name, whether it is OKAY or not.
                            UI_Party_mmo.instance.PartyJoinSuccess(destName, packet.reply);
                        }
                    }
                }
                break;

            // b"FIELD_SM_PARTY_INVITE_OUTSERVER "
            case MMO.WorldMap_SM_Protocol.FIELD_SM_PARTY_INVITE_OUTSERVER: {
                    MMO.Receive_Party_Invite_OutServer packet = _packet as MMO.Receive_Party_Invite_OutServer;
                    if (packet != null) {

                        LogMgr.LogWarning(LogEnum.Default, "Receive_Party_Invite_OutServer : {0}"
                            , packet.nickName
                        );

                        // An out-of-server invite carries a nickname and an invite key instead of
                        // an object id.
                        UI_Party_mmo.instance.MemberToJoinHost(packet.nickName, packet.partyInviteKey);
                    }
                }
                break;

            // b"FIELD_SM_PARTY_INVITEREPLY_OUTSERVER "
            case MMO.WorldMap_SM_Protocol.FIELD_SM_PARTY_INVITEREPLY_OUTSERVER: {
                    MMO.Receive_Party_InviteReply_OutServer packet = _packet as MMO.Receive_Party_InviteReply_OutServer;
                    if (packet != null) {

                        // The error display follows the same rule as the in-server reply.
                        if (packet.reply > (uint)E_ERR_PACKET.OKAY) {
                            Packet_ErrorMessage.Receive_Error((E_ERR_PACKET)(int)packet.reply);
                        }

                        LogMgr.LogWarning(LogEnum.Default, "Receive_Party_InviteReply_OutServer : {0}, {1}"
                            , packet.nickName
                            , packet.reply
                        );

                        // The out-of-server reply carries the nickname itself, so no player lookup
                        // is needed.
                        UI_Party_mmo.instance.PartyJoinSuccess(packet.nickName, packet.reply);
                    }
                }
                break;

            //=========================================================================
            // Post Key Packet
            case MMO.WorldMap_SM_Protocol.SM_POST_RECEIVE: {
                    // Mail results are passed on as field events. The cast yields null on a type
                    // mismatch, and that null is passed on as well.
                    EventManager.instance.CreateEventRegister((int)FSMState.WorldField, (int)WorldinfoEventType.POST_RECEIVE).event_param.param = _packet as MMO.Receive_Post_Receive;
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_POST_LIST: {
                    // POST_LIST, READ, DELETE and SEND_MESSAGE follow the POST_RECEIVE pattern,
                    // each under its own event type.
                    EventManager.instance.CreateEventRegister((int)FSMState.WorldField, (int)WorldinfoEventType.POST_LIST).event_param.param = _packet as MMO.Receive_Post_List;
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_POST_READ: {
                    EventManager.instance.CreateEventRegister((int)FSMState.WorldField, (int)WorldinfoEventType.POST_READ).event_param.param = _packet as MMO.Receive_Post_Read;
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_POST_DELETE: {
                    EventManager.instance.CreateEventRegister((int)FSMState.WorldField, (int)WorldinfoEventType.POST_DELETE).event_param.param = _packet as MMO.Receive_Post_Delete;
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_POST_SEND_MSG: {
                    EventManager.instance.CreateEventRegister((int)FSMState.WorldField, (int)WorldinfoEventType.POST_SEND_MESSAGE).event_param.param = _packet as MMO.Receive_Post_Send_Msg;
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_HERO_STATWINDOW_ALLINFOS: {
                    MMO.Receive_Hero_StatWindow_AllInfos packet = _packet as MMO.Receive_Hero_StatWindow_AllInfos;
                    if (packet != null) {
                        // The status window data is completed through UI_CharManagement. The
                        // level-up case asks for it.
                        UI_CharManagement.instance.Complete_ShowStatusWindow(packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_HERO_STAT_INFO: {
                    MMO.Receive_Hero_Stat_Info packet = _packet as MMO.Receive_Hero_Stat_Info;
                    if (packet != null) {
                        if (UI_CharManagement.instance != null) {
                            // Stat info is applied only when the character screen exists.
                            UI_CharManagement.instance.Complete_Stat_Info_MMO(packet);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_HERO_STAT_RESET: {
                    MMO.Receive_Hero_Stat_Reset packet = _packet as MMO.Receive_Hero_Stat_Reset;
                    if (packet != null) {
                        if (UI_CharManagement.instance != null) {
                            // Reset completes through Complete_ChangeStat_MMO.
                            UI_CharManagement.instance.Complete_ChangeStat_MMO(packet);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_HERO_STAT_SET: {
                    MMO.Receive_Hero_Stat_Set packet = _packet as MMO.Receive_Hero_Stat_Set;
                    if (packet != null) {
                        if (UI_CharManagement.instance != null) {
                            // Set uses the same completion method as reset, with its own packet
                            // type.
                            UI_CharManagement.instance.Complete_ChangeStat_MMO(packet);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_HERO_GUILD_INFO: {
                    MMO.Receive_HeroGuildInfo packet = _packet as MMO.Receive_HeroGuildInfo;
                    if (packet != null) {
                        // The guild data is stored first. The local record then takes the guild
                        // name and mark.
                        GuildData.SetData(packet);

                        uint localObjId = instance.GetPlayerMgr().GetLocalPlayerObjId();
                        // The local object id is looked up through GetPlayerMgr.
                        instance.playerMgr.UpdateUserData_GuildInfo(localObjId, packet.sInfo.wstrGuildName, packet.sInfo.nGuildMark);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_HERO_GUILD_INFO_FOR_OTHER: {
                    MMO.Receive_HeroGuildInfo_For_Other packet = _packet as MMO.Receive_HeroGuildInfo_For_Other;
                    if (packet != null) {
                        // Another player's guild info updates only the stored record.
                        instance.playerMgr.UpdateUserData_GuildInfo(packet.sInfo.nObjectID, packet.sInfo.wstrGuildName, packet.sInfo.nGuildMark);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_HERO_GUILD_LEAVE: {
                    MMO.Receive_HeroGuild_Leave packet = _packet as MMO.Receive_HeroGuild_Leave;
                    if (packet != null) {
                        // Only the local player's leave resets GuildData.
                        if (CheckLocalPlayer(packet.objectID)) {
                            GuildData.Reset();
                        }

                        // The record of any player who leaves gets an empty guild name and mark 0.
                        instance.playerMgr.UpdateUserData_GuildInfo(packet.objectID, string.Empty, 0);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_MONSTERBOOK_INFO: {
                    MMO.Receive_MonsterBookInfo packet = _packet as MMO.Receive_MonsterBookInfo;
                    if (packet != null) {
                        // The monster book data is repacked into the collection book's own info
                        // type.
                        UI_CollectionBook.ReciveCollectionBookInfo packetInfo = new UI_CollectionBook.ReciveCollectionBookInfo();
                        packetInfo.GiftCheck = packet.m_bGetGroupReward;
                        packetInfo.Count = packet.m_nCount;
                        packetInfo.monsterlst = packet.m_list;
                        // The event goes to the Inventory state and carries the repacked info.
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)FSMState.Inventory, (int)SupportEventType.COLLECTION_BOOK_POPUP_SETTING);
                        eventParam.event_param.param = packetInfo;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_MONSTERBOOK_LEVELUP: {
                    MMO.Receive_MonsterBookLevelup packet = _packet as MMO.Receive_MonsterBookLevelup;
                    if (packet != null) {
                        // A level-up carries one book entry, wrapped in a new one-item list.
                        UI_CollectionBook.ReciveCollectionBookInfo packetInfo = new UI_CollectionBook.ReciveCollectionBookInfo();
                        packetInfo.monsterlst = new System.Collections.Generic.List<MMO.CSPACKET_MONSTERBOOKINFO>();
                        packetInfo.monsterlst.Add(packet.m_sBookInfo);
                        // Count holds the equip count here. The info case uses the monster count.
                        packetInfo.Count = packet.m_nCountEquips;
                        packetInfo.equipitemlst = packet.m_listEquips;
                        packetInfo.costCount = packet.m_nCountCosts;
                        packetInfo.costitemlst = packet.m_listCosts;
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)FSMState.Inventory, (int)SupportEventType.COLLECTION_BOOK_ATTEMPT_SETTING);
                        eventParam.event_param.param = packetInfo;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_MONSTERBOOK_ITEM_USE: {
                    MMO.Receive_MonsterBookItemUse packet = _packet as MMO.Receive_MonsterBookItemUse;
                    if (packet != null) {
                        UI_CollectionBook.ReciveCollectionBookInfo packetInfo = new UI_CollectionBook.ReciveCollectionBookInfo();
                        packetInfo.monsterlst = new System.Collections.Generic.List<MMO.CSPACKET_MONSTERBOOKINFO>();
                        packetInfo.monsterlst.Add(packet.m_sInfo);
                        // Count is set to 0 for an item use.
                        packetInfo.Count = 0;
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)FSMState.Inventory, (int)SupportEventType.COLLECTION_BOOK_ADD_SETTING);
                        eventParam.event_param.param = packetInfo;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_MONSTERBOOK_ACCEPT_GROUP_REWARD: {
                    MMO.Receive_MonsterbookAcceptGroupReward packet = _packet as MMO.Receive_MonsterbookAcceptGroupReward;
                    if (packet != null) {
                        UI_CollectionBook.ReciveCollectionBookInfo packetInfo = new UI_CollectionBook.ReciveCollectionBookInfo();
                        // The group reward fills the group id and four reward lists.
                        packetInfo.GroupId = (int)packet.m_nGroupID;
                        packetInfo.wealthlst = packet.m_listWealths;
                        packetInfo.equipitemlst = packet.m_listEquips;
                        packetInfo.costitemlst = packet.m_listCosts;
                        packetInfo.skillboooklst = packet.m_listBooks;
                        // The reward lists travel in the WEALTH_SETTING event.
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)FSMState.Inventory, (int)SupportEventType.COLLECTION_BOOK_WEALTH_SETTING);
                        eventParam.event_param.param = packetInfo;
                    }
                }
                break;

            // MMO 파티원 자세한 정보를 보여주기 위해서 필요한 서버 패킷.
            case MMO.WorldMap_SM_Protocol.SM_PARTY_MEMBERINFO: {
                    MMO.Receive_PartyMemberInfo packet = _packet as MMO.Receive_PartyMemberInfo;
                    if (packet != null) {
                        if (UI_Party_mmo.instance != null) {
                            // Member details go to the party UI.
                            UI_Party_mmo.instance.UpdatePartyMemberInfo(packet);
                        }
                    }
                }
                break;

            // 파티원 호출
            case MMO.WorldMap_SM_Protocol.SM_PARTY_HELP: {
                    MMO.Receive_PartyCalled packet = _packet as MMO.Receive_PartyCalled;
                    if (packet != null) {
                        if (UI_Party_mmo.instance != null) {
                            // The call-to-member uses the party user key.
                            UI_Party_mmo.instance.GoToPartyMember_Called(packet.info.partyUserKey);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_PARTY_MEMBER_HP_CHANGED: {
                    MMO.Receive_Party_Member_HP_Changed packet = _packet as MMO.Receive_Party_Member_HP_Changed;
                    if (packet != null) {
                        if (UI_Party_mmo.instance != null) {
                            // Member HP changes go to the party UI.
                            UI_Party_mmo.instance.Received_MemeberHP(packet);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_FRIEND_INFO: {
                    MMO.Receive_FriendInfo packet = _packet as MMO.Receive_FriendInfo;
                    if (packet != null) {
                        // Friend info is applied through SupportManager.
                        if (SupportManager.instance != null)
                            SupportManager.instance.MMOFriendSuccess(packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_FRIEND_REQUEST: {
                    MMO.Receive_FriendRequest packet = _packet as MMO.Receive_FriendRequest;
                    if (packet != null) {
                        // A request reply is shown as a success with true.
                        if (SupportManager.instance != null)
                            SupportManager.instance.ApplySuccess(true);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_FRIEND_REQUEST_NOTIFY: {
                    MMO.Receive_FriendRequestNotify packet = _packet as MMO.Receive_FriendRequestNotify;
                    if (packet != null) {
                        if (SupportManager.instance != null) {
                            // A notify is turned into a one-item list holding the received friend
                            // request flag.
                            var list = new List<int>();
                            list.Add((int)FriendUnreadInfo.UNREAD_RECEIVED_FRIEND_REQ);
                            SupportManager.instance.AlarmDataStting(list);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_FRIEND_ACCEPT: {
                    MMO.Receive_FriendAccept packet = _packet as MMO.Receive_FriendAccept;
                    if (packet != null) {
                        if (SupportManager.instance != null) {
                            SupportManager.instance.MMOApproveSuccess();
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_FRIEND_ACCEPT_NOTIFY: {
                    MMO.Receive_FriendAcceptNotify packet = _packet as MMO.Receive_FriendAcceptNotify;
                    if (packet != null) {
                        if (SupportManager.instance != null) {
                            // An accept notify uses the approve flag instead.
                            List<int> list = new List<int>();
                            list.Add((int)FriendUnreadInfo.UNREAD_APPROVE_FRIEND_REQ);

                            SupportManager.instance.AlarmDataStting(list);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_FRIEND_REJECT: {
                    MMO.Receive_FriendReject packet = _packet as MMO.Receive_FriendReject;
                    if (packet != null) {
                        if (SupportManager.instance != null) {
                            // Rejects complete through RejectSuccess.
                            SupportManager.instance.RejectSuccess();
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_FRIEND_DELETE: {
                    MMO.Receive_FriendDelete packet = _packet as MMO.Receive_FriendDelete;
                    if (packet != null) {
                        if (SupportManager.instance != null) {
                            // Deletes complete through MMODeleteFriendSuccess.
                            SupportManager.instance.MMODeleteFriendSuccess();
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_FRIEND_DELETE_NOTIFY: {
                    MMO.Receive_FriendDeleteNotify packet = _packet as MMO.Receive_FriendDeleteNotify;
                    if (packet != null) {
                        // 서버에서 여기에 대응되는 typdef가 없음.
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_FRIEND_FIND: {
                    MMO.Receive_FriendFind packet = _packet as MMO.Receive_FriendFind;
                    if (packet != null) {
                        if (SupportManager.instance != null) {
                            // Only the first match is used. A count of 0 shows nothing.
                            if (packet.nCountFriends > 0) {
                                // The nickname, class and level of the first match are passed, and
                                // the last argument is 0.
                                SupportManager.instance.FriendFindSuccess(packet.m_list[0].nickName, (int)packet.m_list[0].nCharacter, (int)packet.m_list[0].nCharacterLevel, 0);
                            }
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_FRIEND_RECOMMEND_INFO: {
                    MMO.Receive_RecommendFriendInfo packet = _packet as MMO.Receive_RecommendFriendInfo;
                    if (packet != null) {
                        if (SupportManager.instance != null) {
                            // Recommendations are passed whole.
                            SupportManager.instance.RecommendFriendSuccess(packet);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_FRIEND_REQUEST_INFO: {
                    MMO.Receive_FriendRequestInfo packet = _packet as MMO.Receive_FriendRequestInfo;
                    if (packet != null) {
                        // The flag is stored first.
                        SupportManager.instance.SetFriendRequestsExistFromServer(packet.bExist);
                        // The FRIENDS notice is refreshed after the flag has been set.
                        NoticeManager.instance.RefreshNotice(NoticeType.FRIENDS, true, true);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_EQUIPITEM_SET_CHANGE: {
                    MMO.Receive_EquipItem_Set_Change packet = _packet as MMO.Receive_EquipItem_Set_Change;
                    if (packet != null) {
                        if (UI_CharManagement.instance != null) {
                            // Equip set changes go to the character screen.
                            UI_CharManagement.instance.Complete_EquipSet_Change_MMO(packet);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_INVEN_EQUIP_EQUIP: {
                    MMO.Receive_Equip_Equip packet = _packet as MMO.Receive_Equip_Equip;
                    if (packet != null) {
                        var localPC = instance.GetLocalPlayerController();
                        // The equip effect is turned off before the equip change is applied and
                        // turned back on after, so it plays on the new gear.
                        if (localPC != null)
                            localPC.Display_ChangeEquipFX(false);

                        // The equip result is applied between the two FX calls.
                        UI_CharManagement.instance.Complete_Equip(packet);
                        // A battle power update event follows each equip, and the unequip case
                        // does the same.
                        EventManager.instance.CreateEventRegister(EventManager.Event.InGame, (int)WorldinfoEventType.UPDATE_BATTLE_PORWER);

                        if (localPC != null)
                            localPC.Display_ChangeEquipFX(true);

                        // Equipping while the inventory is closed, as auto-equip does, gets a
                        // tooltip and a sound instead of the inventory refresh.
                        if (UI_CharManagement.instance.IsInventory == false) {
                            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_Msg_EquipItem"));
                            // The auto-equip sound plays with the tooltip.
                            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.IMPACT_EQUIP_AUTO));
                        }
                    }
                }
                break;

            // b"SM_INVEN_EQUIP_UNEQUIP"
            case MMO.WorldMap_SM_Protocol.SM_EQUIPITEM_UNEQUIP: {
                    MMO.Receive_EquipItem_UnEquip packet = _packet as MMO.Receive_EquipItem_UnEquip;
                    if (packet != null) {
                        // Unequip completes through the character screen.
                        UI_CharManagement.instance.Complete_UnEquip(packet);
                        EventManager.instance.CreateEventRegister(EventManager.Event.InGame, (int)WorldinfoEventType.UPDATE_BATTLE_PORWER);
                    }
                }
                break;

            // b"SM_INVEN_EQUIP_AUTOEQUIP"
            case MMO.WorldMap_SM_Protocol.SM_INVEN_EQUIP_AUTOEQUIP: {
                    MMO.Receive_Equip_AutoEquip packet = _packet as MMO.Receive_Equip_AutoEquip;
                    if (packet != null) {
                        // Auto-equip completes through the character screen.
                        UI_CharManagement.instance.Complete_AutoEquip_MMO(packet);
                    }
                }
                break;

            // b"SM_INVEN_COSTUME_SETTING_CHANGE"
            case MMO.WorldMap_SM_Protocol.SM_INVEN_COSTUME_SETTING_CHANGE: {
                    MMO.Receive_Inven_Costume_Setting_Change packet = _packet as MMO.Receive_Inven_Costume_Setting_Change;
                    if (packet != null) {
                        // The costume display setting completes through the character screen.
                        UI_CharManagement.instance.Complete_ShowCostume(packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_INVEN_EQUIP_ITEMLOCK: {
                    MMO.Receive_Inven_Equip_ItemLock packet = _packet as MMO.Receive_Inven_Equip_ItemLock;
                    if (packet != null) {
                        if (UI_CharManagement.instance != null) {
                            // The item lock state is refreshed when the screen exists.
                            UI_CharManagement.instance.RefreshLockState(packet);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_INVEN_EQUIP_DISASSEMBLE: {
                    MMO.Receive_Inven_Equip_Disassemble packet = _packet as MMO.Receive_Inven_Equip_Disassemble;
                    if (packet != null) {
                        // The disassemble list goes to SupportManager.
                        SupportManager.instance.OnDisassembleItemListPacketReceived(packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_INVEN_EQUIP_RESTOREBOX_LIST: {
                    MMO.Receive_Inven_Equip_RestoreBox_List packet = _packet as MMO.Receive_Inven_Equip_RestoreBox_List;
                    if (packet != null) {
                        // The restore box list goes to SupportManager.
                        SupportManager.instance.OnRestoreItemListPacketReceived(packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_INVEN_EQUIP_RESTORE: {
                    MMO.Receive_Inven_Equip_Restore packet = _packet as MMO.Receive_Inven_Equip_Restore;
                    if (packet != null) {
                        // The restore result goes to SupportManager.
                        SupportManager.instance.OnRestoreItemPacketReceived(packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_INVEN_EQUIP_INFO: {
                    MMO.Receive_Inven_Equip_Info packet = _packet as MMO.Receive_Inven_Equip_Info;
                    if (packet != null) {
                        // GameItem's equip list is set from m_list.
                        GameItem.instance.InitEquipItemList(packet.m_list);
                    }
                    break;
                }

            case MMO.WorldMap_SM_Protocol.SM_INVEN_EQUIP_SELLITEM: {
                    MMO.Receive_Inven_Equip_SellItem packet = _packet as MMO.Receive_Inven_Equip_SellItem;
                    if (packet != null) {
                        if (NetworkData.UserInfo.instance != null) {
                            // final_gold is the gold after the sale, and it is stored as the gold
                            // amount.
                            NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, packet.final_gold);
                        }

                        if (UI_CharManagement.instance != null) {
                            // The sale completes on the character screen.
                            UI_CharManagement.instance.Complete_SellItem_MMO(packet);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_INVEN_EQUIP_LEVELUP: {
                    MMO.Receive_Inven_Equip_LevelUp packet = _packet as MMO.Receive_Inven_Equip_LevelUp;
                    if (packet != null) {
                        // A level-up stores the final gold from packet.info before the UI
                        // completes.
                        if (NetworkData.UserInfo.instance != null)
                            NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, packet.info.final_gold);

                        if (UI_CharManagement.instance != null) {
                            UI_CharManagement.instance.Complete_ReinforceItem_MMO(packet);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_INVEN_EQUIP_UPGRADE: {
                    MMO.Receive_Inven_Equip_Upgrade packet = _packet as MMO.Receive_Inven_Equip_Upgrade;
                    if (packet != null) {
                        // An upgrade follows the same order as a level-up.
                        if (NetworkData.UserInfo.instance != null)
                            NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, packet.info.final_gold);

                        if (UI_CharManagement.instance != null) {
                            UI_CharManagement.instance.Complete_CombineEquipItem_MMO(packet);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_INVEN_EQUIP_JEWEL_MOUNT: {
                    MMO.Receive_Inven_Equip_Jewel_Mount packet = _packet as MMO.Receive_Inven_Equip_Jewel_Mount;
                    if (packet != null) {
                        if (UI_CharManagement.instance != null) {
                            // Gem mount completes on the character screen.
                            UI_CharManagement.instance.Complete_EquipGem_MMO(packet);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_INVEN_EQUIP_JEWEL_UNMOUNT: {
                    MMO.Receive_Inven_Equip_Jewel_UnMount packet = _packet as MMO.Receive_Inven_Equip_Jewel_UnMount;
                    if (packet != null) {
                        if (UI_CharManagement.instance != null) {
                            // Gem unmount completes on the character screen.
                            UI_CharManagement.instance.Complete_RemoveGem_MMO(packet);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_INVEN_EQUIP_OPTION_CHANGE: {
                    MMO.Receive_Inven_Equip_Option_Change packet = _packet as MMO.Receive_Inven_Equip_Option_Change;
                    if (packet != null) {
                        // An option change stores final_cash_green as Crystal.
                        if (NetworkData.UserInfo.instance != null)
                            NetworkData.UserInfo.instance.SetGoods(WealthType.Crystal, packet.info.final_cash_green);

                        if (UI_CharManagement.instance != null) {
                            UI_CharManagement.instance.Complete_ChangeRandomOption_MMO(packet);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_INVEN_EQUIP_BUYSLOT: {
                    MMO.Receive_Inven_Equip_BuySlot packet = _packet as MMO.Receive_Inven_Equip_BuySlot;
                    if (packet != null) {
                        // A slot purchase stores the crystal amount first.
                        if (NetworkData.UserInfo.instance != null)
                            NetworkData.UserInfo.instance.SetGoods(WealthType.Crystal, packet.info.final_cash_green);

                        // The new maximum inventory size is set before any screen refreshes.
                        GameItem.instance.SetMaxInvenSize(packet.info.final_invenSlot_qty);

                        // The inventory refresh happens only while the inventory is open.
                        if (UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory == true) {
                            UI_CharManagement.instance.Complete_ExpendInven();
                        }

                        // The storage refresh happens only while storage is open.
                        if (SupportManager.instance != null && SupportManager.instance.IsStorage == true) {
                            // The storage refresh event is raised with only an event type.
                            EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)SupportEventType.STORAGE_REFRESH_GET_INTEM_INFO);
                        }
                    }
                }
                break;

            // b"SM_INVEN_EQUIP_ENCHANT"
            case MMO.WorldMap_SM_Protocol.SM_INVEN_EQUIP_ENCHANT: {
                    MMO.Receive_Inven_Equip_Enchant packet = _packet as MMO.Receive_Inven_Equip_Enchant;
                    if (packet != null) {
                        if (UI_CharManagement.instance != null) {
                            // Enchant completes on the character screen.
                            UI_CharManagement.instance.Complete_EnchantItem_MMO(packet);
                        }
                    }
                }
                break;

            // b"SM_INVEN_ITEM_TRANSCEND"
            case MMO.WorldMap_SM_Protocol.SM_INVEN_ITEM_TRANSCEND: {
                    MMO.Receive_Inven_Item_Transcend packet = _packet as MMO.Receive_Inven_Item_Transcend;
                    if (packet != null) {
                        if (UI_CharManagement.instance != null) {
                            // Transcendence completes on the character screen.
                            UI_CharManagement.instance.Complete_TranscendenceItem_MMO(packet);
                        }
                    }
                }
                break;

            // b"SM_INVEN_ITEM_TRANSCEND_ENCHANT"
            case MMO.WorldMap_SM_Protocol.SM_INVEN_ITEM_TRANSCEND_ENCHANT: {
                    MMO.Receive_Inven_Item_Transcend_Enchant packet = _packet as MMO.Receive_Inven_Item_Transcend_Enchant;
                    if (packet != null) {
                        if (UI_CharManagement.instance != null) {
                            // Transcendence enchant completes on the character screen.
                            UI_CharManagement.instance.Complete_TranscendenceItem_Enchant_MMO(packet);
                        }
                    }
                }
                break;

            // b"SM_INVEN_COUNT_INFO"
            case MMO.WorldMap_SM_Protocol.SM_INVEN_COUNT_INFO: {
                    MMO.Receive_Inven_Count_Info packet = _packet as MMO.Receive_Inven_Count_Info;
                    if (packet != null) {
                        // The count item list is set from item_info.
                        GameItem.instance.InitCostItemList(packet.item_info);

                        // NORMALMAKE notices are refreshed after the count items are set.
                        NoticeManager.instance.RefreshNotice(NoticeType.NORMALMAKE, true, true);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_INVEN_COUNT_SELLITEM: {
                    MMO.Receive_Inven_Count_SellItem packet = _packet as MMO.Receive_Inven_Count_SellItem;
                    if (packet != null) {
                        // The sale's final gold is stored before the screen completes.
                        if (NetworkData.UserInfo.instance != null)
                            NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, packet.info.final_gold);
                        if (UI_CharManagement.instance != null) {
                            UI_CharManagement.instance.Complete_SellCostItem_MMO(packet);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_INVEN_COUNT_UPGRADEITEM_COMBINE: {
                    MMO.Receive_Inven_Count_UpgradeItem_Combine packet = _packet as MMO.Receive_Inven_Count_UpgradeItem_Combine;
                    if (packet != null) {
                        // The combine's final gold is stored before the screen completes.
                        if (NetworkData.UserInfo.instance != null)
                            NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, packet.info.final_gold);

                        if (UI_CharManagement.instance != null) {
                            UI_CharManagement.instance.Complete_UpgradeCostItem_MMO(packet);
                        }
                    }
                }
                break;

            // b"SM_INVEN_COUNT_USE"
            case MMO.WorldMap_SM_Protocol.SM_INVEN_COUNT_USE: {
                    MMO.Receive_Inven_Count_Use packet = _packet as MMO.Receive_Inven_Count_Use;
                    if (packet != null) {
                        // true marks an inventory use, as against false for FIELD_SM_ITEM_USE.
                        UI_CharManagement.instance.Complete_UseItem(packet, true);
                    }
                }
                break;

            // b"SM_INVEN_SKILLBOOK_INFO"
            case MMO.WorldMap_SM_Protocol.SM_INVEN_SKILLBOOK_INFO: {
                    MMO.Receive_Inven_SkillBook_Info packet = _packet as MMO.Receive_Inven_SkillBook_Info;
                    if (packet != null) {
                        // The skill book list is set from packet.list.
                        GameItem.instance.InitSkillBookList(packet.list);
                    }
                }
                break;

            // b"SM_INVEN_SKILLBOOK_SELLITEM"
            case MMO.WorldMap_SM_Protocol.SM_INVEN_SKILLBOOK_SELLITEM: {
                    MMO.Receive_Inven_SkillBook_SellItem packet = _packet as MMO.Receive_Inven_SkillBook_SellItem;
                    if (packet != null) {
                        // The gold after the sale is stored first.
                        if (NetworkData.UserInfo.instance != null)
                            NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, packet.final_gold);

                        // The inventory is updated only while it is open.
                        if (UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory == true) {
                            UI_CharManagement.instance.Complete_SellSkillSecretBook_MMO(packet);
                        }

                        // The skill screen is updated only while it is open, so both can update
                        // when both are open.
                        if (UI_SkillManagement.instance != null && UI_SkillManagement.instance.IsSkillManagement == true) {
                            UI_SkillManagement.instance.Complete_SellSkillSecretBook_MMO(packet);
                        }
                    }
                }
                break;

            // b"SM_INVEN_SKILLBOOK_EQUIPITEM"
            case MMO.WorldMap_SM_Protocol.SM_INVEN_SKILLBOOK_EQUIPITEM: {
                    MMO.Receive_Inven_SkillBook_EquipItem packet = _packet as MMO.Receive_Inven_SkillBook_EquipItem;
                    if (packet != null) {
                        if (UI_SkillManagement.instance != null) {
                            // Skill book equip completes on the skill screen.
                            UI_SkillManagement.instance.Complete_EquipSkillSecretBook_MMO(packet);
                        }
                    }
                }
                break;

            // b"SM_INVEN_SKILLBOOK_UNEQUIPITEM"
            case MMO.WorldMap_SM_Protocol.SM_INVEN_SKILLBOOK_UNEQUIPITEM: {
                    MMO.Receive_Inven_SkillBook_UnEquipItem packet = _packet as MMO.Receive_Inven_SkillBook_UnEquipItem;
                    if (packet != null) {
                        if (UI_SkillManagement.instance != null) {
                            // Skill book unequip completes on the skill screen.
                            UI_SkillManagement.instance.Complete_UnEquipSkillSecretBook_MMO(packet);
                        }
                    }
                }
                break;

            // b"SM_SKILL_INFO"
            case MMO.WorldMap_SM_Protocol.SM_SKILL_INFO: {
                    MMO.Receive_Skill_Info packet = _packet as MMO.Receive_Skill_Info;
                    if (packet != null && NetworkData.UserInfo.instance != null) {
                        // Skills and selected skills are set first, then the bought, current and
                        // max points.
                        NetworkData.UserInfo.instance.InitCharacter_Skill(packet.listSkill);
                        NetworkData.UserInfo.instance.InitCharacter_SelectSkill(packet.select_skill);

                        // Each point value is cast to int.
                        NetworkData.UserInfo.instance.UpdateUnitData_BuySkillPoint((int)packet.buy_skill_point);
                        NetworkData.UserInfo.instance.UpdateUnitData_CurrentSkillPoint((int)packet.cur_skill_point);
                        NetworkData.UserInfo.instance.UpdateUnitData_MaxSkillPoint((int)packet.max_skill_point);
                    }
                }
                break;

            // b"SM_SKILL_LEVELUP"
            case MMO.WorldMap_SM_Protocol.SM_SKILL_LEVELUP: {
                    MMO.Receive_Skill_LevelUp packet = _packet as MMO.Receive_Skill_LevelUp;
                    if (packet != null) {
                        if (NetworkData.UserInfo.instance != null) {
                            NetworkData.UserInfo.instance.UpdateCharacter_Skill(packet.skill_info);
                            // The remaining point count is stored after the skill update.
                            NetworkData.UserInfo.instance.UpdateUnitData_CurrentSkillPoint((int)packet.skill_point);
                        }

                        if (UI_SkillManagement.instance != null) {
                            // type 0 refreshes the skill view and type 1 the rune view. Other
                            // types update only the data.
                            if (packet.type == 0) {
                                UI_SkillManagement.instance.Complete_ImproveSkill();
                            }

                            else if (packet.type == 1) {
                                UI_SkillManagement.instance.Complete_ImproveRune();
                            }
                        }
                    }
                }
                break;

            // b"SM_SKILL_POINT_INIT"
            case MMO.WorldMap_SM_Protocol.SM_SKILL_POINT_INIT: {
                    MMO.Receive_Skill_Point_Init packet = _packet as MMO.Receive_Skill_Point_Init;
                    if (packet != null) {
                        if (NetworkData.UserInfo.instance != null) {
                            // Gold, crystal and cash totals are stored before the points.
                            NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, packet.gold);
                            NetworkData.UserInfo.instance.SetGoods(WealthType.Crystal, packet.cash_green);
                            NetworkData.UserInfo.instance.SetGoods(WealthType.Cash, packet.cash_red);
                        }

                        if (NetworkData.UserInfo.instance != null) {
                            // Current and max points are updated for both reset types.
                            NetworkData.UserInfo.instance.UpdateUnitData_CurrentSkillPoint((int)packet.cur_skill_point);
                            NetworkData.UserInfo.instance.UpdateUnitData_MaxSkillPoint((int)packet.max_skill_point);
                        }

                        // type 0 resets one skill and applies only listSkill[0]. type 1 resets all
                        // skills and reinitialises the whole list.
                        if (packet.type == 0) {
                            if (NetworkData.UserInfo.instance != null) {
                                NetworkData.UserInfo.instance.UpdateCharacter_Skill(packet.listSkill[0]);
                            }
                            if (UI_SkillManagement.instance != null) {
                                UI_SkillManagement.instance.Complete_ResetPartSkill();
                            }
                        }

                        else if (packet.type == 1) {
                            if (NetworkData.UserInfo.instance != null) {
                                // A full reset replaces the whole skill list.
                                NetworkData.UserInfo.instance.InitCharacter_Skill(packet.listSkill);
                            }
                            if (UI_SkillManagement.instance != null) {
                                UI_SkillManagement.instance.Complete_ResetAllSkill();
                            }
                        }

                    }
                }
                break;

            // b"SM_SKILL_POINT_BUY"
            case MMO.WorldMap_SM_Protocol.SM_SKILL_POINT_BUY: {
                    MMO.Receive_Skill_Point_Buy packet = _packet as MMO.Receive_Skill_Point_Buy;
                    if (packet != null) {
                        if (NetworkData.UserInfo.instance != null) {
                            NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, packet.gold);
                            NetworkData.UserInfo.instance.SetGoods(WealthType.Crystal, packet.cash_green);
                            NetworkData.UserInfo.instance.SetGoods(WealthType.Cash, packet.cash_red);
                        }

                        // Bought, current and max points follow the goods.
                        NetworkData.UserInfo.instance.UpdateUnitData_BuySkillPoint((int)packet.buy_skill_point);
                        NetworkData.UserInfo.instance.UpdateUnitData_CurrentSkillPoint((int)packet.cur_skill_point);
                        NetworkData.UserInfo.instance.UpdateUnitData_MaxSkillPoint((int)packet.max_skill_point);
                        if (UI_SkillManagement.instance != null) {
                            UI_SkillManagement.instance.Complete_BuyPoint();
                        }
                    }
                }
                break;

            // b"SM_SKILL_CHANGE"
            case MMO.WorldMap_SM_Protocol.SM_SKILL_CHANGE: {
                    MMO.Receive_Skill_Change packet = _packet as MMO.Receive_Skill_Change;
                    if (packet != null && null != instance && null != instance.playerMgr) {
                        // The stored record and the live player both get the new selected skills.
                        instance.playerMgr.UpdateUserData_Skill(packet.nObjectId, packet.m_nSelectSkill);
                        // ChangePlayerSkill updates the live player after the record.
                        instance.playerMgr.ChangePlayerSkill(packet.nObjectId, packet.m_nSelectSkill);

                        WorldMap_PC_Controller player = instance.GetLocalPlayerController();
                        if (null != player) {
                            // Only the local player updates account data and the skill screen.
                            if (player.objectID.Equals(packet.nObjectId)) {
                                if (NetworkData.UserInfo.instance != null) {
                                    NetworkData.UserInfo.instance.InitCharacter_SelectSkill(packet.m_nSelectSkill);
                                }
                                if (UI_SkillManagement.instance != null) {
                                    UI_SkillManagement.instance.Complete_EquipSkills();
                                }
                            }
                        }
                    }
                }
                break;

            // b"SM_HERO_WEALTH_INFO"
            case MMO.WorldMap_SM_Protocol.SM_HERO_WEALTH_INFO: {
                    MMO.Receive_Hero_Wealth_Info packet = _packet as MMO.Receive_Hero_Wealth_Info;
                    if (packet != null) {
                        // wealth_id is cast straight to WealthType, so server ids must match the
                        // enum's values.
                        WealthType wealthType = (WealthType)packet.wealth_id;
                        // The old value is read before it is overwritten so the gain can be worked
                        // out. Example: mine points going from 120 to 150 report +30. The max-size
                        // message appears only when the value actually changed.
                        long recivedFinalValue = (long)packet.final_value;
                        long oldValue = NetworkData.UserInfo.instance.GetGoods(wealthType);
                        if (NetworkData.UserInfo.instance != null) {
                            // The new value replaces the stored one.
                            NetworkData.UserInfo.instance.SetGoods(wealthType, recivedFinalValue);
                            if (recivedFinalValue != oldValue) {
                                // The message appears only when the value moved.
                                NetworkData.UserInfo.instance.ShowWealthMaxSizeMessage(wealthType);
                            }
                        }

                        // Mine Exp 정보를 보낸 경우.
                        if (wealthType == WealthType.MinePoint) {
                            if (UI_CharManagement.instance != null) {
                                // The mine exp view is refreshed before the notice.
                                UI_CharManagement.instance.UpdateMineExp();
                            }

                            // 증가량.
                            long increaseValue = recivedFinalValue - oldValue;
                            // The notice shows the gain as text.
                            CommonMethod.CreateEventOpenSystemNotice(CommonMethod.GetLocalText("IDS_System_MineSkillUp", increaseValue.ToString()));
                            // The essence sound plays with every mine point update.
                            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.IMPACT_ESSENCE_USE));
                        }
                        else if (wealthType == WealthType.PKGold) {
                            long addPkGold = recivedFinalValue - oldValue;
                            // PK gold gains are shown as a field drop of the difference, which can
                            // be negative.
                            UI_WorldMap_FieldDrop.instance.DropWealth(WealthType.PKGold, addPkGold);
                        }
                    }
                }
                break;

            // b"Received SM_HERO_WEALTH_POINT_INFO"
            case MMO.WorldMap_SM_Protocol.SM_HERO_WEALTH_POINT_INFO: {
                    MMO.Receive_Hero_Wealth_Point_Info packet = _packet as MMO.Receive_Hero_Wealth_Point_Info;
                    // cur_value and final_value are both cast to int for point-type wealth.
                    if (packet != null && NetworkData.UserInfo.instance != null)
                        NetworkData.UserInfo.instance.SetGoodsPoint((WealthType)packet.wealth_id, (int)packet.cur_value, (int)packet.final_value);
                }
                break;

            // b"SM_INVEN_GACHA_BOX_OPEN"
            case MMO.WorldMap_SM_Protocol.SM_INVEN_GACHA_BOX_OPEN: {
                    MMO.Receive_OpenGacha packet = _packet as MMO.Receive_OpenGacha;
                    if (packet != null) {
                        // Gacha opening goes to GameItem.
                        GameItem.instance.OpenGacha(packet);
                    }
                }
                break;

            // b"SM_INVEN_MMO_BUYSLOT"
            case MMO.WorldMap_SM_Protocol.SM_INVEN_MMO_BUYSLOT: {
                    MMO.Receive_GachaInventorySlot_Open packet = _packet as MMO.Receive_GachaInventorySlot_Open;
                    if (packet != null) {
                        // Slot opening goes to GameItem.
                        GameItem.instance.OpenSlot(packet);
                    }
                }
                break;

            // b"buff info"
            case MMO.WorldMap_SM_Protocol.SM_HERO_BUFF_INFO: {
                    MMO.Receive_Hero_Buff_Info packet = _packet as MMO.Receive_Hero_Buff_Info;
                    if (packet != null) {
                        // The local player's buffs are applied from the packet's list.
                        instance.playerMgr.ApplyLocalPlayerBuffList(packet.lst_buffInfo);
                    }
                }
                break;

            // b"SM_HERO_SPECIALBUFF_INFOS"
            case MMO.WorldMap_SM_Protocol.SM_HERO_SPECIALBUFF_INFOS: {
                    MMO.Receive_Hero_SpecialBuff_Infos packet = _packet as MMO.Receive_Hero_SpecialBuff_Infos;
                    if (packet != null) {
                        // count bounds the loop, and each buff is added through SupportManager.
                        for (int loop = 0; loop < packet.count; loop++) {
                            if (SupportManager.instance != null) {
                                SupportManager.instance.AddSpecialEventBuff(packet.listBuffs[loop]);
                            }
                        }
                    }
                }
                break;

            // b"SM_HERO_SPECIALBUFF_ADD"
            case MMO.WorldMap_SM_Protocol.SM_HERO_SPECIALBUFF_ADD: {
                    MMO.Receive_Hero_SpecialBuff_Add packet = _packet as MMO.Receive_Hero_SpecialBuff_Add;
                    if (packet != null) {
                        if (SupportManager.instance != null) {
                            // One special buff is added.
                            SupportManager.instance.AddSpecialEventBuff(packet.info);
                        }
                    }

                }
                break;

            // b"SM_HERO_SPECIALBUFF_DEL"
            case MMO.WorldMap_SM_Protocol.SM_HERO_SPECIALBUFF_DEL: {
                    MMO.Receive_Hero_SpecialBuff_Delete packet = _packet as MMO.Receive_Hero_SpecialBuff_Delete;
                    if (packet != null) {
                        if (SupportManager.instance != null) {
                            // The buff id is cast to int for removal.
                            SupportManager.instance.EndSpecialEventBuff((int)packet.buffId);
                        }
                    }
                }
                break;

            // b"SM_AUCTION_REGISTER"
            case MMO.WorldMap_SM_Protocol.SM_AUCTION_REGISTER: {
                    MMO.Receive_AuctionRegister packet = _packet as MMO.Receive_AuctionRegister;
                    if (packet != null) {
                        // Each auction reply becomes a TradeAuction event carrying the packet. The
                        // cases differ only in event type.
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)FSMState.TradeAuction, (int)TradeAuctionEvent.PACKET_REG);
                        eventParam.event_param.param = packet;
                    }
                }
                break;

            // b"SM_AUCTION_REREGISTER"
            case MMO.WorldMap_SM_Protocol.SM_AUCTION_REREGISTER: {
                    MMO.Receive_AuctionReRegister packet = _packet as MMO.Receive_AuctionReRegister;
                    if (packet != null) {
                        // A re-register uses PACKET_REG_RE.
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)FSMState.TradeAuction, (int)TradeAuctionEvent.PACKET_REG_RE);
                        eventParam.event_param.param = packet;
                    }
                }
                break;

            // b"SM_AUCTION_UNREGISTER"
            case MMO.WorldMap_SM_Protocol.SM_AUCTION_UNREGISTER: {
                    MMO.Receive_AuctionUnRegister packet = _packet as MMO.Receive_AuctionUnRegister;
                    if (packet != null) {
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)FSMState.TradeAuction, (int)TradeAuctionEvent.PACKET_REG_UN);
                        eventParam.event_param.param = packet;
                    }
                }
                break;

            // b"SM_AUCTION_SEARCH"
            case MMO.WorldMap_SM_Protocol.SM_AUCTION_SEARCH: {
                    MMO.Receive_AuctionSearch packet = _packet as MMO.Receive_AuctionSearch;
                    if (packet != null) {
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)FSMState.TradeAuction, (int)TradeAuctionEvent.PACKET_SEARCH);
                        eventParam.event_param.param = packet;
                    }
                }
                break;

            // b"SM_AUCTION_SEARCH_BYNICK"
            case MMO.WorldMap_SM_Protocol.SM_AUCTION_SEARCH_BYNICK: {
                    MMO.Receive_AuctionSearchByNick packet = _packet as MMO.Receive_AuctionSearchByNick;
                    if (packet != null) {
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)FSMState.TradeAuction, (int)TradeAuctionEvent.PACKET_SEARCH_BYNICK);
                        eventParam.event_param.param = packet;
                    }
                }
                break;

            // b"SM_AUCTION_SEARCH_MINE_SELL"
            case MMO.WorldMap_SM_Protocol.SM_AUCTION_SEARCH_MINE_SELL: {
                    MMO.Receive_AuctionSearchMineSell packet = _packet as MMO.Receive_AuctionSearchMineSell;
                    if (packet != null) {
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)FSMState.TradeAuction, (int)TradeAuctionEvent.PACKET_SEARCH_MINE_SELL);
                        eventParam.event_param.param = packet;
                    }
                }
                break;

            // b"SM_AUCTION_SEARCH_MINE_SOLD"
            case MMO.WorldMap_SM_Protocol.SM_AUCTION_SEARCH_MINE_SOLD: {
                    MMO.Receive_AuctionSearchMineSold packet = _packet as MMO.Receive_AuctionSearchMineSold;
                    if (packet != null) {
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)FSMState.TradeAuction, (int)TradeAuctionEvent.PACKET_SEARCH_MINE_SOLD);
                        eventParam.event_param.param = packet;
                    }
                }
                break;

            // b"SM_AUCTION_BUY"
            case MMO.WorldMap_SM_Protocol.SM_AUCTION_BUY: {
                    MMO.Receive_AuctionBuy packet = _packet as MMO.Receive_AuctionBuy;
                    if (packet != null) {
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)FSMState.TradeAuction, (int)TradeAuctionEvent.PACKET_BUY);
                        eventParam.event_param.param = packet;
                    }
                }
                break;

            // b"SM_AUCTION_SETTLEUP"
            case MMO.WorldMap_SM_Protocol.SM_AUCTION_SETTLEUP: {
                    MMO.Receive_AuctionSettleup packet = _packet as MMO.Receive_AuctionSettleup;
                    if (packet != null) {
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)FSMState.TradeAuction, (int)TradeAuctionEvent.PACKET_SETTLEUP);
                        eventParam.event_param.param = packet;
                    }
                }
                break;

            // b"SM_MAKE_ITEM_LIMIT_INFO"
            case MMO.WorldMap_SM_Protocol.SM_MAKE_ITEM_LIMIT_INFO: {
                    MMO.Receive_MakeItemLimitInfo packet = _packet as MMO.Receive_MakeItemLimitInfo;
                    if (packet != null) {
                        // The make limit info becomes a Make event.
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)FSMState.Make, (int)MakeSupportEventType.PACKET_LIMIT_INFO);
                        eventParam.event_param.param = packet;
                    }
                }
                break;

            // b"SM_MAKE_ITEM"
            case MMO.WorldMap_SM_Protocol.SM_MAKE_ITEM: {
                    MMO.Receive_MakeItem packet = _packet as MMO.Receive_MakeItem;
                    if (packet != null) {
                        // The make result becomes a Make event.
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)FSMState.Make, (int)MakeSupportEventType.PACKET_MAKE_ITEM);
                        eventParam.event_param.param = packet;
                    }
                }
                break;

            // b"SM_FREEBATTLE_INFO"
            case MMO.WorldMap_SM_Protocol.SM_FREEBATTLE_INFO: {
                    MMO.Receive_FreeBattle_Info packet = _packet as MMO.Receive_FreeBattle_Info;
                    if (packet != null) {
                        if (SupportManager.instance != null) {
                            // PVP info opens through SupportManager.
                            SupportManager.instance.PvpOpenSuccess(packet);
                        }
                    }
                }
                break;

            // b"SM_FREEBATTLE_REWARD"
            case MMO.WorldMap_SM_Protocol.SM_FREEBATTLE_REWARD: {
                    MMO.Receive_FreeBattle_Reward packet = _packet as MMO.Receive_FreeBattle_Reward;
                    if (packet != null) {
                        // The PVP reward becomes a PVP event.
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)FSMState.PVP, (int)PVPEvent.PACKET_REWARD);
                        eventParam.event_param.param = packet;
                    }
                }
                break;

            // b"SM_FREEBATTLE_ALL_USERINFO"
            case MMO.WorldMap_SM_Protocol.SM_FREEBATTLE_ALL_USERINFO: {
                    MMO.Receive_FreeBattle_AllUserInfo packet = _packet as MMO.Receive_FreeBattle_AllUserInfo;
                    if (packet != null) {
                        if (UI_WorldMap.instance != null) {
                            // All user info goes to the PVP UI.
                            UI_WorldMap.instance.PvpUI().AllUserinfo(packet);
                        }
                    }
                }
                break;

            // b"SM_FREEBATTLE_KILLCOUNT_CHANGED"
            case MMO.WorldMap_SM_Protocol.SM_FREEBATTLE_KILLCOUNT_CHANGED: {
                    MMO.Receive_FreeBattle_KillCount_Changed packet = _packet as MMO.Receive_FreeBattle_KillCount_Changed;
                    if (packet != null) {
                        if (UI_WorldMap.instance != null) {
                            // Kill counts go to the PVP UI.
                            UI_WorldMap.instance.PvpUI().KillCountChanged(packet);
                        }
                    }
                }
                break;

            // b"SM_FREEBATTLE_SCORE_CHANGED"
            case MMO.WorldMap_SM_Protocol.SM_FREEBATTLE_SCORE_CHANGED: {
                    MMO.Receive_FreeBattle_Score_Changed packet = _packet as MMO.Receive_FreeBattle_Score_Changed;
                    if (packet != null) {
                        if (UI_WorldMap.instance != null) {
                            // Scores go to the PVP UI.
                            UI_WorldMap.instance.PvpUI().ScoreChanged(packet);
                        }
                    }
                }
                break;

            // b"SM_FREEBATTLE_ENTER_PVPZONE"
            case MMO.WorldMap_SM_Protocol.SM_FREEBATTLE_ENTER_PVPZONE: {
                    MMO.Receive_FreeBattle_Enter_PvpZone packet = _packet as MMO.Receive_FreeBattle_Enter_PvpZone;
                    if (packet != null) {
                        // Entering the PVP zone is only logged.
                        LogMgr.Log(LogEnum.Default, "Success");
                    }
                }
                break;

            // b"SM_FREEBATTLE_USER_INFO_LIST"
            case MMO.WorldMap_SM_Protocol.SM_FREEBATTLE_USER_INFO_LIST: {
                    MMO.Receive_FreeBattle_User_Info_List packet = _packet as MMO.Receive_FreeBattle_User_Info_List;
                    if (packet != null) {
                        if (UI_WorldMap.instance != null) {
                            // The user info list goes to the PVP UI.
                            UI_WorldMap.instance.PvpUI().AllUserInfoSuccess(packet);
                        }
                    }
                }
                break;

            // b"SM_FREEBATTLE_ROOM_USER_COUNT"
            case MMO.WorldMap_SM_Protocol.SM_FREEBATTLE_ROOM_USER_COUNT: {
                    MMO.Receive_FreeBattle_Room_User_Count packet = _packet as MMO.Receive_FreeBattle_Room_User_Count;
                    if (packet != null) {
                        if (UI_WorldMap.instance != null) {
                            // Only the current count is passed on.
                            UI_WorldMap.instance.PvpUI().CurUserCountSetting(packet.m_nCurCount);
                        }
                    }
                }
                break;

            // b"SM_FREEBATTLE_EVENTTIME"
            case MMO.WorldMap_SM_Protocol.SM_FREEBATTLE_EVENTTIME: {
                    MMO.Receive_FreeBattle_EventTime packet = _packet as MMO.Receive_FreeBattle_EventTime;
                    if (packet != null) {
                        if (SupportManager.instance != null) {
                            // The event time flag goes to SupportManager.
                            SupportManager.instance.OnPvpEventTimeNotice(packet.isEventTime);
                        }
                    }
                }
                break;

            // b"SM_AWAREHOUSE_COUNTITEM_QTY_CHANGED"
            case MMO.WorldMap_SM_Protocol.SM_AWAREHOUSE_COUNTITEM_QTY_CHANGED: {
                    MMO.Receive_Awarehouse_CountItem_Qty_Changed packet = _packet as MMO.Receive_Awarehouse_CountItem_Qty_Changed;
                    if (packet != null) {
                        // Storage events are created with only an event type, and the packet is
                        // their parameter.
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)StorageEvent.PACKT_COUNTITEM_QTY_CHANGED);
                        eventParam.event_param.param = packet;
                    }
                }
                break;

            // b"SM_AWAREHOUSE_ITEM_INFO"
            case MMO.WorldMap_SM_Protocol.SM_AWAREHOUSE_ITEM_INFO: {
                    MMO.Receive_Awarehouse_Item_Info packet = _packet as MMO.Receive_Awarehouse_Item_Info;
                    if (packet != null) {
                        if (SupportManager.instance != null) {
                            // Storage opening goes to SupportManager.
                            SupportManager.instance.StorageOpenSuccess(packet);
                        }
                    }
                }
                break;

            // b"SM_AWAREHOUSE_SLOT_BUY"
            case MMO.WorldMap_SM_Protocol.SM_AWAREHOUSE_SLOT_BUY: {
                    MMO.Receive_Awarehouse_Slot_Buy packet = _packet as MMO.Receive_Awarehouse_Slot_Buy;
                    if (packet != null) {
                        // A slot purchase becomes a storage event.
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)StorageEvent.PACKT_SLOT_BUY);
                        eventParam.event_param.param = packet;
                    }
                }
                break;

            // b"SM_AWAREHOUSE_GOLD_KEEP"
            case MMO.WorldMap_SM_Protocol.SM_AWAREHOUSE_GOLD_KEEP: {
                    MMO.Receive_Awarehouse_Gold_Keep packet = _packet as MMO.Receive_Awarehouse_Gold_Keep;
                    if (packet != null) {
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)StorageEvent.PACKT_GOLD_KEEP);
                        eventParam.event_param.param = packet;
                    }
                }
                break;

            // b"SM_AWAREHOUSE_GOLD_TAKE"
            case MMO.WorldMap_SM_Protocol.SM_AWAREHOUSE_GOLD_TAKE: {
                    MMO.Receive_Awarehouse_Gold_Take packet = _packet as MMO.Receive_Awarehouse_Gold_Take;
                    if (packet != null) {
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)StorageEvent.PACKT_GOLD_TAKE);
                        eventParam.event_param.param = packet;
                    }
                }
                break;

            // b"SM_AWAREHOUSE_EQUIP_KEEP"
            case MMO.WorldMap_SM_Protocol.SM_AWAREHOUSE_EQUIP_KEEP: {
                    MMO.Receive_Awarehouse_Equip_Keep packet = _packet as MMO.Receive_Awarehouse_Equip_Keep;
                    if (packet != null) {
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)StorageEvent.PACKT_EQUIP_KEEP);
                        eventParam.event_param.param = packet;
                    }
                }
                break;

            // b"SM_AWAREHOUSE_EQUIP_TAKE"
            case MMO.WorldMap_SM_Protocol.SM_AWAREHOUSE_EQUIP_TAKE: {
                    MMO.Receive_Awarehouse_Equip_Take packet = _packet as MMO.Receive_Awarehouse_Equip_Take;
                    if (packet != null) {
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)StorageEvent.PACKT_EQUIP_TAKE);
                        eventParam.event_param.param = packet;
                    }
                }
                break;

            // b"SM_AWAREHOUSE_COUNT_KEEP"
            case MMO.WorldMap_SM_Protocol.SM_AWAREHOUSE_COUNT_KEEP: {
                    MMO.Receive_Awarehouse_Count_Keep packet = _packet as MMO.Receive_Awarehouse_Count_Keep;
                    if (packet != null) {
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)StorageEvent.PACKT_COUNT_KEEP);
                        eventParam.event_param.param = packet;
                    }
                }
                break;

            // b"SM_AWAREHOUSE_COUNT_TAKE"
            case MMO.WorldMap_SM_Protocol.SM_AWAREHOUSE_COUNT_TAKE: {
                    MMO.Receive_Awarehouse_Count_Take packet = _packet as MMO.Receive_Awarehouse_Count_Take;
                    if (packet != null) {
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)StorageEvent.PACKT_COUNT_TAKE);
                        eventParam.event_param.param = packet;
                    }
                }
                break;

            // b"SM_AWAREHOUSE_SKILLBOOK_KEEP"
            case MMO.WorldMap_SM_Protocol.SM_AWAREHOUSE_SKILLBOOK_KEEP: {
                    MMO.Receive_Awarehouse_SkillBook_Keep packet = _packet as MMO.Receive_Awarehouse_SkillBook_Keep;
                    if (packet != null) {
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)StorageEvent.PACKT_SKILLBOOK_KEEP);
                        eventParam.event_param.param = packet;
                    }
                }
                break;

            // b"SM_AWAREHOUSE_SKILLBOOK_TAKE"
            case MMO.WorldMap_SM_Protocol.SM_AWAREHOUSE_SKILLBOOK_TAKE: {
                    MMO.Receive_Awarehouse_SkillBook_Take packet = _packet as MMO.Receive_Awarehouse_SkillBook_Take;
                    if (packet != null) {
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)StorageEvent.PACKT_SKILLBOOK_TAKE);
                        eventParam.event_param.param = packet;
                    }
                }
                break;

            // b"SM_SHOP_BUY"
            case MMO.WorldMap_SM_Protocol.SM_SHOP_BUY: {
                    // One protocol serves both shops. The open costume shop decides which handler
                    // receives the purchase.
                    if (SupportManager.instance.ISCostumeShop) {
                        // The costume shop branch casts the packet. The plain shop branch passes
                        // it uncast.
                        MMO.Receive_Shop_Buy packet = _packet as MMO.Receive_Shop_Buy;
                        if (packet != null) {
                            // A costume purchase is raised on the CostumeShop state.
                            EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)FSMState.CostumeShop, (int)CostumShopEvent.PACKET_BUY);
                            eventParam.event_param.param = packet;
                        }
                    }
                    else
                        EventManager.instance.CreateEventRegister((int)FSMState.Shop, (int)ShopEvent.PACKET_BUY).event_param.param = _packet;
                }
                break;

            // b"SM_SHOP_BUY_PRE_CHECK"
            case MMO.WorldMap_SM_Protocol.SM_SHOP_BUY_PRE_CHECK: {
                    // The pre-check reply goes uncast to the Shop state.
                    EventManager.instance.CreateEventRegister((int)FSMState.Shop, (int)ShopEvent.PACKET_BUY_PRE).event_param.param = _packet;
                }
                break;

            // b"SM_SHOP_MISSION_COMPLETE"
            case MMO.WorldMap_SM_Protocol.SM_SHOP_MISSION_COMPLETE: {
                    // Mission completion goes uncast to the Shop state.
                    EventManager.instance.CreateEventRegister((int)FSMState.Shop, (int)ShopEvent.PACKET_COMPLETE).event_param.param = _packet;
                }
                break;

            // b"SM_SHOP_ALLINFOS"
            case MMO.WorldMap_SM_Protocol.SM_SHOP_ALLINFOS: {
                    // Shop info is stored in PacketProcessResult under its protocol name.
                    PacketProcessResult.RecvResult(MMO.WorldMap_SM_Protocol.SM_SHOP_ALLINFOS.ToString(), _packet);
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_SHOP_REFILLTICKET_CANUSE: {
                    if (UI_Shortcut_MMO.instance != null) {
                        // The store shortcut is marked dirty.
                        UI_Shortcut_MMO.instance.SetDirty_Store(true);
                    }
                }
                break;

            // b"SM_SHOP_COSTUME_INFOS"
            case MMO.WorldMap_SM_Protocol.SM_SHOP_COSTUME_INFOS: {
                    MMO.Receive_Shop_Costume_Infos packet = _packet as MMO.Receive_Shop_Costume_Infos;
                    if (packet != null && null != SupportManager.instance) {
                        // Costume shop info opens through SupportManager.
                        SupportManager.instance.CostumeShopOpenSuccess(packet);
                    }
                }
                break;

            // b"SM_SHOP_MISSIONPACKAGE_INFO_CHANGE"
            case MMO.WorldMap_SM_Protocol.SM_SHOP_MISSIONPACKAGE_INFO_CHANGE: {
                    MMO.Receive_Shop_MissionPackage_Info_Change packet = _packet as MMO.Receive_Shop_MissionPackage_Info_Change;
                    if (packet != null && null != SupportManager.instance) {
                        // Mission package info goes to SupportManager.
                        SupportManager.instance.MissionPackageInfoSetting(packet);
                    }
                }
                break;

            // b"SM_SHOP_INAPP_RESERVE"
            case MMO.WorldMap_SM_Protocol.SM_SHOP_INAPP_RESERVE: {
                    // The in-app reserve result is stored by protocol name.
                    PacketProcessResult.RecvResult(MMO.WorldMap_SM_Protocol.SM_SHOP_INAPP_RESERVE.ToString(), _packet);
                }
                break;

            // b"SM_SHOP_INAPP_COMPLETE"
            case MMO.WorldMap_SM_Protocol.SM_SHOP_INAPP_COMPLETE: {
                    PacketProcessResult.RecvResult(MMO.WorldMap_SM_Protocol.SM_SHOP_INAPP_COMPLETE.ToString(), _packet);
                }
                break;

            // b"SM_SHOP_PPURCHASELIMIT_INIT"
            case MMO.WorldMap_SM_Protocol.SM_SHOP_PPURCHASELIMIT_INIT: {
                    MMO.Receive_Shop_PPurchaseLimit_Init packet = _packet as MMO.Receive_Shop_PPurchaseLimit_Init;
                    if (packet != null) {
                        // The purchase limit reset becomes a Shop event.
                        EventManager.instance.CreateEventRegister((int)FSMState.Shop, (int)ShopEvent.PACKET_PURCHASELIMIT).event_param.param = packet;
                    }
                }
                break;

            // b"SM_EVENT_TABLE_INFO"
            case MMO.WorldMap_SM_Protocol.SM_EVENT_TABLE_INFO: {
                    MMO.Receive_Event_TableInfo packet = _packet as MMO.Receive_Event_TableInfo;
                    if (packet != null) {
                        // The event table builds the event board.
                        CommonMethod.CreateTableEventBoard(packet);
                    }
                }
                break;

            // b"SM_EVENT_INFO"
            case MMO.WorldMap_SM_Protocol.SM_EVENT_INFO: {
                    MMO.Receive_Event_Info packet = _packet as MMO.Receive_Event_Info;
                    if (packet != null) {
                        // The event info updates the board.
                        CommonMethod.CreateEventBoard_UpdateInfo(packet);

                        // 이벤트 정보 받는다면 처음 정보를 받는것에 대해 사용해줌.
                        CommonMethod.CreateEventCloseFirstUpdate();
                    }
                }
                break;

            // b"SM_EVENT_MISSION_CHANGE_INFO"
            case MMO.WorldMap_SM_Protocol.SM_EVENT_MISSION_CHANGE_INFO: {
                    MMO.Receive_Event_ChangeInfo packet = _packet as MMO.Receive_Event_ChangeInfo;
                    if (packet != null) {
                        // Mission changes update the board.
                        CommonMethod.CreateEventBoard_ChangeInfo(packet);
                    }
                }
                break;

            // b"SM_EVENT_COMPLETE"
            case MMO.WorldMap_SM_Protocol.SM_EVENT_COMPLETE: {
                    MMO.Receive_Event_Complete packet = _packet as MMO.Receive_Event_Complete;
                    if (packet != null) {
                        CommonMethod.CreateEventBoard_CompleteInfo(packet);
                    }
                }
                break;

            // b"Received SM_EVENT_SERVERKILL_INFO"
            case MMO.WorldMap_SM_Protocol.SM_EVENT_SERVERKILL_INFO: {
                    MMO.Receive_Event_Serverkill_Info packet = _packet as MMO.Receive_Event_Serverkill_Info;
                    if (packet != null) {
                        CommonMethod.CreateEventBoard_ServerKill_Info(packet);
                    }
                }
                break;

            // b"SM_EVENT_ROULETTE_PLAY"
            case MMO.WorldMap_SM_Protocol.SM_EVENT_ROULETTE_PLAY: {
                    MMO.Receive_Event_Roulette_Play packet = _packet as MMO.Receive_Event_Roulette_Play;
                    if (packet != null) {
                        // Roulette play becomes an EventBoard event.
                        EventManager.instance.CreateEventRegister((int)FSMState.EventBoard, (int)EventBoardTypeEvent.PACKET_SM_EVENT_BOARD_ROULETTE_PLAY).event_param.param = packet;
                    }
                }
                break;

            // b"SM_EVENT_ROULETTE_POINT_BUYITEM"
            case MMO.WorldMap_SM_Protocol.SM_EVENT_ROULETTE_POINT_BUYITEM: {
                    MMO.Receive_Event_Roulette_Point_BuyItem packet = _packet as MMO.Receive_Event_Roulette_Point_BuyItem;
                    if (packet != null) {
                        EventManager.instance.CreateEventRegister((int)FSMState.EventBoard, (int)EventBoardTypeEvent.PACKET_SM_EVENT_BOARD_ROULETTE_POINT_BUYITEM).event_param.param = packet;
                    }
                }
                break;

            // b"SM_HERO_NEW_DATA_EXISTS"
            case MMO.WorldMap_SM_Protocol.SM_HERO_NEW_DATA_EXISTS: {
                    MMO.Receive_HeroNewDataExists packet = _packet as MMO.Receive_HeroNewDataExists;
                    if (packet != null) {
                        // Each true flag adds one unread kind. An empty list is passed when
                        // neither flag is set.
                        var list = new List<int>();

                        if (packet.bPostExists == true)
                            list.Add((int)MailUnreadInfo.UNREAD_NEW_USER_MAIL);

                        if (packet.bFriendRequestExists == true)
                            list.Add((int)FriendUnreadInfo.UNREAD_RECEIVED_FRIEND_REQ);

                        // The list goes to SupportManager in one call.
                        SupportManager.instance.AlarmDataStting(list);
                    }
                }
                break;

            // b"SM_HERO_NEW_POST_EXISTS"
            case MMO.WorldMap_SM_Protocol.SM_HERO_NEW_POST_EXISTS: {
                    MMO.Receive_HeroNewPostExists packet = _packet as MMO.Receive_HeroNewPostExists;
                    if (packet != null) {
                        // The new mail flag is stored.
                        SupportManager.instance.NewMailSetting(packet.bPostExists);
                    }
                }
                break;

            // b"SM_HERO_NEW_FRIENDREQUEST_EXISTS"
            case MMO.WorldMap_SM_Protocol.SM_HERO_NEW_FRIENDREQUEST_EXISTS: {
                    MMO.Receive_HeroNewFriendExists packet = _packet as MMO.Receive_HeroNewFriendExists;
                    if (packet != null) {
                    }
                }
                break;

            // b"SM_EVENT_HOTTIME_INFO"
            case MMO.WorldMap_SM_Protocol.SM_EVENT_HOTTIME_INFO: {
                    MMO.Receive_HotTimeInfo packet = _packet as MMO.Receive_HotTimeInfo;
                    // The hot time buff is registered only when the buff controller exists.
                    if (packet != null && UI_UserInfo_mmo.instance != null && UI_UserInfo_mmo.instance.buffCon != null) {
                        UI_UserInfo_mmo.instance.buffCon.RegisterHotTimeBuff(packet.info);
                    }
                }
                break;

            // b"SM_EVENT_HOTTIME_INFOS"
            case MMO.WorldMap_SM_Protocol.SM_EVENT_HOTTIME_INFOS: {
                    MMO.Receive_HotTimeInfos packet = _packet as MMO.Receive_HotTimeInfos;
                    if (packet != null && UI_UserInfo_mmo.instance != null && UI_UserInfo_mmo.instance.buffCon != null) {
                        // Each hot time buff in the list is registered.
                        for (int loop = 0; loop < packet.infos.Count; loop++) {
                            UI_UserInfo_mmo.instance.buffCon.RegisterHotTimeBuff(packet.infos[loop]);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_EVENT_BUTTON_INFO: {
                    MMO.Receive_EventButton packet = _packet as MMO.Receive_EventButton;
                    if (packet != null) {
                        // eventindex - string_textkey 0 = "IDS_PopUp_Title_Gift" 1 = "IDS_PopUp_Title_Event" 2 = "IDS_PopUp_Title_Survey"
                        CommonMethod.Survey_bool[packet.info.eventindex - 1] = packet.info.bActive;
                        // eventindex is 1-based. Example: eventindex 2 writes slot 1 of both
                        // arrays and of the shortcut.
                        CommonMethod.Survey_str[packet.info.eventindex - 1] = packet.info.strURL;

                        if (UI_Shortcut_MMO.instance != null) {
                            // The shortcut shows whether the button is active.
                            UI_Shortcut_MMO.instance.SetSurvey(packet.info.eventindex - 1, packet.info.bActive);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_EVENT_BUTTON_INFOS: {
                    MMO.Receive_EventButtons packet = _packet as MMO.Receive_EventButtons;
                    if (packet != null) {
                        // Each entry in the list follows the same indexing.
                        for (int loop = 0; loop < packet.infos.Count; loop++) {
                            CommonMethod.Survey_bool[packet.infos[loop].eventindex - 1] = packet.infos[loop].bActive;
                            CommonMethod.Survey_str[packet.infos[loop].eventindex - 1] = packet.infos[loop].strURL;

                            if (UI_Shortcut_MMO.instance != null) {
                                UI_Shortcut_MMO.instance.SetSurvey(packet.infos[loop].eventindex - 1, packet.infos[loop].bActive);
                            }
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_ACCOUNT_PUSH_INFO: {
                    MMO.Receive_Account_Push_Info packet = (MMO.Receive_Account_Push_Info)_packet;
                    if (packet != null) {
                        // nPushAgreement is cast to the push setting enum.
                        EntryManager.instance.SetPushSetting((EntryManager.PushSetting)packet.nPushAgreement);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_ACCOUNT_PUSH_AGREEMENT: {
                    MMO.Receive_Account_Push_Agreement packet = (MMO.Receive_Account_Push_Agreement)_packet;
                    if (packet != null) {
                        // The agreement reply sets the same push setting.
                        EntryManager.instance.SetPushSetting((EntryManager.PushSetting)packet.nPushAgreement);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_HERO_OTHER_HERO_INFO: {
                    MMO.Receive_HeroOtherHeroInfo packet = _packet as MMO.Receive_HeroOtherHeroInfo;
                    if (packet != null) {
                        // The detail popup opens with the packet.
                        CommonMethod.CreateEventOpenPopupUserInfoDetail(packet, null);
                        // The flag is cleared before the friend button is turned on.
                        if (SupportManager.instance.sendShowOtherFriend) {
                            SupportManager.instance.sendShowOtherFriend = false;
                            SupportManager.instance.FriendButtonOn();
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_HERO_NEW_POINT: {
                    MMO.Receive_HeroNewPoint packet = _packet as MMO.Receive_HeroNewPoint;
                    if (packet != null) {
                        // 스탯 포인트
                        if (packet.wealth_id == 50000007) {
                            // The stat point notice is turned on.
                            SupportManager.instance.SetNoticeStatPoint(true);
                        }
                        // 스킬 포인트
                        else if (packet.wealth_id == 50000004) {
                            // The skill point notice is turned on. Other wealth ids are ignored.
                            SupportManager.instance.SetNoticeSkillPoint(true);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_TITLE_INFO: {
                    MMO.Receive_TitleInfo packet = _packet as MMO.Receive_TitleInfo;
                    if (packet != null) {
                        // Title info opens through SupportManager.
                        SupportManager.instance.TitleOpenSuccess(packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_TITLE_CHANGE: {
                    MMO.Receive_TitleChange packet = _packet as MMO.Receive_TitleChange;
                    if (packet != null) {
                        if (CheckLocalPlayer(packet.objectID)) {
                            // title_id 0 means the title was removed. The old title is unequipped
                            // in the UI before the data changes, because that step reads the
                            // currently equipped id. Any other id is stored first and then shown
                            // as equipped.
                            if (packet.title_id == 0 ) {
                                if(SupportManager.instance.IsNickNameTitle)
                                    UI_NickNameTitle.instance.SetUnEquip(NickTitleData.equip_id);
                                // Removal stores the packet after the UI unequip.
                                NickTitleData.EquipTitle(packet);
                            }
                            else {
                                // A new title is stored before the UI shows it.
                                NickTitleData.EquipTitle(packet);
                                if(SupportManager.instance.IsNickNameTitle)
                                    UI_NickNameTitle.instance.SetEquip((int)packet.title_id);
                            }
                        }
                        
                        // The controller of any player, local or not, shows the new title.
                        WorldMap_PC_Controller pc = instance.GetPlayerController(packet.objectID);
                        if (pc != null) {
                            // The title id is cast to int.
                            pc.SetNickTitle((int)packet.title_id);
                        }                                                
                    }
                }
                break;
            case MMO.WorldMap_SM_Protocol.SM_TITLE_GET_NOTIFY: {
                    MMO.Receive_TitleGetNotify packet = _packet as MMO.Receive_TitleGetNotify;
                    if (packet != null) {
                        // The title data is stored first.
                        NickTitleData.SetTitleData(packet);
                        // The title screen refreshes only while it is open.
                        if(SupportManager.instance.IsNickNameTitle)
                            UI_NickNameTitle.instance.UpdateNickNameTitleData();
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_VEHICLE_INFO: {
                    MMO.Receive_VehicleInfo packet = _packet as MMO.Receive_VehicleInfo;
                    if (packet != null) {
                        // Vehicle info goes to the vehicle manager.
                        instance.vehicleManager.UpdateVehicleInfo(packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_VEHICLE_SUMMON: {
                    MMO.Receive_Vehicle_Summon packet = _packet as MMO.Receive_Vehicle_Summon;
                    if (packet != null) {
                        // The vehicle info view opens for the summoned id.
                        SupportManager.instance.OpenVehicleInfo((int)packet.vehicleInfo.id);
                        // The vehicle manager stores the new vehicle before the count check.
                        instance.vehicleManager.UpdateItemInfo(packet.vehicleInfo);
                        WorldMap_PC_Controller pc = instance.GetLocalPlayerController();
                        // A newly summoned vehicle becomes the active one only when none is set
                        // and it is the only vehicle owned.
                        if(pc != null && pc.vehicleID == 0 && instance.vehicleManager.GetVehicleCount() <= 1)
                        {
                            // The id is cast to int.
                            pc.SetVehicleID((int)packet.vehicleInfo.id);
                        }
                        
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_VEHICLE_LEVELUP: {
                    MMO.Receive_Vehicle_LevelUp packet = _packet as MMO.Receive_Vehicle_LevelUp;
                    if (packet != null) {
                        // A level-up goes to the vehicle manager.
                        instance.vehicleManager.LevelUp(packet.vehicleInfo);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_VEHICLE_UPGRADE: {
                    MMO.Receive_Vehicle_Upgrade packet = _packet as MMO.Receive_Vehicle_Upgrade;
                    if (packet != null) {
                        // An upgrade opens the info view first.
                        SupportManager.instance.OpenVehicleInfo((int)packet.vehicleInfo.id);
                        instance.vehicleManager.Upgrade(packet.vehicleInfo);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_VEHICLE_CHANGE: {
                    MMO.Receive_Vehicle_Change packet = _packet as MMO.Receive_Vehicle_Change;
                    if (packet != null) {
                        // The local controller changes vehicle before the manager gets the packet.
                        instance.GetLocalPlayerController().ChangeVehicle();

                        if (GlobalUtil.GetVehicleManager() != null) {
                            // The vehicle manager is taken from GlobalUtil here.
                            GlobalUtil.GetVehicleManager().Change(packet);
                        }
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_VEHICLE_GETON: {
                    MMO.Receive_Vehicle_GetOn packet = _packet as MMO.Receive_Vehicle_GetOn;
                    if (packet != null) {
                        // Mounting sets the vehicle for that object.
                        instance.playerMgr.SetVehicle(packet.objectID, (int)packet.vehicleID);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_VEHICLE_GETOFF: {
                    MMO.Receive_Vehicle_GetOff packet = _packet as MMO.Receive_Vehicle_GetOff;
                    if (packet != null) {
                        // Dismounting releases that object's vehicle.
                        instance.playerMgr.ReleaseVehicle(packet.objectID);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_AUTHORITY: {
                    MMO.Receive_Guild_Authority packet = (MMO.Receive_Guild_Authority)_packet;
                    if (packet != null) {
                        // Guild replies mostly become Guild events carrying the packet.
                        EventManager.instance.CreateEventRegister((int)FSMState.Guild, (int)GuildEvent.GUILD_REQ_AUTHORITY).event_param.param = packet;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_BOOKMARK_DELETE: {
                    MMO.Receive_Guild_Bookmark_Delete packet = _packet as MMO.Receive_Guild_Bookmark_Delete;
                    if (packet != null) {
                        EventManager.instance.CreateEventRegister((int)FSMState.Guild, (int)GuildEvent.GUILD_REQ_BOOKMARK_DELETE).event_param.param = packet;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_BOOKMARK_LIST: {
                    MMO.Receive_Guild_Bookmark_List packet = _packet as MMO.Receive_Guild_Bookmark_List;
                    if (packet != null) {
                        // The bookmark event carries only m_listBookmark.
                        EventManager.instance.CreateEventRegister((int)FSMState.Guild, (int)GuildEvent.GUILD_REQ_BOOKMARK_LIST).event_param.param = packet.m_listBookmark;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_BOOKMARK_REGIST: {
                    MMO.Receive_Guild_Bookmark_Regist packet = _packet as MMO.Receive_Guild_Bookmark_Regist;
                    if (packet != null) {
                        EventManager.instance.CreateEventRegister((int)FSMState.Guild, (int)GuildEvent.GUILD_REQ_BOOKMARK_REGIST).event_param.param = packet;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_CHANGE_UNIT:
            case MMO.WorldMap_SM_Protocol.SM_GUILD_DISMISS: {
                    // A change unit packet is also cast to Receive_Guild_Dismiss. If the cast
                    // fails, the null check drops it.
                    MMO.Receive_Guild_Dismiss packet = _packet as MMO.Receive_Guild_Dismiss;
                    if (packet != null) {
                        EventManager.instance.CreateEventRegister((int)FSMState.Guild, (int)GuildEvent.GUILD_REQ_DISMISS).event_param.param = packet;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_ENTITLE: {
                    MMO.Receive_Guild_Entitle packet = _packet as MMO.Receive_Guild_Entitle;
                    if (packet != null) {
                        EventManager.instance.CreateEventRegister((int)FSMState.Guild, (int)GuildEvent.GUILD_REQ_ENTITLE).event_param.param = packet;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_INFO: {
                    MMO.Receive_Guild_Info packet = _packet as MMO.Receive_Guild_Info;
                    if (packet != null) {
                        // The guild data is stored first.
                        GuildData.SetData(new RES_GuildInfoDataContainer(packet));
                        // The result is stored by protocol name before the event.
                        PacketProcessResult.RecvResult(MMO.WorldMap_SM_Protocol.SM_GUILD_INFO.ToString(), packet);
                        EventManager.instance.CreateEventRegister((int)FSMState.Guild, (int)GuildEvent.GUILD_RES_GUILD_FULL_INFOMATION).event_param.param = packet;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_INFO_MODIFY: {
                    MMO.Receive_Guild_Info_Modify packet = _packet as MMO.Receive_Guild_Info_Modify;
                    if (packet != null) {
                        // The modified info is stored before the profile event.
                        GuildData.SetData(packet);
                        EventManager.instance.CreateEventRegister((int)FSMState.Guild, (int)GuildEvent.GUILD_UPDATE_PROFILE).event_param.param = packet;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_INJECTION_UNIT: {
                    MMO.Receive_Guild_Injection_Unit packet = _packet as MMO.Receive_Guild_Injection_Unit;
                    if (packet != null) {
                        // Injection results are stored by protocol name.
                        PacketProcessResult.RecvResult(MMO.WorldMap_SM_Protocol.SM_GUILD_INJECTION_UNIT.ToString(), packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_LEVEL_UP_UNIT: {
                    MMO.Receive_Guild_Level_Up_Unit packet = _packet as MMO.Receive_Guild_Level_Up_Unit;
                    if (packet != null) {
                        PacketProcessResult.RecvResult(MMO.WorldMap_SM_Protocol.SM_GUILD_LEVEL_UP_UNIT.ToString(), packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL: {
                    MMO.Receive_Guild_Member_Approval packet = _packet as MMO.Receive_Guild_Member_Approval;
                    if (packet != null) {
                        EventManager.instance.CreateEventRegister((int)FSMState.Guild, (int)GuildEvent.GUILD_RES_MEMBER_APPROVAL).event_param.param = packet;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL_INFO: {
                    MMO.Receive_Guild_Member_Approval_Info packet = _packet as MMO.Receive_Guild_Member_Approval_Info;
                    if (packet != null) {
                        PacketProcessResult.RecvResult(MMO.WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL_INFO.ToString(), packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL_MYINFO: {
                    MMO.Receive_Guild_Member_Approval_Myinfo packet = _packet as MMO.Receive_Guild_Member_Approval_Myinfo;
                    if (packet != null) {
                        // Own approval info is stored first.
                        GuildData.SetData(packet);
                        PacketProcessResult.RecvResult(MMO.WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL_MYINFO.ToString(), packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL_MYINFO_DELETE: {
                    MMO.Receive_Guild_Member_Approval_Myinfo_Delete packet = _packet as MMO.Receive_Guild_Member_Approval_Myinfo_Delete;
                    if (packet != null) {
                        // Cancelling an approval becomes a Guild event.
                        EventManager.instance.CreateEventRegister((int)FSMState.Guild, (int)GuildEvent.GUILD_MASTER_CENCEL_APPROVAL).event_param.param = packet;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_MEMBER_EXILE: {
                    MMO.Receive_Guild_Member_Exile packet = _packet as MMO.Receive_Guild_Member_Exile;
                    if (packet != null) {
                        EventManager.instance.CreateEventRegister((int)FSMState.Guild, (int)GuildEvent.GUILD_RES_EXIT).event_param.param = packet;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_MEMBER_NOT_APPROVAL: {
                    MMO.Receive_Guild_Member_Not_Approval packet = _packet as MMO.Receive_Guild_Member_Not_Approval;
                    if (packet != null) {
                        EventManager.instance.CreateEventRegister((int)FSMState.Guild, (int)GuildEvent.GUILD_RES_MEMBER_NOT_APPROVAL).event_param.param = packet;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_MEMBER_REGIST_A: {
                    MMO.Receive_Guild_Member_Regist_A packet = _packet as MMO.Receive_Guild_Member_Regist_A;
                    if (packet != null) {
                        EventManager.instance.CreateEventRegister((int)FSMState.Guild, (int)GuildEvent.GUILD_RES_MEMBER_REGIST_A).event_param.param = packet;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_MEMBER_REGIST_M: {
                    MMO.Receive_Guild_Member_Regist_M packet = _packet as MMO.Receive_Guild_Member_Regist_M;
                    if (packet != null) {
                        EventManager.instance.CreateEventRegister((int)FSMState.Guild, (int)GuildEvent.GUILD_RES_MEMBER_REGIST_M).event_param.param = packet;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_MEMBER_UNREGIST: {
                    MMO.Receive_Guild_Member_Unregist packet = _packet as MMO.Receive_Guild_Member_Unregist;
                    if (packet != null) {
                        EventManager.instance.CreateEventRegister((int)FSMState.Guild, (int)GuildEvent.GUILD_RES_WITHDRAWAL).event_param.param = packet;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_OPPONENT_INFO: {
                    MMO.Receive_Guild_Opponent_Info packet = _packet as MMO.Receive_Guild_Opponent_Info;
                    if (packet != null) {
                        EventManager.instance.CreateEventRegister((int)FSMState.Guild, (int)GuildEvent.GUILD_OPPONENT_INFO).event_param.param = packet;
                        // The event comes before the stored result.
                        PacketProcessResult.RecvResult(MMO.WorldMap_SM_Protocol.SM_GUILD_OPPONENT_INFO.ToString(), packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_REGIST: {
                    MMO.Receive_Guild_Regist packet = _packet as MMO.Receive_Guild_Regist;
                    if (packet != null) {
                        //길드 생성하면서 조건 충족에 따른 재화가 감소함
                        NetworkData.UserInfo.instance.SetGoods((WealthType)packet.m_WealthInfo.wealthType, (long)packet.m_WealthInfo.amount);
                        // Guild data is stored after the spent wealth.
                        GuildData.SetData(packet);
                        // The result is stored by protocol name.
                        PacketProcessResult.RecvResult(MMO.WorldMap_SM_Protocol.SM_GUILD_REGIST.ToString(), packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_SEARCH: {
                    MMO.Receive_Guild_Search packet = _packet as MMO.Receive_Guild_Search;
                    if (packet != null) {
                        EventManager.instance.CreateEventRegister((int)FSMState.Guild, (int)GuildEvent.GUILD_RES_SEARCH).event_param.param = packet;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_SETTING_UNIT: {
                    MMO.Receive_Guild_Setting_Unit packet = _packet as MMO.Receive_Guild_Setting_Unit;
                    if (packet != null) {
                        PacketProcessResult.RecvResult(MMO.WorldMap_SM_Protocol.SM_GUILD_SETTING_UNIT.ToString(), packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_TOWER_INFO: {
                    MMO.Receive_Guild_Tower_Info packet = _packet as MMO.Receive_Guild_Tower_Info;
                    if (packet != null) {
                        GuildData.SetData(packet);
                        PacketProcessResult.RecvResult(MMO.WorldMap_SM_Protocol.SM_GUILD_TOWER_INFO.ToString(), packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_UNLOCK_UNIT: {
                    MMO.Receive_Guild_Unlock_Unit packet = _packet as MMO.Receive_Guild_Unlock_Unit;
                    if (packet != null) {
                        PacketProcessResult.RecvResult(MMO.WorldMap_SM_Protocol.SM_GUILD_UNLOCK_UNIT.ToString(), packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_ABSENCE: {
                    MMO.Receive_Guild_War_Absence packet = _packet as MMO.Receive_Guild_War_Absence;
                    if (packet != null) {
                        EventManager.instance.CreateEventRegister((int)FSMState.Guild, (int)GuildEvent.GUILD_ABSENCE_GUILDWAR).event_param.param = packet;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_CANCEL: {
                    MMO.Receive_Guild_War_Cancel packet = _packet as MMO.Receive_Guild_War_Cancel;
                    if (packet != null) {
                        // Cancel data is stored first.
                        GuildData.SetData(packet);
                        PacketProcessResult.RecvResult(MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_CANCEL.ToString(), packet);
                        // The war status is requested again.
                        if (WorldMap_PacketManager.instance) { WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Guild_War_Status(MMO.WorldMap_CM_Protocol.CM_GUILD_WAR_STATUS)); }
                        // The ready event carries 0.
                        EventManager.instance.CreateEventRegister((int)FSMState.GuildexWar_Ready, 0);
                        CommonMethod.CreateEventOpenGuildWarNotice((int)((MMO.Receive_GuildWarInfo)_packet).guild_war_state);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_BATTLE_RESULT: {
                    MMO.Receive_Guild_War_Battle_Result packet = _packet as MMO.Receive_Guild_War_Battle_Result;
                    if (packet != null) {
                        PacketProcessResult.RecvResult(MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_BATTLE_RESULT.ToString(), packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_BATTLE_START: {
                    MMO.Receive_Guild_War_Battle_Start packet = _packet as MMO.Receive_Guild_War_Battle_Start;
                    if (packet != null) {
                        PacketProcessResult.RecvResult(MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_BATTLE_START.ToString(), packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_CHEATKEY: {
                    MMO.Receive_Guild_War_Cheatkey packet = _packet as MMO.Receive_Guild_War_Cheatkey;
                    if (packet != null) {
                        GuildData.SetData(packet);
                        // Cheat data is stored before the result and the event.
                        PacketProcessResult.RecvResult(MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_CHEATKEY.ToString(), packet);
                        // A status change event follows.
                        EventManager.instance.CreateEventRegister((int)FSMState.GuildWar, (int)GuildWarEvent.GUILD_WAR_STATUS_CHANGED).event_param.param = packet;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_ENTRY: {
                    MMO.Receive_Guild_War_Entry packet = _packet as MMO.Receive_Guild_War_Entry;
                    if (packet != null) {
                        // Entry raises the same GUILD_ABSENCE_GUILDWAR event as absence.
                        EventManager.instance.CreateEventRegister((int)FSMState.Guild, (int)GuildEvent.GUILD_ABSENCE_GUILDWAR).event_param.param = packet;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_PARTICIPATION: {
                    MMO.Receive_Guild_War_Participation packet = _packet as MMO.Receive_Guild_War_Participation;
                    if (packet != null) {
                        GuildData.SetData(packet);
                        PacketProcessResult.RecvResult(MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_PARTICIPATION.ToString(), packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_PARTICIPATION_INFO: {
                    MMO.Receive_Guild_War_Participation_Info packet = _packet as MMO.Receive_Guild_War_Participation_Info;
                    if (packet != null) {
                        GuildData.SetData(packet);
                        PacketProcessResult.RecvResult(MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_PARTICIPATION_INFO.ToString(), packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_RESULT: {
                    MMO.Receive_Guild_War_Result packet = _packet as MMO.Receive_Guild_War_Result;
                    if (packet != null) {
                        PacketProcessResult.RecvResult(MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_RESULT.ToString(), packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_STATUS: {
                    MMO.Receive_Guild_War_Status packet = _packet as MMO.Receive_Guild_War_Status;
                    if (packet != null) {
                        // The status is stored before it is logged.
                        GuildData.SetData(packet);
                        // The war state is logged by its enum name.
                        LogMgr.Log(LogEnum.GuildLobby, "SM_GUILD_WAR_STATUS GuildWarState : " + ((GuildWarState)packet.m_GuildWarStatus.guildWarState).ToString());
                        PacketProcessResult.RecvResult(MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_STATUS.ToString(), packet);
                        EventManager.instance.CreateEventRegister((int)FSMState.GuildWar, (int)GuildWarEvent.GUILD_WAR_STATUS_CHANGED).event_param.param = packet;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_TOWER_SETTING: {
                    MMO.Receive_Guild_War_Tower_Setting packet = _packet as MMO.Receive_Guild_War_Tower_Setting;
                    if (packet != null) {
                        PacketProcessResult.RecvResult(MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_TOWER_SETTING.ToString(), packet);
                    }
                }
                break;
            case MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_INFO: {
                    LogMgr.Log(LogEnum.GuildLobby, "SM_GUILD_WAR_INFO : {0}", ((MMO.Receive_GuildWarInfo)_packet).guild_war_state);
                    // War info asks for the war status.
                    if (WorldMap_PacketManager.instance) { WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Guild_War_Status(MMO.WorldMap_CM_Protocol.CM_GUILD_WAR_STATUS)); }
                    // The ready event carries 0.
                    EventManager.instance.CreateEventRegister((int)FSMState.GuildexWar_Ready, 0);
                    CommonMethod.CreateEventOpenGuildWarNotice((int)((MMO.Receive_GuildWarInfo)_packet).guild_war_state);
                }
                break;
            case MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_USER_WIN_LOSE: { //SM_GUILD_USER_WIN_LOSE 대전 종료 정보
                    // This is a direct cast of the packet.
                    MMO.Receive_GuildWarUserWinLose packet = (MMO.Receive_GuildWarUserWinLose)_packet;
                    LogMgr.Log(LogEnum.Default, "SM_GUILD_WAR_USER_WIN_LOSE");
                    if (packet != null) {
                        // The start and end of a guild-war fight use the same event. is_start
                        // tells them apart, and only the end fills stars and destroyed rate.
                        EventParamGuildWarUserCombatStartEnd eventParam = EventManager.instance.CreateEventRegister<EventParamGuildWarUserCombatStartEnd>((int)FSMState.GuildWar, (int)GuildWarEvent.GUILD_WAR_USER_COMBAT_START_END).event_param as EventParamGuildWarUserCombatStartEnd;
                        eventParam.is_start = false;
                        eventParam.star = packet.stars;
                        eventParam.destroyed_rate = packet.destroyed_rate;
                        eventParam.attacker = packet.attacker_nick;
                        eventParam.defender = packet.defender_nick;
                        eventParam.attack_order = packet.m_nAttackNum;
                        // The end values are logged after they are set.
                        LogMgr.Log(LogEnum.Default, "EventParamGuildWarUserCombatStartEnd : {0} {1} {2} {3} {4}", eventParam.is_start, eventParam.destroyed_rate, eventParam.attacker, eventParam.defender, eventParam.star);
                    }
                }
                break;
            case MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_REGULAR_REPORT: {
                    // 필요 없음.
                }
                break;
            case MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_USER_BATTLE_START: { //SM_GUILD_USER_BATTLE_START 대전 시작 정보
                    MMO.Receive_GuildWarUserBattleStart packet = (MMO.Receive_GuildWarUserBattleStart)_packet;
                    LogMgr.Log(LogEnum.Default, "SM_GUILD_WAR_USER_BATTLE_START");
                    if (packet != null) {
                        EventParamGuildWarUserCombatStartEnd eventParam = EventManager.instance.CreateEventRegister<EventParamGuildWarUserCombatStartEnd>((int)FSMState.GuildWar, (int)GuildWarEvent.GUILD_WAR_USER_COMBAT_START_END).event_param as EventParamGuildWarUserCombatStartEnd;
                        // A fight start leaves star and rate unset.
                        eventParam.is_start = true;
                        eventParam.attacker = packet.attacker;
                        eventParam.defender = packet.defender;
                        // The start is logged with the star value.
                        LogMgr.Log(LogEnum.Default, "EventParamGuildWarUserCombatStartEnd : {0} {1} {2} {3}", eventParam.is_start, eventParam.attacker, eventParam.defender, eventParam.star);
                    }
                }
                break;
            case MMO.WorldMap_SM_Protocol.SM_GUILD_ATTENDANCE_INFO: {
                    // Attendance info is wrapped in a container and opens the attendance view.
                    CommonMethod.CreateEventOpenGuildAttendance(new RES_GuildAttendDataContainer(_packet as MMO.Receive_Guild_Attendance_Info));
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_MEMBER_ATTENDANCE: {
                    // Member attendance opens the same view.
                    CommonMethod.CreateEventOpenGuildAttendance(new RES_GuildAttendDataContainer(_packet as MMO.Receive_Guild_Member_Attendance));
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_DONATION: {
                    MMO.Receive_Guild_Donation packet = (MMO.Receive_Guild_Donation)_packet;
                    if (packet != null) {
                        // A donation becomes a TradeGuildFields event.
                        EventManager.Event eventParam = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)FSMState.TradeGuildFields, (int)GuildFieldEvent.GUILD_DONATION);
                        eventParam.event_param.param = packet;
                    }
                }
                break;
            case MMO.WorldMap_SM_Protocol.SM_GUILD_NAME_CHANGE: {
                    MMO.Receive_Guild_Name_Change packet = _packet as MMO.Receive_Guild_Name_Change;
                    if (packet != null) {
                        // The rename popup event carries GUILD.
                        EventManager.instance.CreateEventRegister((int)FSMState.WorldField, (int)WorldinfoEventType.SHOW_CHAR_NAME_CHANGE_POPUP).event_param.param = UI_PopupNameChange.NameChangeType.GUILD;

                        // The guild name is stored first.
                        GuildData.SetGuildName(packet.wstrNewGuildName);

                        uint localObjId = instance.GetPlayerMgr().GetLocalPlayerObjId();
                        // Mark 0 is passed along with the new name.
                        instance.playerMgr.UpdateUserData_GuildInfo(localObjId, packet.wstrNewGuildName, 0);

                        // The area info event carries the new name.
                        EventManager.instance.CreateEventRegister((int)FSMState.Guild, (int)GuildEvent.GUILD_RES_AREAINFO).event_param.param = packet.wstrNewGuildName;
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL_EXISTINFO: {
                    MMO.Receive_Guild_Member_Approval_Exist_Info packet = _packet as MMO.Receive_Guild_Member_Approval_Exist_Info;
                    // A missing packet counts as no pending approvals.
                    GuildData.SetIsApproval(packet != null ? packet.bExistApprovalInfo : false);
                }
                break;

  

            #region - 성 시스템 -
            // 성 정보 패킷
            case MMO.WorldMap_SM_Protocol.SM_CASTLE_INFO: {
                    MMO.Receive_CastleInfo packet = _packet as MMO.Receive_CastleInfo;
                    if (packet != null) {
                        // Castle info opens the hunting ground.
                        SupportManager.instance.OpenCastleHuntingGround(packet);
                    }
                }
                break;

            // 길드 성 사냥 정산
            case MMO.WorldMap_SM_Protocol.SM_CASTLE_REWARD: {
                    MMO.Receive_CastleReward packet = _packet as MMO.Receive_CastleReward;
                    if (packet != null) {
                        // The castle view is fetched from SupportManager.
                        UI_Castle_HuntingGround ui_castle_ground = SupportManager.instance.GetCastleGround();
                        // The reward is applied only while the view exists.
                        if (ui_castle_ground != null) {
                            ui_castle_ground.ReceiveReward(packet);
                        }
                    }
                }
                break;
            #region - 옥션 -
            // 성 경매 기본 정보
            case MMO.WorldMap_SM_Protocol.SM_CASTLE_AUCTION_BASIC_INFO: {
                    MMO.Receive_CastleAuctionBasicInfo packet = _packet as MMO.Receive_CastleAuctionBasicInfo;
                    if (packet != null) {
                        // Basic auction info opens the castle auction.
                        SupportManager.instance.OpenCastleAuction(packet);
                    }
                }
                break;

            // 성 경매 상태 변화 정보
            case MMO.WorldMap_SM_Protocol.SM_CASTLE_AUCTION_INFO: {
                    MMO.Receive_CastleAuctionInfo packet = _packet as MMO.Receive_CastleAuctionInfo;
                    if (packet != null) {
                        // Info, bid and give-up each update the auction item.
                        SupportManager.instance.GetCastleAuction().UpdateCastleAuctionItem(packet);
                    }
                }
                break;

            // 성 경매 입찰(응답)
            case MMO.WorldMap_SM_Protocol.SM_CASTLE_AUCTION_BID: {
                    MMO.Receive_CastleAuctionBid packet = _packet as MMO.Receive_CastleAuctionBid;
                    if (packet != null) {
                        // A bid updates the same auction item.
                        SupportManager.instance.GetCastleAuction().UpdateCastleAuctionItem(packet);
                    }
                }
                break;

            // 성 경매 포기(응답)
            case MMO.WorldMap_SM_Protocol.SM_CASTLE_AUCTION_GIVEUP: {
                    MMO.Receive_CastleAuctionGiveup packet = _packet as MMO.Receive_CastleAuctionGiveup;
                    if (packet != null) {
                        // A give-up updates the same auction item.
                        SupportManager.instance.GetCastleAuction().UpdateCastleAuctionItem(packet);
                    }
                }
                break;
            #endregion
            #region - 성 점령전 -

            // 성 점령전 기초 정보
            case MMO.WorldMap_SM_Protocol.SM_CASTLE_OCCUPY_WAR_INFO: {
                    MMO.Receive_CastleOccupyWarInfo packet = _packet as MMO.Receive_CastleOccupyWarInfo;
                    // The occupation UI is created when the first war info arrives. The update and
                    // finish packets are ignored until it exists.
                    if (UI_WorldMap.instance.castleOccupationSc == null) {
                        UI_WorldMap.instance.CreateCastleOccupation();
                    }
                    if (UI_WorldMap.instance.castleOccupationSc != null) {
                        // The occupation data is set from the first war info.
                        UI_WorldMap.instance.castleOccupationSc.InitializeData(packet);
                    }
                }
                break;

            // 성 점령전 인원 정보
            case MMO.WorldMap_SM_Protocol.SM_CASTLE_OCCUPY_WAR_POINT_CHANGE: {
                    MMO.Receive_CastleOccupyWarPointChange packet = _packet as MMO.Receive_CastleOccupyWarPointChange;
                    if (packet != null && UI_WorldMap.instance.castleOccupationSc != null) {
                        // Point changes update guild data.
                        UI_WorldMap.instance.castleOccupationSc.UpdateGuildData(packet);
                    }
                }
                break;

            // 성 점령전 결과 정보, 보상
            case MMO.WorldMap_SM_Protocol.SM_CASTLE_OCCUPY_WAR_WINNER_NOTIFY: {
                    MMO.Receive_CastleOccupyWarWinnerNotify packet = _packet as MMO.Receive_CastleOccupyWarWinnerNotify;
                    if (packet != null && UI_WorldMap.instance.castleOccupationSc != null) {
                        // The winner notice finishes the occupation.
                        UI_WorldMap.instance.castleOccupationSc.FinishOccupation(packet);
                    }
                }
                break;
            case MMO.WorldMap_SM_Protocol.SM_CASTLE_OCCUPY_WAR_WINNER_INFO: {    // 입장시 받음. 성이름옆 길드네임 표시
                    MMO.Receive_CastleOccupyWarWinnerInfo packet = _packet as MMO.Receive_CastleOccupyWarWinnerInfo;
                    if (packet != null) {
                        // The castle title is updated by the player manager.
                        instance.playerMgr.UpdateCastleTitle(packet);
                        // The castle and guild are logged.
                        Debug.LogWarning(string.Format("Castle ID = {0}, Guild Name = {1}",packet.castleID,packet.guildName));
                    }
                }
                break;
            #endregion
            #endregion

            // 랭킹 시스템, Ranking
            case MMO.WorldMap_SM_Protocol.SM_RANK_CHARACTER_BATTLEPOWER_LIST: {
                    MMO.Receive_Rank_Character_Battlepower_List packet = (MMO.Receive_Rank_Character_Battlepower_List)_packet;
                    if (null != packet) {
                        // Rank lists go to the rank board by their kind.
                        UI_Rank_Board.instance.PacketResult_RankBattleCharacter(packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_RANK_CHARACTER_EXP_LIST: {
                    MMO.Receive_Rank_Character_Exp_List packet = (MMO.Receive_Rank_Character_Exp_List)_packet;
                    if (null != packet) {
                        // Exp ranks go to the rank board.
                        UI_Rank_Board.instance.PacketResult_RankExperienceCharacter(packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_RANK_GUILD_EXP_LIST: {
                    MMO.Receive_Rank_Guild_Exp_List packet = (MMO.Receive_Rank_Guild_Exp_List)_packet;
                    if (null != packet) {
                        // Guild level ranks go to the rank board.
                        UI_Rank_Board.instance.PacketResult_GuildLevel(packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_RANK_GUILD_WAR_LIST: {
                    MMO.Receive_Rank_Guild_War_List packet = (MMO.Receive_Rank_Guild_War_List)_packet;
                    if (null != packet) {
                        // Guild war ranks go to the rank board.
                        UI_Rank_Board.instance.PacketResult_GuildWar(packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_RANK_CHARACTER_BATTLEPOWER_ALL_LIST: {
                    MMO.Receive_Rank_Character_BattlePower_All_List packet = (MMO.Receive_Rank_Character_BattlePower_All_List)_packet;
                    if (null != packet) {
                        // All battle power ranks go to the rank board.
                        UI_Rank_Board.instance.PacketResuilt_RankBattleAllCharacter(packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_RANK_COMBAT_LIST: {
                    MMO.Receive_Rank_Combat_List packet = (MMO.Receive_Rank_Combat_List)_packet;
                    if (null != packet) {
                        // Combat ranks go to the rank board.
                        UI_Rank_Board.instance.PacketResult_RankPVPMain(packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_RANK_RAID_GROUP_LIST: {
                    MMO.Receive_Rank_Raid_Group_List packet = (MMO.Receive_Rank_Raid_Group_List)_packet;
                    if (null != packet) {
                        // Raid group ranks go to the rank board.
                        UI_Rank_Board.instance.PacketResult_RankRaid(packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_RANK_FREEBATTLE_LIST: {
                    MMO.Receive_Rank_Freebattle_List packet = (MMO.Receive_Rank_Freebattle_List)_packet;
                    if (null != packet) {
                        // Free battle ranks go to the rank board.
                        UI_Rank_Board.instance.PacketResult_RankFreebattle(packet);
                    }
                }
                break;

            case MMO.WorldMap_SM_Protocol.SM_COUPON_USE: {
                    // The coupon reply shows a one-button popup with fixed texts. The packet's
                    // contents are not read.
                    CommonMethod.CreateEventOpenTitlePopup_OneBtn(CommonMethod.GetLocalText("IDS_Coupon_Message"), CommonMethod.GetLocalText("IDS_Option_Coupon"), false, null, null);
                }
                break;
            default:
                // Protocols without a case are ignored.
                break;
        }
    }
}
