/*
 * Runs one slot of the dungeon list, which shows either a single-player dungeon read from table
 * data or a guild raid, tracks whether the slot is locked, and routes clicks. InitComponent caches
 * child widgets and hides the overlays. Then InitDataSingleSlot or InitDataGuildRaid fills the
 * slot, and SetLockState compares the character level or quest completion with the table
 * condition. For guild raids, SetGuildRaidPopup picks the handler stored in guildRaidPopup, which
 * OnClicked_Enter invokes, and server requests go out through WorldMap_PacketManager.
 * UnlockEffectOn plays a fade whose finish callback, UnlockEffectEnd, restores the overlays and
 * marks the slot unlocked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_SingleDungeon_Slot : MonoBehaviour
{
    /// <summary>
    /// Parent of the widgets that InitComponent finds by name: spt_pic, spt_dirty, spt_tag,
    /// lbl_title and btn_helper.
    /// </summary>
    public GameObject obj_window;
    /// <summary>
    /// Lock overlay. Its own lbl_title shows the unlock condition, and its TweenAlpha drives the
    /// unlock fade.
    /// </summary>
    public GameObject obj_lock;
    /// <summary>
    /// Hidden while the unlock effect plays and shown again by UnlockEffectEnd.
    /// </summary>
    public GameObject obj_chain;

    public GameObject obj_option;
    public GameObject obj_effect;

    /// <summary>
    /// OnClicked_Enter and ValidateAndGoto both refuse to go on while this is LOCK.
    /// </summary>
    eLockState currentState;
    eEnterStep currentStep;

    SingleDungeonType eDungeonType;

    /// <summary>
    /// Mapped from the table's openType: 1 gives LEVEL and 2 gives QUEST. Any other value keeps the
    /// previous setting, which is LEVEL unless an earlier init changed it.
    /// </summary>
    private eOpenCondition_Type eOpenType = eOpenCondition_Type.LEVEL;

    /// <summary>
    /// Holds the required character level when eOpenType is LEVEL, and the quest id to complete
    /// when it is QUEST.
    /// </summary>
    int _conditionValue = 0;
    /// <summary>
    /// Upper bound that SetDirtyMark allows for the free-entry count.
    /// </summary>
    int _freeEnterMax = 0;

    UISprite spt_picture = null;
    UISprite spt_dirty = null;
    UISprite spt_tag = null;

    UILabel lbl_title = null;
    UILabel lbl_title_lock = null;

    TweenAlpha LockAlphaTwCom = null;

    /// <summary>
    /// Both init methods reapply whatever value this holds. Only SetDirtyMark recomputes it.
    /// </summary>
    public bool isDirty = false;

    /// <summary>
    /// Set true by InitDataGuildRaid and false by InitDataSingleSlot. When true, OnClicked_Enter
    /// takes the raid handler path and ValidateAndGoto stops early.
    /// </summary>
    public bool guildRaid = false;

    GameObject obj_helperButton = null;

    /// <summary>
    /// Points to UnlockPopup, BuyPopup or EntryGuildRaid. SetGuildRaidPopup chooses it, and
    /// UpdateRemainTime moves it back to BuyPopup when the open time runs out.
    /// </summary>
    public VoidVoidDelegate guildRaidPopup = null;

    public GuildRaidInfo raidInfo = null;

    /// <summary>
    /// When true, SetLockState forces the slot locked so the unlock animation starts from a locked
    /// look. UnlockEffectEnd clears it.
    /// </summary>
    bool isPlayUnLockEffect = false;

    private void OnDestroy()
    {
        // Stops any countdown that SetGuildRaidPopup started.
        base.StopAllCoroutines();
    }

    //InitComponent.
    public void InitComponent()
    {
        // The lookups run only on the first call. Later calls reuse the cached references and only
        // reset text and visibility. A missing child makes Find return null, and the GetComponent
        // call on it then throws.
        if (spt_picture == null)
        {
            spt_picture = obj_window.transform.Find("spt_pic").GetComponent<UISprite>();
        }

        if (spt_dirty == null)
        {
            spt_dirty = obj_window.transform.Find("spt_dirty").GetComponent<UISprite>();
        }

        if (spt_tag == null)
        {
            spt_tag = obj_window.transform.Find("spt_tag").GetComponent<UISprite>();
        }

        if (lbl_title == null)
        {
            lbl_title = obj_window.transform.Find("lbl_title").GetComponent<UILabel>();
        }
        lbl_title.text = string.Empty;

        if (lbl_title_lock == null)
        {
            lbl_title_lock = obj_lock.transform.Find("lbl_title").GetComponent<UILabel>();
        }
        lbl_title_lock.text = string.Empty;

        if (LockAlphaTwCom == null)
        {
            LockAlphaTwCom = obj_lock.transform.GetComponent<TweenAlpha>();
        }
        // Kept disabled so the lock overlay does not fade until UnlockEffectOn turns the tween on.
        LockAlphaTwCom.enabled = false;

        if (obj_helperButton == null)
        {
            obj_helperButton = obj_window.transform.Find("btn_helper").gameObject;
        }

        // Tag, dirty mark, lock, option and effect all start hidden, and each init method re-shows
        // what applies.
        if (null != spt_tag)
            spt_tag.gameObject.SetActive(false);
        spt_dirty.gameObject.SetActive(false);

        obj_lock.gameObject.SetActive(false);
        obj_option.gameObject.SetActive(false);

        obj_effect.gameObject.SetActive(false);
    }

    //SetSingleDungeonType.
    public void SetSingleDungeonType(SingleDungeonType _type)
    {
        eDungeonType = _type;
    }

    //GetSingleDungeonType.
    public SingleDungeonType GetSingleDungeonType()
    {
        return eDungeonType;
    }

    //InitDataSingleSlot.
    public void InitDataSingleSlot(int _tableID, bool _IsUnLockEffect = false)
    {
        // Widgets are reset first, so a missing table or an unknown id leaves the slot with an
        // empty title and hidden overlays.
        InitComponent();

        //TableData.
        if (TableManager.instance.tableDataSingleDungeon == null)
            return;

        TableDataSingleDungeon tableData = TableManager.instance.tableDataSingleDungeon.GetData(_tableID);
        if (tableData == null)
            return;

        //Title Data.
        lbl_title.text = CommonMethod.GetLocalText(tableData.localize_name);
        // Single dungeons hide the description label. Guild raid slots write their status text
        // there instead.
        base.transform.Find("Frame/window/lbl_desc").gameObject.SetActive(false);
        switch (tableData.openType)
        {
            case 1: eOpenType = eOpenCondition_Type.LEVEL; break;
            case 2: eOpenType = eOpenCondition_Type.QUEST; break;
        }
        // With nation code "XX" and ticket_pic_path "pic01", the path becomes
        // "ui/localize/XX_Dungeon_picture/pic01". An empty ticket path leaves the current sprite
        // in place.
        if (tableData.ticket_pic_path.Length > 0)
        {
            string nationCode = GameOption.instance.GetNationCode();

            string path = string.Format("ui/localize/{0}_Dungeon_picture/{1}",
                nationCode, tableData.ticket_pic_path);
            CommonMethod.SetSprite(spt_picture, path);
        }

        // These must be set before SetLockState, which reads them.
        _conditionValue = tableData.openValue;
        _freeEnterMax = tableData.free_maxentercount;
        SetSingleDungeonType((SingleDungeonType)tableData.type);

        // Stored before SetLockState so that it can force the locked state for the effect.
        isPlayUnLockEffect = _IsUnLockEffect;
        SetLockState();

        spt_dirty.gameObject.SetActive(isDirty);

        guildRaid = false;

        // Clears any tag from earlier use of this slot before deciding on HOT.
        SetTag(DungenTagType.NONE);
        if (GetSingleDungeonType() == SingleDungeonType.PVP && null != SupportManager.instance
            && SupportManager.instance.isPvpEventTime == true)
        {
            SetTag(DungenTagType.HOT);
        }

        // The helper button shows only for castle auction, and OnClick_Helper checks the same type
        // again.
        if (eDungeonType == SingleDungeonType.CASTLE_AUCTION)
        {
            obj_helperButton.SetActive(true);
        }
        else
        {
            obj_helperButton.SetActive(false);
        }
    }

    public eLockState GetLockState()
    {
        return currentState;
    }
    public void SetLockState(eLockState _stateLock)
    {
        currentState = _stateLock;
    }

    //SetLockState.
    public void SetLockState()
    {
        int charLevel = NetworkData.UserInfo.instance.GetLevel();
        // A level of 0 returns without touching currentState or the overlay, so both keep their
        // earlier values.
        if (charLevel == 0)
        {
            return;
        }

        // With -1, every level check fails. For example, a requirement of 10 gives -1 >= 10, which
        // is false, so the slot locks. The quest branch never reads charLevel.
        if (isPlayUnLockEffect == true)
        {
            charLevel = -1;
        }

        switch (eOpenType)
        {
            case eOpenCondition_Type.LEVEL:
                {
                    lbl_title_lock.text = CommonMethod.GetLocalText("IDS_SingleDungeon_Level_Lock", _conditionValue.ToString());

                    if (charLevel >= _conditionValue)
                    {
                        currentState = eLockState.UNLOCK;
                        obj_lock.gameObject.SetActive(false);
                    }
                    else
                    {
                        currentState = eLockState.LOCK;
                        obj_lock.gameObject.SetActive(true);
                    }
                }
                break;

            case eOpenCondition_Type.QUEST:
                {
                    // Without a QuestGuideManager, a quest-gated slot keeps its earlier state and
                    // overlay.
                    if (QuestGuideManager.instance != null)
                    {
                        TableDataQuestMMO questData = TableManager.instance.tableDataQuestMMO.GetData(_conditionValue);
                        if (questData != null)
                        {
                            // The lock text is set only when the quest has a title. Otherwise the
                            // label stays empty from InitComponent.
                            if (questData.localize_title.Length > 0)
                            {
                                string comleteQuestName = CommonMethod.GetQuestLocalText(questData.localize_questtitle);
                                lbl_title_lock.text = CommonMethod.GetLocalText("IDS_SingleDungeon_Quest_Lock", comleteQuestName);
                            }
                        }

                        // Lock state depends only on completing quest _conditionValue, whether or
                        // not its table row was found.
                        if (QuestGuideManager.instance.IsCompleteQuest(_conditionValue) == false)
                        {
                            currentState = eLockState.LOCK;
                            obj_lock.gameObject.SetActive(true);
                        }
                        else
                        {
                            currentState = eLockState.UNLOCK;
                            obj_lock.gameObject.SetActive(false);
                        }
                    }
                }
                break;
        }
    }

    //SetDirtyMark.
    public void SetDirtyMark(int _freeCoin, int _ticketCoin, long _chargeCoin)
    {
        // The mark shows when the free count is between 1 and _freeEnterMax and the slot is
        // unlocked. With a max of 3, a count of 3 shows it, while 0 or 4 hide it.
        if (_freeCoin <= _freeEnterMax && _freeCoin > 0 && currentState == eLockState.UNLOCK)
        {
            spt_dirty.gameObject.SetActive(true);
            isDirty = true;
        }
        else
        {
            spt_dirty.gameObject.SetActive(false);
            isDirty = false;
        }
    }

    /// <summary>
    /// Tag values other than NONE and HOT leave the tag as it is.
    /// </summary>
    public void SetTag(DungenTagType tagType)
    {
        if (null != spt_tag)
        {
            if (tagType == DungenTagType.NONE)
            {
                spt_tag.gameObject.SetActive(false);
            }
            else if (tagType == DungenTagType.HOT)
            {
                CommonMethod.SetSprite(spt_tag, "goods_rebon_02");
                spt_tag.gameObject.SetActive(true);
            }
        }
    }

    //OnClicked_Enter.
    public void OnClicked_Enter()
    {
        // Guild raid slots skip the lock and battle checks. The handler is chosen again just
        // before the call, so it reflects the current raidInfo. With no handler, the raid list is
        // closed.
        if(guildRaid)
        {
            if(guildRaidPopup == null)
            {
                UI_SingleDungeon.instance.EventCloseRaidList();

                return;
            }

            SetGuildRaidPopup();
            guildRaidPopup();

            return;
        }

        if (currentState == eLockState.LOCK)
        {
            return;
        }

        // A player in battle gets a message, the UI closes, and entry stops.
        if (WorldMap_FieldManager.instance != null)
        {
            WorldMap_PC_Controller playerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
            if (playerController.IsBattleState == true)
            {
                playerController.BattleStateMessage(2);
                SupportManager.instance.CloseUI(0);
                return;
            }
        }

        //[튜토리얼] 이벤트(입장하기)
        if (TutorialManager.instance != null &&
            TutorialManager.instance.IsTutorial() == true)
        {
            TutorialManager.instance.TouchTutorialNextStep();
        }

        if (UI_SingleDungeon.instance != null)
        {
            // Hands the slot's type and step to the dungeon window, then stops autopilot
            // navigation.
            UI_SingleDungeon.instance.OnEventSlot(eDungeonType, currentStep);

            QuestGuideManager.instance.Naigation_Stop(
                eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK, -1);
        }        
    }

    //ValidteAndGoto.
    public void ValidateAndGoto(SingleDungeonType _dungeonType)
    {
        // A locked slot only shows a tooltip with its unlock condition and goes no further.
        if (currentState == eLockState.LOCK)
        {
            switch (eOpenType)
            {
                case eOpenCondition_Type.LEVEL:
                    {
                        string levelStr = CommonMethod.GetLocalText("IDS_SingleDungeon_Level_UnLock", _conditionValue.ToString());
                        CommonMethod.CreateEventOpenTooltip(levelStr);
                    }
                    break;

                case eOpenCondition_Type.QUEST:
                    {
                        if (QuestGuideManager.instance != null)
                        {
                            TableDataQuestMMO questData = TableManager.instance.tableDataQuestMMO.GetData(_conditionValue);
                            if (questData != null)
                            {
                                if (questData.localize_title.Length > 0)
                                {
                                    string questLevelStr = CommonMethod.GetQuestLocalText(questData.localize_questtitle);
                                    string localText = CommonMethod.GetLocalText("IDS_SingleDungeon_Quest_UnLock", questLevelStr);

                                    CommonMethod.CreateEventOpenTooltip(localText);
                                }
                            }
                        }
                    }
                    break;
            }

            return;
        }

        if(UI_Shortcut_MMO.instance == null)
        {
            return;
        }

        // Guild raid slots have no shortcut, so the method only logs a warning.
        if (guildRaid)
        {
            Debug.LogWarning("WAHT");
            return;
        }

        // Each listed type maps to one shortcut, and unlisted types do nothing. Castle auction
        // goes through UI_WorldMap instead of UI_Shortcut_MMO.
        switch (_dungeonType)
        {
            case SingleDungeonType.STORY:
                UI_Shortcut_MMO.instance.OnClickStory();
                break;

            case SingleDungeonType.DAYDUNGEON:
                UI_Shortcut_MMO.instance.OnClickWayOfTraning();
                break;

            case SingleDungeonType.HEROCOMBAT:
                UI_Shortcut_MMO.instance.OnClickColosseum();
                break;

            case SingleDungeonType.SEALSTONE:
                UI_Shortcut_MMO.instance.OnClickSealedMemory();
                break;

            case SingleDungeonType.TRIALTOWER:
                UI_Shortcut_MMO.instance.OnClickProminenceHell();
                break;

            case SingleDungeonType.MINE:
                UI_Shortcut_MMO.instance.OnClickMine();
                break;

            case SingleDungeonType.PVP:
                UI_Shortcut_MMO.instance.OnClickPvp();
                break;

            case SingleDungeonType.CASTLE_AUCTION:
                UI_WorldMap.instance.SendCastleAuction();
                break;
        }
    }

    //UnlockEffectOn.
    public void UnlockEffectOn()
    {
        // Shows the overlay and effect and hides the chain. After a 3 second delay, a 1 second
        // fade runs, then UnlockEffectEnd.
        obj_lock.SetActive(true);
        obj_effect.SetActive(true);

        SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.IMPACT_DUNGEON_UNLOCK));

        obj_chain.SetActive(false);
        LockAlphaTwCom.delay = 3f;
        LockAlphaTwCom.duration = 1f;
        LockAlphaTwCom.enabled = true;
        LockAlphaTwCom.PlayForward();
        LockAlphaTwCom.AddOnFinished(new EventDelegate.Callback(UnlockEffectEnd));

        if (guildRaid)
        {
            // This callback is bound by method name, so UnlockChangeLabel must keep its name and
            // stay public.
            LockAlphaTwCom.onFinished.Add(new EventDelegate(this, "UnlockChangeLabel"));
        }
    }

    //UnlockEffectEnd.
    private void UnlockEffectEnd()
    {
        obj_lock.SetActive(false);
        obj_effect.SetActive(false);
        obj_chain.SetActive(true);

        // Rewinds the tween so the next UnlockEffectOn plays from the start.
        LockAlphaTwCom.ResetToBeginning();
        LockAlphaTwCom.enabled = false;

        // The slot is marked unlocked only here, so clicks on the single-dungeon path stay refused
        // while the animation runs.
        currentState = eLockState.UNLOCK;
        isPlayUnLockEffect = false;
    }

    public void InitDataGuildRaid(GuildRaidInfo _info, int _guildLevel)
    {
        // Activates the slot before filling it.
        this.gameObject.SetActive(true);

        InitComponent();

        //Title Data.
        raidInfo = _info;
        lbl_title.text = _info.name;
        string nationCode = GameOption.instance.GetNationCode();
        string path = string.Format("ui/localize/{0}_Dungeon_picture/{1}", nationCode, _info.raidImage);
        CommonMethod.SetSprite(spt_picture, path);

        // Reads raidInfo, so raidInfo must already be assigned.
        SetGuildRaidPopup();

        spt_dirty.gameObject.SetActive(isDirty);

        guildRaid = true;
    }

    private void SetGuildRaidPopup()
    {
        // True means the raid is unlocked and the overlay is hidden. The code then picks a
        // handler: buy when entry is not possible, entry plus a countdown when it is, and unlock
        // when the raid is still locked.
        if (raidInfo.lockState == true)
        {
            obj_lock.SetActive(false);

            if (raidInfo.entryPossible == false)
            {
                guildRaidPopup = BuyPopup;

                string btnText = CommonMethod.GetLocalText("IDS_Guild_Raid_Entry");
                CommonMethod.UpdateUILabel(transform, "Frame/window/lbl_desc", btnText);
            }
            else
            {
                guildRaidPopup = EntryGuildRaid;

                string btnText = CommonMethod.GetLocalText("IDS_GuildRaid_Entry_Possible");

                CommonMethod.UpdateUILabel(transform, "Frame/window/lbl_desc", btnText);

                // Started by name, so StopCoroutine or StopAllCoroutines can end it.
                StartCoroutine("UpdateRemainTime");
            }
        }
        else
        {
            obj_lock.SetActive(true);

            guildRaidPopup = UnlockPopup;

            string btnText = CommonMethod.GetLocalText("IDS_Guild_Raid_Unlock_00", raidInfo.unlockGuildLevel.ToString());
            CommonMethod.UpdateUILabel(transform, "Frame/window/lbl_desc", btnText);
        }
    }

    public void UnlockPopup()
    {
        if(raidInfo == null)
        {
            UI_SingleDungeon.instance.EventCloseRaidList();

            return;
        }

        // The checks run in order: guild level, then guild leader, then the table row. Only after
        // all pass does the cost popup open, and confirming it calls SendUnlockPacket.
        if (raidInfo.unlockGuildLevel > GuildData.GuildLevel())
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_GuildLv_Lock"));

            return;
        }

        // Leadership is decided by comparing the leader name with the local player's nickname.
        if (GuildData.GuildLeader().Equals(NetworkData.UserInfo.instance.data.NickName) == false)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_Raid_Notic_04"));

            return;
        }

        TableDataGuildRaid guildRaidData = TableManager.instance.tableDataGuildRaid.GetData(raidInfo.raidID);
        if(guildRaidData == null)
        {
            return;
        }

        string title = CommonMethod.GetLocalText("IDS_Notice7_ContentUnlock");
        string contents = CommonMethod.GetLocalText("IDS_Guild_Raid_Notic_08", raidInfo.name);
        string btnText = CommonMethod.GetLocalText("IDS_Notice7_ContentUnlock");

        CommonMethod.CreateEventOpenPopupTwoButtonCost(title, contents, guildRaidData.unlockWealthValue, 50000052, btnText, SendUnlockPacket);
    }

    public void OpenPopup()
    {
        if(raidInfo == null)
        {
            UI_SingleDungeon.instance.EventCloseRaidList();

            return;
        }
    }

    public void BuyPopup()
    {
        if(raidInfo == null)
        {
            UI_SingleDungeon.instance.EventCloseRaidList();

            return;
        }

        if (GuildData.GuildLeader().Equals(NetworkData.UserInfo.instance.data.NickName) == false)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_Raid_Notic_04"));

            return;
        }

        // Opening is refused while the dungeon window reports any open dungeon.
        if (UI_SingleDungeon.instance.GetOpenDungeonCount() > 0)
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_Raid_Notic_05"));

            return;
        }

        // The callbacks are bound by method name: OnClickOpenRaidTypeA sends open type 2 and
        // OnClickOpenRaidTypeB sends 1.
        SupportManager.instance.OpenTwoCostButton(CommonMethod.GetLocalText("IDS_Indun_Start_Button0001"),
             CommonMethod.GetLocalText("IDS_Guild_Raid_Notic_06", raidInfo.name),
             WealthType.guild_seal, WealthType.guild_gold,
             raidInfo.openWealthValue01, raidInfo.openWealthValue02,
             CommonMethod.GetLocalText("IDS_Guild_Raid_Notic_07", raidInfo.openWealthTime01.ToString()),
             CommonMethod.GetLocalText("IDS_Guild_Raid_Notic_07", raidInfo.openWealthTime02.ToString()),
             new EventDelegate(this, "OnClickOpenRaidTypeA"), new EventDelegate(this, "OnClickOpenRaidTypeB"));
    }

    public void EntryGuildRaid()
    {
        // Asks the server to reserve entry for this raid, with the raid id sent as uint.
        MMO.Request_GuildRaid_Reserve packet = new MMO.Request_GuildRaid_Reserve(
            MMO.WorldMap_CM_Protocol.CM_GUILD_RAID_RESERVE, (uint)(raidInfo.raidID));

        WorldMap_PacketManager.instance.SendPacket(packet);
    }

    public void OnClickOpenRaidTypeA()
    {
        if(raidInfo == null)
        {
            UI_SingleDungeon.instance.EventCloseRaidList();

            return;
        }

        SendOpenRaid(2);
    }

    public void OnClickOpenRaidTypeB()
    {
        if(raidInfo == null)
        {
            UI_SingleDungeon.instance.EventCloseRaidList();

            return;
        }

        SendOpenRaid(1);
    }

    //UnlockEffectAndChangeLabel.
    public void UnlockGuildRaid()
    {
        // Marks the raid unlocked locally before the effect, so a later SetGuildRaidPopup picks
        // the buy or entry handler.
        if(raidInfo != null)
        {
            raidInfo.lockState = true;
        }

        UnlockEffectOn();
    }

    //ChangeLabel.
    public void UnlockChangeLabel()
    {
        CommonMethod.UpdateUILabel(transform, "Frame/window/lbl_desc", CommonMethod.GetLocalText("IDS_Guild_Raid_Entry"));
    }

    private void SendOpenRaid(int _openWealthType)
    {
        // Sends the open request and then closes the two-cost popup.
        MMO.Request_GuildRaid_Open packet = new MMO.Request_GuildRaid_Open(
            MMO.WorldMap_CM_Protocol.CM_GUILD_RAID_OPEN, (uint)raidInfo.raidID, _openWealthType);

        WorldMap_PacketManager.instance.SendPacket(packet);

        SupportManager.instance.CloseTwoCostButton();
    }

    private void SendUnlockPacket()
    {
        MMO.Request_GuildRaid_Unlock packet = new MMO.Request_GuildRaid_Unlock(
            MMO.WorldMap_CM_Protocol.CM_GUILD_RAID_UNLOCK, (uint)raidInfo.raidID);

        WorldMap_PacketManager.instance.SendPacket(packet);        
    }

    IEnumerator UpdateRemainTime()
    {
        UILabel label = transform.Find("Frame/window/lbl_time").GetComponent<UILabel>();
        if(label == null)
        {
            yield break;
        }
        label.gameObject.SetActive(true);

        // remainOpenTime is read as seconds since the Unix epoch and compared with UtcNow.
        DateTime remainTime = new DateTime(1970, 1, 1).AddSeconds(raidInfo.remainOpenTime);

        while(true)
        {
            DateTime curTime = DateTime.UtcNow;
            TimeSpan span = remainTime - curTime;
            // A span of 10 minutes 40 seconds shows 10, because TotalMinutes is truncated. At
            // expiry, the label hides, the description is reset, entry is marked impossible and
            // the handler goes back to BuyPopup.
            if(span.Ticks > 0)
            {
                label.text = CommonMethod.GetLocalText("Limit_Time_M", ((int)span.TotalMinutes).ToString());
            }
            else
            {
                label.gameObject.SetActive(false);

                CommonMethod.UpdateUILabel(transform, "Frame/window/lbl_desc", CommonMethod.GetLocalText("IDS_Guild_Raid_Entry"));

                raidInfo.entryPossible = false;
                guildRaidPopup = BuyPopup;

                yield break;
            }

            // Refreshes the countdown every 0.3 seconds.
            yield return new WaitForSeconds(0.3f);
        }
    }

    public void OnClick_Helper()
    {
        // Other dungeon types ignore the helper click.
        if (eDungeonType == SingleDungeonType.CASTLE_AUCTION)
        {
            CommonMethod.CallHelper(HelperType.CASTLEWAR);
        }
    }
}
