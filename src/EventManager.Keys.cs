/// <summary>
/// The event keys that the screens hand to CreateEventObject and CreateEventRegister (main key and
/// sub key). The screens name the same key under several names; every name of this file, and of
/// EventID, EventFeature, EVENT_GROUP, GLOBALEVENT, EventTable and EventDefine, has one number
/// for the same word (case and underscores aside), so a sender and a receiver that use the same
/// word meet. Keys passed without a cast are int constants, the others enums.
/// </summary>
public partial class EventManager
{
    public enum EVENT
    {
        UI = 16,
    }

    public enum EVENT_CATEGORY
    {
        TYPE_SUPPORT = 293,
    }

    public enum EVENT_INDEX_SUPPORT
    {
        GRADE_GUIDE_SETINFO_SCROLLVIEW = 126,
    }

    public static class EVENT_TYPE
    {
        public const int UI = 16;
    }

    public enum EVENT_UI
    {
        USERINFO_REGISTERBUFFICON = 22,
    }

    public enum E_Type
    {
        UI = EventType.TOOLTIP,    // the option popup's main key: CommonMethod opens and closes it under EventType.TOOLTIP
    }

    public static class EventCategory
    {
        public const int CATEGORY_TOUCH = 29;
    }

    public static class EventDistributor
    {
        public const int GuildScrollItem = 5;    // the guild screen (eEventLocalObject.GuildManager), which the guild screen's other side names
    }

    // SupportManager's first-check receiver (the UI stack's first clean-up): it meets UI_Common's UIFirstInitCheck
    // tooltip event, in UI_Common's Default state; until it does, SupportManager.CloseUI closes nothing.
    public enum EventFuncType
    {
        FUNC_UI_COMMON_FIRST_CHECK = (int)UI_Common.CommonState.Default,
    }

    public static class EventGroup
    {
        public const int Local = 207;
    }

    public enum EventHandlerID
    {
        ID_NULL = (int)UI_Common.CommonEvent.UIFirstInitCheck,
    }

    public enum EventID
    {
        // The popups' keys under POPUP_BLOCK (= EventType.TOOLTIP) are the CommonEvent ids that CommonMethod sends them.
        CONTENT_CLOSE_POPUP_SIMPLE_ITEM = (int)UI_Common.CommonEvent.ClosePopup_SimpleItem,
        CONTENT_CLOSE_POPUP_STAGESTART = (int)UI_Common.CommonEvent.ClosePopup_StageStart,
        CONTENT_CLOSE_POPUP_TWO_BTN = (int)UI_Common.CommonEvent.ClosePopupTwoBtn,
        CONTENT_CLOSE_POPUP_TWO_BTN_COST = (int)UI_Common.CommonEvent.ClosePopup_TwoButton_Cost,
        CONTENT_CLOSE_POPUP_UNLOCK = (int)UI_Common.CommonEvent.ClosePopupUnlockPush,
        CONTENT_OPEN_PANEL_UNLOCK = 48,
        CONTENT_OPEN_POPUP_SIMPLE_ITEM = (int)UI_Common.CommonEvent.OpenPopup_SimpleItem,
        CONTENT_OPEN_POPUP_STAGESTART = (int)UI_Common.CommonEvent.OpenPopup_StageStart,
        CONTENT_OPEN_POPUP_TWO_BTN = (int)UI_Common.CommonEvent.OpenPopupTwoBtn,
        CONTENT_OPEN_POPUP_TWO_BTN_COST = (int)UI_Common.CommonEvent.OpenPopup_TwoButton_Cost,
        CONTENT_OPEN_POPUP_UNLOCK = (int)UI_Common.CommonEvent.OpenPopupUnlockPush,
    }

    public static class EventReceiver
    {
        public const int GuildScrollItem = 145;
        public const int GuildScrollItem_Button_ApproveJoin = 39;    // UI_GuildManager.GuildEvent.ClickedApproveJoinButton, which the guild screen's other side names
        public const int GuildScrollItem_Button_Demotion = 11;    // UI_GuildManager.GuildEvent.ClickedDemotionButton, which the guild screen's other side names
        public const int GuildScrollItem_Button_Deportation = 10;    // UI_GuildManager.GuildEvent.ClickedDeportationButton, which the guild screen's other side names
        public const int GuildScrollItem_Button_Mandate = 13;    // UI_GuildManager.GuildEvent.ClickedMandateButton, which the guild screen's other side names
        public const int GuildScrollItem_Button_Promotion = 12;    // UI_GuildManager.GuildEvent.ClickedPromotionButton, which the guild screen's other side names
        public const int GuildScrollItem_Button_RejectJoin = 38;    // UI_GuildManager.GuildEvent.ClickedRejectJoinButton, which the guild screen's other side names
        public const int GuildScrollItem_Button_ShowDetail = 9;    // UI_GuildManager.GuildEvent.ClickedShowDetailButton, which the guild screen's other side names
        public const int GuildScrollItem_UpdateScrollView = 4;    // UI_GuildManager.GuildEvent.UpdateScrollView, which the guild screen's other side names
    }

    public enum EventReceiverType
    {
        ES_SUPPORT = EventType.TOOLTIP,
    }

    public static class EventType
    {
        public const int ET_OUTGAME = 26;    // the make-item screen's main key, as WorldMapLobby raises its replies: (26, 130/132)
        public const int Event_UI = 120;
        public const int OnSmithyEvent = 234;
        public const int SealedMemory = 83; // the sealed memory's panels and its manager's EVENT_GROUP.EventGroup_SealedMemory: one key
        // The main key of the tooltip and popup events: 3, as their receivers (UI_Rank_Board, UI_Count) register it
        // with a CommonEvent id.
        public const int TOOLTIP = 3;
        public const int TOOLTIP_EXCEPTION = 289;
        // The start-up notices' next step (CreateEventImplementNextBeginingNotice): 23, the key its one receiver,
        // BeginingNoticeManager, registers with ImplementNextBeginingNotice.
        public const int TUTORIAL = 23;
    }

    public enum EventTypeCharacter
    {
        RegisetShowRevivalCountDown = 8,
    }

    public enum EventTypeIngameUI
    {
        SetActiveScore = 10,
        SetLocalPlayerAlpha = 18,    // InGameManager.InGameEvent.SetUIAlpha
        SetThemes = 16,    // InGameManager.InGameEvent.SetStageInfo
    }

    // The panels' names of UI_SealedMemoryManager.SealedMemoryEvent (the events its manager raises and hears): its numbers.
    public enum EventType_SealedMemory
    {
        EVENT_MEMORY_CLICKED_SELECT_THEME = 4,
        EVENT_MEMORY_CLICKED_THEME_REWARD = 5,
        EVENT_MEMORY_INIT = 0,
        EVENT_MEMORY_ON_CLICKED_THEME_STAGE = 6,
        EVENT_MEMORY_PANEL_REWARD_CLOSE = 10,
        EVENT_MEMORY_PANEL_REWARD_OPEN = 9,
        EVENT_MEMORY_PANEL_STAGE_LIST_UPDATE = 1,
        EVENT_MEMORY_PANEL_UPDATE = 2,
        EVENT_MEMORY_REWARD_CLOSE_BUTTON = 11,
        EVENT_MEMORY_REWARD_USING_BUTTON = 12,
        EVENT_MEMORY_SELECTED_THEME = 3,
        EVENT_MEMORY_STAGE_RESULT_CLEAR_BEGIN = 14,
        EVENT_MEMORY_STAGE_RESULT_CLEAR_END = 17,
        EVENT_MEMORY_STAGE_RESULT_OPEN_BEGIN = 15,
        EVENT_MEMORY_STAGE_RESULT_OPEN_END = 18,
        EVENT_MEMORY_STAGE_RESULT_REWARD_END = 16,
        EVENT_MEMORY_STAGE_REWARD_BEGIN = 13,
    }

    public enum ID
    {
        OPEN_EXCEPTION_TUTORIAL = EventType.TOOLTIP_EXCEPTION,    // QuestGuideManager's key: CommonMethod raises the tutorial exception under it
    }

    // The back key in a stage (SupportManager.Exit): the stage's pause (its give-up choice), or with the result open its exit.
    public static class InGame_UI
    {
        public const int Single_D_Exit = (int)InGameManager.InGameEvent.ClickedButtonExit;
        public const int Single_D_Quit = (int)InGameManager.InGameEvent.ClickedButtonPause;
    }

    public enum Order
    {
        HUD_UI_MANAGER = 179,
        HUD_UI_MANAGER_Character_Rune = 180,
        HUD_UI_MANAGER_Character_Rune_Clicked = 181,
        HUD_UI_MANAGER_Character_Rune_Select = 182,
        HUD_UI_MANAGER_Character_Skill = 183,
        HUD_UI_MANAGER_Character_Skill_Clicked = 184,
        HUD_UI_MANAGER_Character_Skill_Init = 185,
        HUD_UI_MANAGER_Character_Skill_Select = 186,
        HUD_UI_MANAGER_Rune_Clicked = 187,
        HUD_UI_MANAGER_Skill_Clicked = 188,
    }

    public enum OutGameEvent
    {
        OE_OPEN_BIG_UI = 228,
        OE_OPEN_DETAIL_INFO_POPUP = 229,
        OE_REMOVE_RESTORE_ITEM = 230,
    }

    public static class PopupArea
    {
        public const int VisibleSmithUI = 369;
    }

    // The in-game manager's main key: 11, under which the stage's finish (Event_Stage_Finish) and the heroes' strikes raise theirs.
    public enum RootEventObject
    {
        InGame = 11,
    }

    public enum SCENE_EVENT_ID
    {
        ON_CLOSE = 231,
        ON_OPEN = 233,
    }

    public enum SmithyEvent
    {
        ItemProduceStart = 3,
        ItemProduceEnd = 204,
        ItemProduceForce = 205,
    }

    public enum SmithyEventType
    {
        ItemClick = 1,
        ItemProduceFail = 2,
        ItemProduceStart = 3,
        ItemUpdate = 4,
        MainMaterialScrollViewSet = 6,
        MainMaterialSelectItem = 7,
        SelectItemType = 9,
        Start = 14,
        TryUpdateSmithyItemSlot = 15,
    }

    public enum UIType
    {
        Store = 12,    // UI_StoreManager's events: the store's panels and WorldMapLobby raise them (12, StoreEvent)
    }

    public enum UIWindowEvent
    {
        UIEvent_EventBoardDepth0 = (int)UI_Common.CommonEvent.SelectEventBoard,    // the depth tab's pick: what UI_EventBoard hears as EVENTBOARD_SELECT_DEPTH
    }

    public enum UI_EVENT_ID
    {
        HERO_PANEL_CLOSE_RUNE_SKILLINFO = 177,
        HERO_PANEL_OPEN_RUNE_SKILLINFO = 178,
    }

    public enum eCategory
    {
        clientLogic = 34,
    }

    public static class eClientEvent
    {
        public const int ONE_STRING = EventType.TOOLTIP;    // the rank board's tabs: UI_Common's key, where UI_Rank_Board hears them
    }

    public enum eCommand
    {
        E_CMD_TOWEROFORDEAL = 13,    // UI_TowerOfOrdealManager.GROUP.MAIN
    }

    public enum eEvenType
    {
        Parent_Control = 246,
        UIObject = 343,
    }

    public static class eEvent
    {
        // The detailed user info popup's close and open: the CommonEvent ids that CommonMethod sends under EventType.TOOLTIP.
        public const int USER_INFO_DETAIL_CLOSE = (int)UI_Common.CommonEvent.ClosePopup_UserInfo_Detail;
        public const int USER_INFO_DETAIL_OPEN = (int)UI_Common.CommonEvent.OpenPopup_UserInfo_Detail;
        public const int EVENT_MARKET_BUY_ITEM_REQUEST = 119;    // the market rows' events: eEventNetWork.Market_BuyItem (main key eEventType.EventType_World)
        public const int EVENT_MARKET_CATEGORY_ITEM_BUY = 114;    // Market_SearchCategoryReq
        public const int EVENT_MARKET_CATEGORY_LIST_ITEM = 112;    // Market_CategoryListItemClick
        public const int EVENT_MARKET_ITEM_INFO = 113;    // Market_IteminfoPopup
        public const int EVENT_MARKET_LIST_ITEM_SOLD = 125;    // Market_SoldItemReq
        public const int EVENT_MARKET_LIST_ITEM_SUB = 123;    // Market_UnRegisterReq
        public const int NOTICE = 19;    // the red dots' main key, as WorldMapLobby and UI_NickNameTitle raise them (19, 11) and (19, 8)
        public const int OTHER_CHAR_COL__AUTO_FALSE = 242;
        public const int OTHER_CHAR_COL__STORY = 243;
        public const int STORE_MISSION_BUTTON = 12;    // the store's events (UIType.Store)
        public const int STORE_MISSION_TAP = 12;    // the store's events (UIType.Store)
    }

    public enum eEventBeHaveClass
    {
        // The state the detailed user info popup hears UI_Common's events in: UI_Common's one state, Default.
        UI = UI_Common.CommonState.Default,
    }

    public static class eEventCategory
    {
        public const int UI = 11;    // the in-game manager's events (EventManager.Event.InGame)
        public const int Fieled = 19;
        public const int InGameUI = 5;    // the guild screen (eEventLocalObject.GuildManager), which the guild screen's other side names
    }

    public enum eEventChannel
    {
        GUILD_MEMBER_UPDATE = 142,
        NAME_CHANGE_SUCCESS = (int)UI_Common.CommonEvent.NameChangeSuccess,    // 192, under EventType.TOOLTIP: the key WorldMapLobby raises the renames' replies with (3, 192)
        // The popups' open and close: the CommonEvent ids that CommonMethod sends under EventType.TOOLTIP.
        UI_POPUP_ATTANDANCE_CLOSE = (int)UI_Common.CommonEvent.CloseAttendance,
        UI_POPUP_ATTANDANCE_OPEN = (int)UI_Common.CommonEvent.OpenAttendance,
        UI_POPUP_EVENT_CLOSE = (int)UI_Common.CommonEvent.ClosePopupEvent,
        UI_POPUP_EVENT_OPEN = (int)UI_Common.CommonEvent.OpenPopupEvent,
        UI_POPUP_VICTORY_CLOSE = (int)UI_Common.CommonEvent.ClosePopup_Victory,
        UI_POPUP_VICTORY_OPEN = (int)UI_Common.CommonEvent.OpenPopup_Victory,
    }

    public enum eEventClassification
    {
        OUT_GAME = EventType.TOOLTIP,    // the main key under which CommonMethod and UI_Common send the direct get item and immediately equip popups' events
    }

    public static class eEventEntry
    {
        public const int COMMON_UPDATE_RENDER_VIEW = 4;    // UI_GuildManager.GuildEvent.UpdateScrollView, which the guild screen's other side names
        public const int GUILD_CREATE_GUILD_CLICKED_CLOSE = 88;    // UI_GuildManager.GuildEvent.ClickedCreateGuildPanelCloseButton, which the guild screen's other side names
        public const int GUILD_CREATE_GUILD_CLICKED_CREATE_GUILD = 33;    // UI_GuildManager.GuildEvent.ClickedCreateGuildButton, which the guild screen's other side names
        public const int GUILD_CREATE_GUILD_INFO_REFRESH = 31;    // UI_GuildManager.GuildEvent.SetCreateGuildPanelInfo, which the guild screen's other side names
        public const int GUILD_CREATE_GUILD_INPUT_NAME = 32;    // UI_GuildManager.GuildEvent.InputGuildName, which the guild screen's other side names
        public const int GUILD_CREATE_GUILD_INPUT_NOTICE = 45;    // UI_GuildManager.GuildEvent.InputNotice, which the guild screen's other side names
        public const int GUILD_DETAIL_INFO_CLICKED_APPLY_JOIN = 65;    // UI_GuildManager.GuildEvent.ClickedGuildDetailInfoApplyJoinButton, which the guild screen's other side names
        public const int GUILD_DETAIL_INFO_CLICKED_CLOSE = 63;    // UI_GuildManager.GuildEvent.ClickedGuildDetailInfoCloseButton, which the guild screen's other side names
        public const int GUILD_DETAIL_INFO_CLICKED_REGISTER_ENJOY_SEARCH = 64;    // UI_GuildManager.GuildEvent.ClickedGuildRegisterEnjoySearchButton, which the guild screen's other side names
        public const int GUILD_OPEN_SELECT_GUILD_ICON = 83;    // UI_GuildManager.GuildEvent.ClickedSelectGuildIconPanelOpenButton, which the guild screen's other side names
        public const int GUILD_SEARCH_REFRESH_LIST_ENJOY = 75;    // UI_GuildManager.GuildEvent.SetEnjoySearchPanel, which the guild screen's other side names
        public const int GUILD_SELECT_OPTION_CLICKED_BUTTON = 61;    // UI_GuildManager.GuildEvent.ChangeSearchOption, which the guild screen's other side names
        public const int GUILD_SELECT_OPTION_REFRESH = 60;    // UI_GuildManager.GuildEvent.SetSearchOptionPanel, which the guild screen's other side names
        public const int GUILD_SET_PANEL_FOR_TYPE = 68;    // UI_GuildManager.GuildEvent.SetGuildDetailInfo, which the guild screen's other side names
        public const int POPUP_OPEN = 251;
        public const int REFRESH_VIEW = 2;    // UI_GuildManager.GuildEvent.Refresh, which the guild screen's other side names
    }

    public enum eEventEventObject
    {
        INGAME_PLAY_ALPHA = 18,    // InGameManager.InGameEvent.SetUIAlpha
        INGAME = 11,
        INGAME_CONVERSATION = 196,
        INGAME_CONVERSATION_CLOSE = 197,
    }

    public enum eEventFunction
    {
        EVENT_COMMON = 82,
        STORE_INIT = 282,
        STORE_INIT_VIEW_ITEM = 2,    // as the mission store's type 1 and 2 lists hear it: (12, 2)
        STORE_RECIEVE_MISSION_GIFT = 4,    // UI_StoreManager's ClickedMissionStoreItemButton: (12, 4)
    }

    // The guild screen's events (UI_GuildManager.GuildEvent) under the names its panels use.
    public static class eEventGlobalType
    {
        public const int ClickCancelApplingGuild = 19;    // UI_GuildManager.GuildEvent.ClickedCancelApplingGuild
        public const int ClickGuildCheckToEnterWarButton = 23;    // UI_GuildManager.GuildEvent.ClickedCheckToEnterWarButton
        public const int ClickGuildDropOutButton = 22;    // UI_GuildManager.GuildEvent.ClickedGuildDropOutButton
        public const int ClickSendMessageToAllButton = 21;    // UI_GuildManager.GuildEvent.ClickedSendMessageToAllButton
        public const int CloseGuildSearchOption = 82;    // UI_GuildManager.GuildEvent.ClickedSearchOptionPanelCloseButton
        public const int CloseSelectGuildIcon = 84;    // UI_GuildManager.GuildEvent.ClickedSelectGuildIconPanelCloseButton
        public const int CreateGuild = 87;    // UI_GuildManager.GuildEvent.ClickedCreateGuildPanelOpenButton, which the guild screen's other side names
        public const int GuildApprovalType = 90;    // UI_GuildManager.GuildEvent.MMO_Guild_Approval_Exist_Info
        public const int Refresh = 2;    // UI_GuildManager.GuildEvent.Refresh
        public const int ResultSelectGuildIcon = 47;    // UI_GuildManager.GuildEvent.ClickedResultInSelectGuildIconPanel
        public const int SetEnterWar = 26;    // UI_GuildManager.GuildEvent.SetEnterWar
        public const int SetGuildName = 30;    // UI_GuildManager.GuildEvent.SetGuildName
        public const int SetNoMyGuildInfo = 18;    // UI_GuildManager.GuildEvent.SetNoGuildInfo
        public const int SetPanel = 20;    // UI_GuildManager.GuildEvent.SetGuildInfo
        public const int SetSelectGuildIcon = 46;    // UI_GuildManager.GuildEvent.SetSelectGuildIconPanel
        public const int ShowGuildManagement = 85;    // UI_GuildManager.GuildEvent.ClickedSelectGuildManagementPanelOpenButton, which the guild screen's other side names
        public const int UpdateGuildInfo = 5;    // UI_GuildManager.GuildEvent.UpdateGuildInfo
        public const int UpdateScrollView = 4;    // UI_GuildManager.GuildEvent.UpdateScrollView
    }

    public enum eEventGroup
    {
        Smithy = 13,
        // The main key of the windows that CommonMethod opens and closes under EventType.TOOLTIP (the random boss's panel).
        WINDOW = EventType.TOOLTIP,
    }

    public enum eEventID
    {
        // The event board's events: the CommonEvent ids that CommonMethod's senders raise under EventType.TOOLTIP.
        EVENTBOARD_CHANGE_DAY = (int)UI_Common.CommonEvent.ChangeSelectDayEventBoard,
        EVENTBOARD_CHANGE_INFO = (int)UI_Common.CommonEvent.ChangeInfoEventBoard,
        EVENTBOARD_CLOSE = (int)UI_Common.CommonEvent.CloseEventBoard,
        EVENTBOARD_CLOSE_BEGIN_UPDATE = (int)UI_Common.CommonEvent.CloseFirstUpdate,
        EVENTBOARD_COMPLETE = (int)UI_Common.CommonEvent.CompleteInfoEventBoard,
        EVENTBOARD_OPEN = (int)UI_Common.CommonEvent.OpenEventBoard,
        EVENTBOARD_OPEN_BEGIN_UPDATE = (int)UI_Common.CommonEvent.OpenFirstUpdate,
        EVENTBOARD_SELECT_DEPTH = (int)UI_Common.CommonEvent.SelectEventBoard,
        EVENTBOARD_TABLE_INFO = (int)UI_Common.CommonEvent.InitTableEventBoard,
        EVENTBOARD_UPDATE_INFO = (int)UI_Common.CommonEvent.UpdateInfoEventBoard,
        EVENTBOARD_UPDATE_SERVERINFO = (int)UI_Common.CommonEvent.ChangeInfoServerKill,
        // The achievement and combat power panels: the CommonEvent ids that CommonMethod sends under EventType.TOOLTIP.
        WINDOW_ACHIEVEMENT_CLOSE = (int)UI_Common.CommonEvent.CloseAchievement,
        WINDOW_ACHIEVEMENT_OPEN = (int)UI_Common.CommonEvent.OpenAchievement,
        WINDOW_COMBATPOWER_APPEAR = (int)UI_Common.CommonEvent.OpenCombatPowerIncrease,
        WINDOW_COMBATPOWER_CLOSE = (int)UI_Common.CommonEvent.CloseCombatPowerIncrease,
        // The system notice's close and open: the CommonEvent ids that CommonMethod sends under EventType.TOOLTIP.
        WINDOW_NOTICE_CLOSE = (int)UI_Common.CommonEvent.CloseSystemNotice,
        WINDOW_NOTICE_CLOSE_1 = (int)UI_Common.CommonEvent.CloseCenterNotice,    // the centre notice (CommonMethod's OPEN_/CLOSE_CENTER_NOTICE)
        WINDOW_NOTICE_OPEN = (int)UI_Common.CommonEvent.OpenSystemNotice,
        WINDOW_NOTICE_OPEN_1 = (int)UI_Common.CommonEvent.OpenCenterNotice,
        // The random boss panel's close and open: the CommonEvent ids that CommonMethod sends under EventType.TOOLTIP.
        WINDOW_RANDOMBOSS_CLOSE = (int)UI_Common.CommonEvent.CloseTooltip_RandomBossShow,
        WINDOW_RANDOMBOSS_OPEN = (int)UI_Common.CommonEvent.OpenTooltip_RandomBossShow,
    }

    public enum eEventIndexer
    {
        UI3_GuildStrengthManagementPanel = 7,    // the guild strength panel's main key, as its scroll items and close button raise it (7)
    }

    public enum eEventKind
    {
        EVENT_UI = EventType.TOOLTIP,    // the event board's main key: the tooltip key its senders (CommonMethod) use
    }

    public enum eEventLayerType
    {
        Layer3 = EventType.TOOLTIP,    // the common popups' main key (defeat, combine result, level-up, item detail), as CommonMethod raises them
    }

    public static class eEventLocalObject
    {
        public const int GuildManager = 5;     // UI_GuildManager's event group
    }

    public enum eEventMode
    {
        AI_MODE = 2,    // UI_GuildManager.GuildEvent.Refresh, which the guild screen's other side names
        GUILD_CLOSE_MEMBER_DETAIL_PANEL = 79,    // UI_GuildManager.GuildEvent.ClickedMemberInfoCloseButton, which the guild screen's other side names
        GUILD_INPUT_SEARCH_KEYWORD = 57,    // UI_GuildManager.GuildEvent.InputGuildSearchName, which the guild screen's other side names
        GUILD_JOIN_APPROVED = 90,    // UI_GuildManager.GuildEvent.MMO_Guild_Approval_Exist_Info, which the guild screen's other side names
        GUILD_MANAGEMENT_CLOSE = 86,    // UI_GuildManager.GuildEvent.ClickedSelectGuildManagementPanelCloseButton, which the guild screen's other side names
        GUILD_OPEN_SELECT_GUILD_ICON = 83,    // UI_GuildManager.GuildEvent.ClickedSelectGuildIconPanelOpenButton, which the guild screen's other side names
        GUILD_SAVE_SETING_AND_CLOSE = 42,    // UI_GuildManager.GuildEvent.ClickedSaveGuildInfo, which the guild screen's other side names
        GUILD_SEARCH_FINISH_SCROLLING = 56,    // UI_GuildManager.GuildEvent.FinishScrollingSearch, which the guild screen's other side names
        GUILD_SEARCH_FOR = 54,    // UI_GuildManager.GuildEvent.ClickedSearchButton, which the guild screen's other side names
        GUILD_SEARCH_OPTION_TEXT = 81,    // UI_GuildManager.GuildEvent.ClickedSearchOptionPanelOpenButton, which the guild screen's other side names
        GUILD_SEARCH_REACH_SCROLL_END_POINT = 55,    // UI_GuildManager.GuildEvent.ScrollViewReachEndPoint, which the guild screen's other side names
        GUILD_SET_MANAGEMENT_PANEL = 36,    // UI_GuildManager.GuildEvent.SetGuildManagementPanel, which the guild screen's other side names
        GUILD_SET_MANAGEMENT_PANEL_BY_CACHE = 37,    // UI_GuildManager.GuildEvent.SetGuildManagementPanelByCacheInfo, which the guild screen's other side names
        GUILD_SET_SEARCH_PANEL = 52,    // UI_GuildManager.GuildEvent.SetSearchGuildPanel, which the guild screen's other side names
        GUILD_UI_MESSAGE_INPUT = 45,    // UI_GuildManager.GuildEvent.InputNotice, which the guild screen's other side names
        GUILD_UPDATE_GUILD_INFO = 5,    // UI_GuildManager.GuildEvent.UpdateGuildInfo, which the guild screen's other side names
        GUILD_UPDATE_MEMBER_BUTTON = 91,    // UI_GuildManager.GuildEvent.GuildMemberListButtonChange, which the guild screen's other side names
        GUILD_UPDATE_SCROLLVIEW = 4,    // UI_GuildManager.GuildEvent.UpdateScrollView, which the guild screen's other side names
        GUILD_UPDATE_SEARCH_PANEL = 53,    // UI_GuildManager.GuildEvent.UpdateSearchGuildPanel, which the guild screen's other side names
        GUILD_USER_DATA = 78,    // UI_GuildManager.GuildEvent.SetMemberDetailInfoPanel, which the guild screen's other side names
    }

    public enum eEventModule_Connect
    {
        UI = 11,    // EventManager.Event.InGame
    }

    public enum eEventMsgID_Parent_Control
    {
        UI_Panel_GuildInfo_Message_MemberList = 349,
        UI_Panel_GuildInfo_Message_OnUpdateScrollView = 350,
    }

    public enum eEventMsgID_UIObject
    {
        UI_PanelGuildInfo_ClickDemotion = 344,
        UI_PanelGuildInfo_ClickDeportation = 345,
        UI_PanelGuildInfo_ClickedApproveJoin = 346,
        UI_PanelGuildInfo_ClickedRejectJoin = 347,
        UI_PanelGuildInfo_ClickPromotion = 348,
        UI_PanelGuildInfo_ScrollItem_Clicked = 351,
        UI_PanelGuildInfo_ShowDetail = 352,
    }

    public enum eEventNetWork
    {
        GameStart_MarketClose = 127,
        Market_BuyItem = 119,
        Market_BuyItemSuccess = 120,
        Market_CategoryListItemClick = 112,
        Market_IteminfoPopup = 113,
        Market_RegisterSuccess = 121,
        Market_ReRegisterSuccess = 122,
        Market_SearchByNickNameSuccess = 116,
        Market_SearchCategoryReq = 114,
        Market_SearchCategorySuccess = 115,
        Market_SearchMineSellSuccess = 117,
        Market_SearchMineSoldSuccess = 118,
        Market_SelllistReset = 128,
        Market_SoldItemReq = 125,
        Market_SoldItemSucess = 126,
        Market_UnRegisterReq = 123,
        Market_UnRegisterSuccess = 124,
    }

    public enum eEventObjectCategoryAll
    {
        // The detailed user info popup's main key: EventType.TOOLTIP, under which CommonMethod sends its open and close.
        LOBBY = EventType.TOOLTIP,
    }

    public enum eEventObjectType
    {
        POPUP_BLOCK = EventType.TOOLTIP,
        POPUP_NONE_BLOCK = EventType.TOOLTIP,
    }

    // The guild war screen's panels (UI_GuildWarPanelStatus, UI_GuildWarPanelDefenceAllocate, UI_GuildWarPanelSelectGeneral)
    // name UI_GuildWarManager's events by these words: main key 8 (its UIEvent.CLASS, which also is SetDefAllocatePanel),
    // each sub key the UIEvent the panel sends or hears.
    public static class eEventPerformer
    {
        public const int GUILDWAR_MANAGER = 8;
        public const int UI_GUILD_WAR_ALLOCATE_COMPLETE = 13;    // SettingComplete
        public const int UI_GUILD_WAR_ALLOCATED_GENERAL = 19;    // MyOpenSelectGeneralPanel (the slot's index)
        public const int UI_GUILD_WAR_ALLOCATED_TOWER = 10;    // what UI_GuildWarAllocatedTower sends (8, 10)
        public const int UI_GUILD_WAR_AUTO_ALLOCATE = 14;    // AutoAllocate
        public const int UI_GUILD_WAR_FINISH = 0;    // ClickedFinishGuildWar
        public const int UI_GUILD_WAR_MANAGER = 16;    // ClickedChangeAllocateType
        public const int UI_GUILD_WAR_MERCENARY_SCROLL = 22;    // EventDescisionGeneral
        public const int UI_GUILD_WAR_MERCENARY_SCROLL_ITEM = 21;    // MyCloseSelectGeneralPanel
        public const int UI_GUILD_WAR_PANEL = 38;    // ChangeStatus
        public const int UI_GUILD_WAR_PANEL_DEFENCE = 24;    // AllocatePanelCloseButton
        public const int UI_GUILD_WAR_PANEL_DETAIL_ALLOCATED = 34;    // ClickedOpenPanel_My
        public const int UI_GUILD_WAR_PANEL_DETAIL_ALLOCATED_ENEMY = 35;    // ClickedOpenPanel_Enemy
        public const int UI_GUILD_WAR_PANEL_SELECT_GENERAL = 15;    // EventSetGeneralPanel
        public const int UI_GUILD_WAR_PANEL_STATE = 4;    // SetWarField
        public const int UI_GUILD_WAR_PANEL_STATE_SWITCH = 3;    // ChangeField
        public const int UI_GUILD_WAR_PANEL_STATE_TIME = 5;    // SetDateTime
        public const int UI_GUILD_WAR_POPUP_MERCENARY_SELECT = 15;    // EventSetGeneralPanel
        public const int UI_GUILD_WAR_REGISTERED_TOWER = 12;    // PreparedTowerClicked (the tower's index)
        public const int UI_GUILD_WAR_STATE_CHANGE = 6;    // GuildWarReady
        public const int UI_GUILD_WAR_SWITCH_GUILD = 2;    // ClickedChangeField
    }

    public enum eEventRegister
    {
        UI_INGAME = 11,    // EventManager.Event.InGame
    }

    public static class eEventRegisterType
    {
        public const int DISSEMINATE = 57;
    }

    public enum eEventState
    {
        None = 0,
    }

    public enum eEventSubType1
    {
        Game_Pause_AC_Visible_Status = 124,
    }

    public enum eEventTriggerType
    {
        DeathMonster = 55,
    }

    public static class eEventType
    {
        public const int UI = EventType.TOOLTIP;    // the notice, loading, war notice, monster advent and select-use panels hear CommonEvent ids under it, which CommonMethod sends
        public const int AREA_NAME_POPUP_OPEN = 24;
        public const int CLOSE_COMBINE_RESULT = (int)UI_Common.CommonEvent.ClosePopup_CombineResult;
        public const int CLOSE_DEFEAT_POPUP = (int)UI_Common.CommonEvent.ClosePopup_Defeat;
        public const int CLOSE_DETAILITEM_POPUP = 37;
        public const int CLOSE_LEVELUP_POPUP = (int)UI_Common.CommonEvent.ClosePopup_LevelUp;
        public const int Event = 3;    // the tooltips' main key (UI_Tooltip_TwoButton, _IconDesc, _Purple, _RandomBoss hear CommonEvent ids under it), which their senders (CommonMethod) name EventType.TOOLTIP
        public const int EVENT_GUILD = 5;    // the guild screen (eEventLocalObject.GuildManager), which the guild screen's other side names
        public const int Event_Info = EventType.TOOLTIP;    // the area name and unlock popups hear CommonEvent ids under it (UnLockNotice_EventId), which CommonMethod sends
        public const int EventType_World = 24;    // the market's events, as WorldMapLobby and UI_ItemObjectSlot raise them: (24, 112-128)
        public const int Game_Pause_AC_Visible = 123;
        public const int GUI = 127;
        public const int InGame_Play_AlphaCanvas = 11;    // EventManager.Event.InGame
        public const int InGame_Play_Info = 11;
        public const int InGame_Result_TypeB = 200;
        public const int OPEN_COMBINE_RESULT = (int)UI_Common.CommonEvent.OpenPopup_CombineResult;
        public const int OPEN_DEFEAT_POPUP = (int)UI_Common.CommonEvent.OpenPopup_Defeat;
        public const int OPEN_DETAILITEM_POPUP = 237;
        public const int OPEN_LEVELUP_POPUP = (int)UI_Common.CommonEvent.OpenPopup_LevelUp;
        public const int PLAY_COUNT_CHANGE = 248;
        // The attendance, event and victory popups listen here for the tooltip events that open them.
        public const int UI_ACTIVE = EventType.TOOLTIP;
        public const int UI_FADE_OUT = 298;
        public const int UI_InGame = EventManager.Event.InGame;    // the in-game manager's events (InGame_UI)
        public const int UI_OBJECT = 11;    // EventManager.Event.InGame
        public const int UI_PopupArea = 355;
        public const int UI_RELATION = 362;
        public const int Update = 11;    // EventManager.Event.InGame
        public const int WayOfAsceticism = 14;    // UI_WayOfAsceticismManager's events, as the manager registers them
    }

    public enum eFieledFuncID
    {
        UpdateTimer = 21,
    }

    public enum eGameEvent
    {
        GE_IN_GAME_UI = 11,
    }

    public static class eGroupIndex
    {
        public const int InGameCharacter = 195;
        public const int InGameUI = 11;    // EventManager.Event.InGame
    }

    public enum eInGame
    {
        STORE = 12,    // as UIType.Store
    }

    public static class eMajorEventDefine
    {
        public const int EMED_AUCTION_END_SUCCESS = 24;    // the market's (UI_Market hears (24, 128))
        public const int EMED_CHANGESTUFF = EventGroup.Local;    // the character select's (UI_CharacterSelect_Renewal)
        public const int EMED_SUCCESIS_ENTER_GUILDARREST = 5;    // the guild screen's (UI_GuildManager hears (5, 89))
        public const int EMED_UPDATE_SHOP = 12;    // the store's (UI_StoreManager hears (12, 19))
    }

    public enum ePriority
    {
        // The state the event board's handlers are set for under UI_Common's key: UI_Common's one state,
        // CommonState.Default, in which they run.
        Lv2 = UI_Common.CommonState.Default,
    }

    public enum eProtocol
    {
        IndicatorDemonForm = 191,
        IndicatorNormalForm = 192,
        IndicatorRefresh = 193,
        MonsterUpdateIndicator = 225,
        PcUpdateIndicator = 247,
        ReleaseUIDamage = 265,
        UnRegistryHitObjectAni = 363,
    }

    public enum eSubEventType
    {
        INIT_POPUP = 202,
    }

    public static class eType
    {
        public const int GAME_GRAPHIC = 122;
    }

    public enum eUIEvent
    {
        // The guild war screen's field and combat panels: UI_GuildWarManager's UIEvent sub keys (main key 8).
        GuildWar_UI_ClosePanelCombatSituation = 36,    // CombatSituationPanelCloseButton
        GuildWar_UI_PanelBattleField = 4,    // SetWarField
        GuildWar_UI_PanelCombatSituation = 38,    // ChangeStatus
        GuildWar_UI_PanelField = 3,    // ChangeField
        GuildWar_UI_PanelInvation = 37,    // Invansion
        TUTORIAL_UI_HERO = 291,
        TUTORIAL_UPGRADE_UI_HERO = 292,
        UI_HERO_CHANGE_PANEL_1 = 319,
        UI_HERO_CHANGE_PANEL_2 = 320,
        UI_HERO_UPGRADE = 321,
    }

    public enum eUIFuncID
    {
        InGamePlayAlpha = 18,    // InGameManager.InGameEvent.SetUIAlpha
    }

    public enum eUpdateType
    {
        StageUI_KillSealStone = 34,    // InGameManager.InGameEvent.SealStoneDestroy
        UI_MonsterInformation = 10,    // InGameManager.InGameEvent.MonsterHit
    }

    public enum outGameEvent
    {
        // The popups' open and close: the CommonEvent ids that CommonMethod and UI_Common send under EventType.TOOLTIP.
        CLOSE_DIRECT_GET_ITEM = (int)UI_Common.CommonEvent.CloseDirect_GetItem,
        IMMEDIATELY_EQUIP_ITEM_CANCEL = (int)UI_Common.CommonEvent.CloseImmediatelyEquipItem,
        OPEN_DIRECT_GET_ITEM = (int)UI_Common.CommonEvent.OpenDirect_GetItem,
        OPEN_IMMEDIATELY_EQUIP_ITEM = (int)UI_Common.CommonEvent.OpenImmediatelyEquipItem,
    }
}
