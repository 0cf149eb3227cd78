/*
 * Fills and drives one row of the grade guide popup, used both as a tab and as an info entry.
 * SetTabItem and SetTabInfoItem read a guide table row by id, set its label, and keep the row's
 * group id, row id and page type for later clicks. A tab click raises the grade guide info event
 * with the group id so the popup rebuilds its info list. An info button click routes by page type
 * to another screen, after a level check where the page needs one, closing the guide popup along
 * the way.
 */
using MMO;
using System;
using UnityEngine;

public class UI_GradeGuideListItem : MonoBehaviour
{
    /// <summary>
    /// Looked up on first fill by InitObjectLink; a tab row uses lbl_tabName and an info row uses
    /// lbl_info, and a missing child leaves its field null.
    /// </summary>
    private UIToggle toggle_tab;
    private UILabel lbl_tabName;

    private UILabel lbl_info;

    /// <summary>
    /// Values are cast from the table's page_type, so their order matches the table's numbering,
    /// starting at NONE = 0.
    /// </summary>
    enum GoPageType
    {
        NONE,
        STORY,
        MINE,
        MAKEITEM,
        COLLECTIONBOOK,
        DAYDUNGEON,
        MUTU,
        PVP,
        MARKET,
        WORLDPORTAL,
        INVEN,
        STORE,
        SKILL,
        SINGLEDUNGRON,
        JOBUPGRADE,
        NICKTITLE,
    }

    private GoPageType goPageType;

    /// <summary>
    /// Kept from the last filled row: tab_group_id is sent on a tab click, and id selects the row
    /// for the world portal move.
    /// </summary>
    int tab_group_id;
    int id;

    /// <summary>
    /// Set once the child links are resolved, so later fills of the same object skip the lookups.
    /// </summary>
    bool isInit = false; 

    private void InitObjectLink()
    {
        Transform TabItem = null;

        TabItem = transform;
        if (TabItem != null)
        {
            toggle_tab = TabItem.GetComponent<UIToggle>();
        }

        TabItem = transform.Find("lbl_tabName");
        if (TabItem != null)
        {
            lbl_tabName = TabItem.GetComponent<UILabel>();
        }

        TabItem = transform.Find("lbl_info");
        if (TabItem != null)
        {
            lbl_info = TabItem.GetComponent<UILabel>();
        }

        this.isInit = true; 
    }

    public void SetTabItem(int index)
    {
        if (isInit == false)
            InitObjectLink();

        // The argument is a guide row id, not a list index.
        TableDataGradeGuide tableData =  TableManager.instance.tableDataGradeGuide.GetData(index);

        lbl_tabName.text = CommonMethod.GetLocalText(tableData.tab_localize_id);
        tab_group_id = tableData.group_id;
        id = tableData.id;

        // Only the row with id 1 switches its toggle on, so that tab starts selected.
        if (index == 1)
        {
            toggle_tab.value = true;
        }
    }

    public void SetTabInfoItem(int index)
    {
        if (isInit == false)
            InitObjectLink();

        TableDataGradeGuide tableData = TableManager.instance.tableDataGradeGuide.GetData(index);

        lbl_info.text = CommonMethod.GetLocalText(tableData.desc_localize_id);

        tab_group_id = tableData.group_id;
        id = tableData.id;

        // Stored so OnClick_InfoButton knows which screen this entry leads to.
        goPageType = (GoPageType)tableData.page_type;
    }

    public void OnClick_Tab()
    {
        // The category and index match the event object UI_GradeGuide registers in Awake, whose
        // handler reads param as the group id to show.
        EventManager.Event _event = EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)EventManager.EVENT_CATEGORY.TYPE_SUPPORT, (int)EventManager.EVENT_INDEX_SUPPORT.GRADE_GUIDE_SETINFO_SCROLLVIEW, EventManager.eEventDisseminate.None);
        _event.event_param.param = tab_group_id;
    }

    public void OnClick_InfoButton()
    {
        // Checked cases close the guide through the check helper only when the level is met; a
        // failed check shows a notice and leaves the guide open. NONE and unmatched values do
        // nothing.
        switch ((GoPageType)goPageType)
        {
            case GoPageType.STORY:
                if (CheckDungeonOpenLevel(SingleDungeonType.STORY))
                    UI_Shortcut_MMO.instance.OnClickStory();

                break;
            case GoPageType.MINE:
                if (CheckDungeonOpenLevel(SingleDungeonType.MINE))
                    UI_Shortcut_MMO.instance.OnClickMine(); 
                break;
            case GoPageType.MAKEITEM:
                SupportManager.instance.CloseUI((int)UI_POPUP_STATE.GRADE_GUIDE);
                SupportManager.instance.OpenMakeItem(0);
                break;
            case GoPageType.COLLECTIONBOOK:
                if (CheckContentsOpenLevel((int)TABLE_DataType.MAINCATEGORYTYPE.COLLECTIONBOOK))
                    SupportManager.instance.CollectionBookOpen();
                break;
            case GoPageType.DAYDUNGEON:
                if (CheckDungeonOpenLevel(SingleDungeonType.DAYDUNGEON))
                    UI_Shortcut_MMO.instance.OnClickWayOfTraning();
                break;
            case GoPageType.MUTU:
                if (CheckDungeonOpenLevel(SingleDungeonType.HEROCOMBAT))
                    UI_Shortcut_MMO.instance.OnClickProminenceHell();
                break;
            case GoPageType.PVP:
                if (CheckDungeonOpenLevel(SingleDungeonType.PVP))
                    UI_Shortcut_MMO.instance.OnClickPvp();
                break;
            case GoPageType.MARKET:
                if (CheckContentsOpenLevel((int)TABLE_DataType.MAINCATEGORYTYPE.MARKET))
                    SupportManager.instance.MarketOpen();
                break;
            case GoPageType.WORLDPORTAL:
                // Opens a cost confirmation with the row's ticket item and amount;
                // GoWorldMapPortal runs on confirm, and no cancel callback is given.
                TableDataGradeGuide _guideInfo = TableManager.instance.tableDataGradeGuide.GetData(id);
                CommonMethod.CreateEventOpenPopupTwoButtonCost(CommonMethod.GetLocalText("IDS_System_Chat_Notice_001")
                    ,CommonMethod.GetLocalText("IDS_Quest_DirectMove")
                    ,_guideInfo.move_ticket_value
                    ,_guideInfo.move_ticket_id
                    ,CommonMethod.GetLocalText("IDS_QuestInfo_Title_DirectMove")
                    ,GoWorldMapPortal 
                    ,null 
                    ,UI_Common.CostType.MATERIALITEM ,false);
                break;
            case GoPageType.INVEN:
                SupportManager.instance.CloseUI((int)UI_POPUP_STATE.GRADE_GUIDE);
                SupportManager.instance.OpenCharManagement(ItemCategory.NONE, ItemSortType.NONE);
                break;
            case GoPageType.STORE:
                SupportManager.instance.CloseUI((int)UI_POPUP_STATE.GRADE_GUIDE);
                SupportManager.instance.OpenShop();
                break;
            case GoPageType.SKILL:
                SupportManager.instance.CloseUI((int)UI_POPUP_STATE.GRADE_GUIDE);
                UI_SkillManagement.instance.OpenSkillManagement(SKILLTAB.Active);
                break;
            case GoPageType.SINGLEDUNGRON:
                SupportManager.instance.CloseUI((int)UI_POPUP_STATE.GRADE_GUIDE);
                // The guide is closed before GoDungeon runs, so it stays closed even when
                // GoDungeon stops for battle state.
                GoDungeon();
                break;
            case GoPageType.JOBUPGRADE:
                SupportManager.instance.CloseUI((int)UI_POPUP_STATE.GRADE_GUIDE);
                SupportManager.instance.OpenUpgradeClass();
                break;
            case GoPageType.NICKTITLE:
                if (CheckContentsOpenLevel((int)TABLE_DataType.MAINCATEGORYTYPE.NICKTITLE))
                    SupportManager.instance.OpenNickNameTitle();
                break;
        }
    }

    void GoDungeon()
    {
        // Without a field manager the battle check is skipped and the dungeon popup opens
        // directly.
        if (WorldMap_FieldManager.instance != null)
        {
            WorldMap_PC_Controller pc = WorldMap_FieldManager.instance.GetLocalPlayerController();
            if (pc.IsBattleState == true)
            {
                pc.BattleStateMessage((Int32)MMO.Message.PC_BATTLE_STATE_TYPE.BATTLE_STATE_POPUP_DUNGEON);
                return;
            }
        }

        UI_WorldMap.instance.FadeOUT_MainCategory();
        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.SINGLE_DUNGEON, new EventDelegate(UI_SingleDungeon.instance.CloseEvent));

        // Outside support mode the chat UI is stopped and the quest alarm is closed.
        if (!SupportManager.instance.IsSupport())
        {
            if (UI_Chatting.instance)
                UI_Chatting.instance.StopChat_UI();

            if (UI_QuestAlarm_Over.instance)
                UI_QuestAlarm_Over.instance.OnClicked_Close();
        }
    }

    private void GoWorldMapPortal()
    {
        // Re-reads the row by id on confirm. For example, a row that needs 2 tickets while the
        // player holds 1 shows the not-enough-ticket notice and moves nothing.
        TableDataGradeGuide _info = TableManager.instance.tableDataGradeGuide.GetData(id);
        
        if (_info.move_ticket_value > SupportManager.instance.GetTicketCount())
        {
            string bodyStr = CommonMethod.GetLocalText("IDS_Grade_Guide_NotMove");
            string titleStr = CommonMethod.GetLocalText("IDS_Grade_Guide_NotMove_Ticket");
            CommonMethod.CreateEventOpenTitlePopup_OneBtn(titleStr, bodyStr);
            return;
        }

        // The move request uses the field protocol in the field scene and the lobby protocol in
        // the four lobby-type scenes; other scene types send nothing, but the guide still closes
        // and navigation still stops.
        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.FIELD:
                WorldMap_PacketManager.instance.SendPacket(new Request_DirectMove(WorldMap_CM_Protocol.FIELD_CM_ACTION_DIRECTMOVE , _info.baseMapObject_id));
                break;
            case E_SceneType.PRIVATELOBBY:
            case E_SceneType.LOBBY:
            case E_SceneType.GUILDLOBBY:
            case E_SceneType.BASE:
                WorldMap_PacketManager.instance.SendPacket(new Request_DirectMove(WorldMap_CM_Protocol.LOBBY_CM_MAP_DIRECTMOVE , _info.baseMapObject_id));
                break;
        }

        SupportManager.instance.CloseUI((int)UI_POPUP_STATE.GRADE_GUIDE);
        QuestGuideManager.instance.Naigation_Stop();
    }

    bool CheckContentsOpenLevel(int index)
    {
        TableDataUIMainCategory mainDB = TableManager.instance.tableDataUIMainCategory.GetData(index);
        // A missing category row blocks the move without any notice.
        if (mainDB == null)
            return false;

        // Example: level 29 against unlockLevel 30 shows the level notice and returns false; level
        // 30 passes.
        if (NetworkData.UserInfo.instance.Character.Level < mainDB.unlockLevel)
        {
            string bodyStr = CommonMethod.GetLocalText("IDS_Grade_Guide_NotMove");
            string titleStr = CommonMethod.GetLocalText("IDS_Grade_Guide_NotMove_Level");
            CommonMethod.CreateEventOpenTitlePopup_OneBtn(titleStr, bodyStr);
            return false;
        }

        // On success the guide popup is closed here, so callers open their target right after.
        SupportManager.instance.CloseUI((int)UI_POPUP_STATE.GRADE_GUIDE);

        return true;
    }

    bool CheckDungeonOpenLevel(SingleDungeonType type)
    {
        int openLevel = 0; 

        // Takes openValue from the first dungeon row of the given type.
        for (int i = 0; i < TableManager.instance.tableDataSingleDungeon.GetCount(); i++)
        {
            TableDataSingleDungeon info = TableManager.instance.tableDataSingleDungeon.GetDataByIndex(i);
            if (info.type == (int)type)
            {
                openLevel = info.openValue;
                break;
            }
        }

        // If no row matches, openLevel stays 0 and every level passes.
        if (NetworkData.UserInfo.instance.Character.Level < openLevel)
        {
            string bodyStr = CommonMethod.GetLocalText("IDS_Grade_Guide_NotMove");
            string titleStr = CommonMethod.GetLocalText("IDS_Grade_Guide_NotMove_Level");
            CommonMethod.CreateEventOpenTitlePopup_OneBtn(titleStr, bodyStr);
            return false;
        }

        SupportManager.instance.CloseUI((int)UI_POPUP_STATE.GRADE_GUIDE);

        return true;
    }
}
