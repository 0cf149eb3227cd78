/*
 * Lives on the scene's common UI object and acts as its singleton. Awake claims the static
 * instance and builds a static widget container rooted at its transform. Start then registers one
 * close event per popup kind through EventManager, adds a default state for the class and stores
 * the fallback widgets. Every event is created under the MAIN stage key with a CommonEvent id and
 * a param object whose type carries the close data, and OnDestroy of the live instance releases
 * both the events and the state. The other public methods open and close the option, name change
 * and item info popups by instantiating prefabs as named children and later finding them by that
 * name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using RENNOTIA;

public class UI_Common : MonoBehaviour
{
    /// <summary>
    /// Set only in Awake and not reset in OnDestroy, but Unity's overloaded == makes a destroyed
    /// instance compare equal to null, so the next UI_Common's Awake can claim it.
    /// </summary>
    public static UI_Common instance = null;

    public UI_LOBBY_TYPE curLobbyType;

    // 예외처리
    private System.Collections.Generic.Dictionary<System.Type, System.Object> dic_exception
        = new System.Collections.Generic.Dictionary<System.Type, System.Object>();
 
    /// <summary>
    /// Names under which Start looks up the fallback UISprite and UILabel through ui_container,
    /// storing them in dic_exception by widget type for GetExceptionNGUI to hand out.
    /// </summary>
    const string SPRITE_EXCEPTION = "SpriteException";
    const string LABEL_EXCEPTION = "LabelException";

    // 제너레이트가 null일 경우 쓸 NGUI Container
    private static NGUIContainer ui_container = null;
    /// <summary>
    /// Only the first instance to wake claims the singleton and builds the container; a later
    /// instance just logs here, though its own Start still runs.
    /// </summary>
    void Awake()
    {
        LogMgr.Log(LogEnum.Default, "UI_Common Awake");
        
        if (instance == null)
        {
            instance = this;

            // The check keeps a container that is still set, which only happens while the instance
            // that built it has not yet been destroyed.
            if (ui_container == null)
            {
                // Static and rooted at the live instance's transform; cleared when that instance is destroyed.
                // GetExceptionNGUI and ChangeLabelText look up widgets through it.
                ui_container = new NGUIContainer(instance.transform);
            }
        }
    }

    /// <summary>
    /// Unity runs Start after every Awake in the scene, so ui_container already exists when the
    /// fallback widgets are looked up. The order is close events, then the class state, then the
    /// fallback widgets; Add throws on a key already present, and each instance's Start runs once
    /// and adds two distinct types.
    /// </summary>
    void Start ()
    {
        Initialize();

        // UI 팝업과 텍스트 ControlState
        CreateEventState();

        // 커맨드 등록
        RegisterEventObject();

        // 예외처리
		dic_exception.Add(typeof(UISprite), ui_container.GetNGUI<UISprite>(SPRITE_EXCEPTION));
		dic_exception.Add(typeof(UILabel), ui_container.GetNGUI<UILabel>(LABEL_EXCEPTION));
    }

    void OnDestroy()
    {
        // Warnning : 혹시나 해서 넣어놨다... 이게 없으면 괜히 씬 넘어갈때 이 로직이 동작해서 EventObject들이 해제되버린다.
        if (instance != this)
            return;

        // Releases everything registered under the MAIN stage key and the state keyed by this
        // type's hash code, the same key CreateEventState used, so the two must stay in step.
        // Nulling ui_container lets the next instance's Awake build a fresh one over its own
        // transform.
        EventManager.instance.ReleaseEventObject((int)EVENT_STAGE.MAIN);
        EventManager.instance.ReleaseEventState(typeof(UI_Common).GetHashCode());

        ui_container = null;
    }

    /// <summary>
    /// Returns the fallback widget stored for T, or null for any type other than UISprite and
    /// UILabel and for every type before Start has run. Example: GetExceptionNGUI&lt;UILabel&gt;()
    /// yields the widget found under LABEL_EXCEPTION, while GetExceptionNGUI&lt;UIButton&gt;()
    /// yields null.
    /// </summary>
    public T GetExceptionNGUI<T>() where T : class
	{
        if (dic_exception.ContainsKey(typeof(T)) == false)
            return null;

		return dic_exception[typeof(T)] as T;
	}
	
    /// <summary>
    /// Start-time setup; registering the close events is all it does.
    /// </summary>
    void Initialize()
    {
        AllClosePopUp();
    }

    /// <summary>
    /// Registers one close event per popup kind, some through local helpers and the rest through
    /// CommonMethod, all under the MAIN stage. SupportManager is optional: its check runs only when
    /// an instance exists. Being public, it can be called again, which registers every event again.
    /// The last call registers UIFirstInitCheck, after all the close events.
    /// </summary>
    public void AllClosePopUp()
	{
        // 게임 아이템 획득 가능여부 체크(서포트매니저에 컨테이너로)
        if (SupportManager.instance != null)
            SupportManager.instance.FirstInitChecker(true);

        // 영웅, 전사
		CommonMethod.CreateEventClosePopupVictory();

		// 팝업 클로즈
		CreateEventCloseTooltip();

		// 팝업 클로즈 아이템
		CreateEventCloseTooltip_Item();

		// 팝업 클로즈 코스트
		CreateEventCloseTooltip_TwoBtn();

		// 팝업 클로즈 원버튼
		CreateEventClosePopup_OneBtn();

		// 팝업 클로즈 투버튼
		CreateEventClosePopup_TwoBtn();

		// 타이틀 팝업 클로즈 원버튼
		CreateEventCloseTitlePopup_OneBtn();

		// 타이틀 팝업 클로즈 투버튼
		CreateEventCloseTitlePopup_TwoBtn();

        // 타이틀 팝업 클로즈 투버튼 아이템 획득
        CreateEventCloseTitlePopup_TwoBtnWithItem();

        // 입력제한 체크
        CreateEventControllInputLimitation();

		// 팝업 클로즈 투버튼 코스트
		CommonMethod.CreateEventClosePopupTwoButtonCost();

		// 팝업 클로즈 패배
		CommonMethod.CreateEventClosePopupDefeat();

		// 팝업 클로즈 회차 시작
		CommonMethod.CreateEventClosePopupStageStart();

		// 팝업 클로즈 보상
		CommonMethod.CreateEventClosePopupReward();

		// 팝업 클로즈 대화
		CommonMethod.CreateEventClosePopupConversation();

		// 팝업 클로즈 즉시 획득
		CreateEventCloseDirectGetItem();

		// 팝업 클로즈 레벨업
		CreateEventClosePopupLevelUp();

		// 팝업 클로즈 조합결과
		CommonMethod.CreateEventClosePopupCombineResult();

		// 팝업 클로즈 퀘스트 보상
		CreateEventCloseQuestReward();
		
		// 팝업 클로즈 퀘스트 보상 심플
		CommonMethod.CreateEventCloseQuestReward_Simple();

		// 팝업 클로즈 우편
		CommonMethod.CreateEventCloseMail();

		// 팝업 클로즈 우편 보내기
		CommonMethod.CreateEventCloseSendMail();

		// 팝업 클로즈 유저정보
		CommonMethod.CreateEventClosePopupUserInfo();

		// 팝업 클로즈 유저정보 상세
		CommonMethod.CreateEventClosePopupUserInfoDetail();

        // 팝업 클로즈 아이템 상세 정보
        CommonMethod.CreateEventClosePopupDetailItem();

        // 팝업 클로즈 아이템 상세 정보
        CommonMethod.CreateEventClosePopupSimpleItem();

		CommonMethod.CreateEventClosePopupAreaName();

        // 팝업 클로즈 버튼 통합 팝업
        CommonMethod.CreateEventCloseAnyButtons(UI_CommonAnyButtons.ButtonType.All);
		
		// 팝업 클로즈 아이콘 툴팁
		CommonMethod.CreateEventCloseTooltipIconDesc();

		// 팝업 클로즈 툴팁 보라색
		CreateEventCloseTooltip_Purple();

		// 팝업 클로즈 툴팁 하이라이트
		CreateEventCloseTooltip_Hilight();

        // 클로즈 즉시 장착
        CommonMethod.CreateEventCloseImmediatelyEquipItem();

        // 클로즈 전투력 증가
        CommonMethod.CreateEventCloseIncreasedCombatPower();

        // 클로즈 업적
        CommonMethod.CreateEventCloseAchievement();

        // 랭킹 보드
        CommonMethod.CreateEventCloseRankBoard();

        // 클로즈 이벤트 보드
        CommonMethod.CreateEventCloseEventBoard();

        // 클로즈 비젼 시스템 공지
        CommonMethod.CreateEventCloseSystemNotice();

        // 클로즈 비젼 공지
        CommonMethod.CreateEventCloseNotice();

        // 클로즈 센터 공지
        CommonMethod.CreateEventCloseCenterNotice();

        // 크루세이드 출현
        CommonMethod.CreateEventCloseMonsterAdvent();

        // 클로즈 UI 잠금해제
        CommonMethod.CreateEventCloseUnLock();

        // 길드전 출현
        CommonMethod.CreateEventCloseGuildWarNotice();

        // 팝업 클로즈 레벨업 심플
        CommonMethod.CreateEventClosePopupLevelUpSimple();

        // 클로즈 로딩
        CommonMethod.CreateEventCloseLoading();

        // 팝업 클로즈 랜덤보스
        CommonMethod.CreateEventCloseRandomBoss();

        // 팝업 클로즈 랜덤보스 소환
        CommonMethod.CreateEventCloseRandomBossShow();
        
        // 일일보상
        CommonMethod.CreateEventCloseAttendance();

        // 이벤트
        CommonMethod.CreateEventCloseEvent();

        // 웹뷰
        CommonMethod.CreateEventCloseWebView();

        // 아이템 사용
        CommonMethod.CreateEventCloseSelectUseItem();

        // 길드 일일보상
        CommonMethod.CreateEventCloseGuildAttendance();

        // 길드 정보
        CommonMethod.CreateEventCloseGuildInfo();

        // 최초로 UI 갱신 하는 이벤트
        CommonMethod.CreateEventUIFirstInitCheck();
	}

    /// <summary>
    /// Registers the class's single state, keyed by typeof(UI_Common).GetHashCode() to match the
    /// release in OnDestroy, with CommonState.Default (0) for both integer arguments. The
    /// delegate's answer is always true.
    /// </summary>
    void CreateEventState()
    {
        EventManager.instance.CreateEventState(
            typeof(UI_Common).GetHashCode(), ( int )CommonState.Default, ( int )CommonState.Default,
            delegate
            {
                return true;
            });
    }

    /// <summary>
    /// Called from Start after CreateEventState, but has no body, so nothing is registered through
    /// it.
    /// </summary>
    void RegisterEventObject()
    {
    }

    // Move
    void CreateEventCloseTooltip()
    {
        // Each Create helper below repeats three steps: CreateEvent with the MAIN stage, a
        // CommonEvent id and no dissemination, then attach a param object, then RegisterEvent. The
        // param type decides what data a close carries; this one uses the base EventParam.
        // CloseTooltip has no EventTooltip alias.
        EventManager.Event evt
        = EventManager.instance.CreateEvent(( int )EVENT_STAGE.MAIN,
                                            ( int )CommonEvent.CloseTooltip, EventManager.eEventDisseminate.None); // 이벤트 정의
        
        // 파라미터 생성( event_data가 null일 경우... )
        evt.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        EventManager.instance.RegisterEvent(evt); // 리스트에 등록 -> PopEvent를 하면 같은 타입의 이벤트를 리턴하여 이벤트 처리 후 DestroyEvent 호출하여 제거
    }

    // Item
    void CreateEventCloseTooltip_Item()
    {
        // Same steps keyed by CloseTooltipItem with a base EventParam; this id has no EventTooltip
        // alias either.
        EventManager.Event evt
        = EventManager.instance.CreateEvent(( int )EVENT_STAGE.MAIN,
                                            ( int )CommonEvent.CloseTooltipItem, EventManager.eEventDisseminate.None); // 이벤트 정의
        evt.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        EventManager.instance.RegisterEvent(evt); // 리스트에 등록 -> PopEvent를 하면 같은 타입의 이벤트를 리턴하여 이벤트 처리 후 DestroyEvent 호출하여 제거
    }

    // Popup OneBtn Default
    void CreateEventClosePopup_OneBtn()
    {
        // Keyed by ClosePopupOneBtn with an EventParamPopupOneBtn param; EventTooltip names only
        // the matching open id, OPEN_POPUP_ONEBTN.
        EventManager.Event evt
        = EventManager.instance.CreateEvent(( int )EVENT_STAGE.MAIN,
                                            ( int )CommonEvent.ClosePopupOneBtn, EventManager.eEventDisseminate.None); // 이벤트 정의
        evt.event_param = EventManager.instance.CreateEventParam<EventParamPopupOneBtn>();
        EventManager.instance.RegisterEvent(evt); // 리스트에 등록 -> PopEvent를 하면 같은 타입의 이벤트를 리턴하여 이벤트 처리 후 DestroyEvent 호출하여 제거
    }

    // Popup TwoBtn Default
    void CreateEventClosePopup_TwoBtn()
    {
        // Keyed by ClosePopupTwoBtn with an EventParamPopupTwoBtn param; senders can reach it as
        // EventTooltip.CLOSE_POPUP_TWOBTN.
        EventManager.Event evt
        = EventManager.instance.CreateEvent(( int )EVENT_STAGE.MAIN,
                                            ( int )CommonEvent.ClosePopupTwoBtn, EventManager.eEventDisseminate.None); // 이벤트 정의
        evt.event_param = EventManager.instance.CreateEventParam<EventParamPopupTwoBtn>();
        EventManager.instance.RegisterEvent(evt); // 리스트에 등록 -> PopEvent를 하면 같은 타입의 이벤트를 리턴하여 이벤트 처리 후 DestroyEvent 호출하여 제거
    }

    // Tooltip
    void CreateEventCloseTooltip_TwoBtn()
    {
        // Keyed by CloseTooltipTwoBtn with an EventParamTooltipTwoBtn param; aliased as
        // EventTooltip.CLOSE_TOOLTIP_TWOBTN.
        EventManager.Event evt
        = EventManager.instance.CreateEvent(( int )EVENT_STAGE.MAIN,
                                            ( int )CommonEvent.CloseTooltipTwoBtn, EventManager.eEventDisseminate.None); // 이벤트 정의
        evt.event_param = EventManager.instance.CreateEventParam<EventParamTooltipTwoBtn>();
        EventManager.instance.RegisterEvent(evt); // 리스트에 등록 -> PopEvent를 하면 같은 타입의 이벤트를 리턴하여 이벤트 처리 후 DestroyEvent 호출하여 제거
    }

    // Popup Title OneBtn
    void CreateEventCloseTitlePopup_OneBtn()
    {
        // Keyed by CloseTitlePopupOneBtn with an EventParamTitlePopupOneBtn param; aliased as
        // EventTooltip.CLOSE_POPUP_TITLE_ONEBTN.
        EventManager.Event evt
        = EventManager.instance.CreateEvent(( int )EVENT_STAGE.MAIN,
                                            ( int )CommonEvent.CloseTitlePopupOneBtn, EventManager.eEventDisseminate.None); // 이벤트 정의
        evt.event_param = EventManager.instance.CreateEventParam<EventParamTitlePopupOneBtn>();
        EventManager.instance.RegisterEvent(evt); // 리스트에 등록 -> PopEvent를 하면 같은 타입의 이벤트를 리턴하여 이벤트 처리 후 DestroyEvent 호출하여 제거
    }

    // Popup Title TwoBtn
    void CreateEventCloseTitlePopup_TwoBtn()
    {
        // Keyed by CloseTitlePopupTwoBtn with an EventParamTitlePopupTwoBtn param; EventTooltip
        // has only the open alias for this popup.
        EventManager.Event evt
        = EventManager.instance.CreateEvent(( int )EVENT_STAGE.MAIN,
                                            ( int )CommonEvent.CloseTitlePopupTwoBtn, EventManager.eEventDisseminate.None); // 이벤트 정의
        evt.event_param = EventManager.instance.CreateEventParam<EventParamTitlePopupTwoBtn>();
        EventManager.instance.RegisterEvent(evt); // 리스트에 등록 -> PopEvent를 하면 같은 타입의 이벤트를 리턴하여 이벤트 처리 후 DestroyEvent 호출하여 제거
    }

    // Popup Title TwoBtn with item
    void CreateEventCloseTitlePopup_TwoBtnWithItem()
    {
        // Keyed by CloseTitlePopupTwoBtnWithItem, one of the ids appended near the end of
        // CommonEvent, with an EventParamTitlePopupTwoBtnWithItem param.
        EventManager.Event evt
        = EventManager.instance.CreateEvent(( int )EVENT_STAGE.MAIN,
                                            ( int )CommonEvent.CloseTitlePopupTwoBtnWithItem, EventManager.eEventDisseminate.None); // 이벤트 정의
        evt.event_param = EventManager.instance.CreateEventParam<EventParamTitlePopupTwoBtnWithItem>();
        EventManager.instance.RegisterEvent(evt); // 리스트에 등록 -> PopEvent를 하면 같은 타입의 이벤트를 리턴하여 이벤트 처리 후 DestroyEvent 호출하여 제거
    }

    // ControllInputLimitation
    void CreateEventControllInputLimitation()
    {
        // Keyed by CloseControllInputLimitation with a base EventParam; aliased as
        // EventTooltip.CLOSE_POPUP_INPUT_LIMITATION.
        EventManager.Event evt
        = EventManager.instance.CreateEvent(( int )EVENT_STAGE.MAIN,
                                            ( int )CommonEvent.CloseControllInputLimitation, EventManager.eEventDisseminate.None); // 이벤트 정의
        evt.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        EventManager.instance.RegisterEvent(evt); // 리스트에 등록 -> PopEvent를 하면 같은 타입의 이벤트를 리턴하여 이벤트 처리 후 DestroyEvent 호출하여 제거
    }

    // 즉시 획득
    void CreateEventCloseDirectGetItem()
    {
        // Keyed by CloseDirect_GetItem with an EventParamDirectGetItem param; EventTooltip names
        // only the open id.
        EventManager.Event evt
        = EventManager.instance.CreateEvent(( int )EVENT_STAGE.MAIN,
                                            ( int )CommonEvent.CloseDirect_GetItem, EventManager.eEventDisseminate.None); // 이벤트 정의
        evt.event_param = EventManager.instance.CreateEventParam<EventParamDirectGetItem>();
        EventManager.instance.RegisterEvent(evt); // 리스트에 등록 -> PopEvent를 하면 같은 타입의 이벤트를 리턴하여 이벤트 처리 후 DestroyEvent 호출하여 제거
    }

    // Popup LevelUp
    void CreateEventClosePopupLevelUp()
    {
        // Keyed by ClosePopup_LevelUp with an EventParamPopupLevelUp param; the simple level-up
        // close is a separate id registered through CommonMethod.
        EventManager.Event evt
        = EventManager.instance.CreateEvent(( int )EVENT_STAGE.MAIN,
                                            ( int )CommonEvent.ClosePopup_LevelUp, EventManager.eEventDisseminate.None); // 이벤트 정의
        evt.event_param = EventManager.instance.CreateEventParam<EventParamPopupLevelUp>();
        EventManager.instance.RegisterEvent(evt); // 리스트에 등록 -> PopEvent를 하면 같은 타입의 이벤트를 리턴하여 이벤트 처리 후 DestroyEvent 호출하여 제거
    }

    // Quest
    public void CreateEventCloseQuestReward()
    {
        // Unlike the other local helpers this one is public, so code outside the class can
        // register the quest reward close again. It uses an EventParamQuestReward param.
        EventManager.Event evt
        = EventManager.instance.CreateEvent(( int )EVENT_STAGE.MAIN,
                                            ( int )CommonEvent.CloseQuestReward, EventManager.eEventDisseminate.None); // 이벤트 정의
        evt.event_param = EventManager.instance.CreateEventParam<EventParamQuestReward>();
        EventManager.instance.RegisterEvent(evt); // 리스트에 등록 -> PopEvent를 하면 같은 타입의 이벤트를 리턴하여 이벤트 처리 후 DestroyEvent 호출하여 제거
    }

    // 툴팁 보라색
    void CreateEventCloseTooltip_Purple()
    {
        // Keyed by CloseTooltip_Purple with a base EventParam; EventTooltip names only
        // OPEN_TOOLTIP_PURPLE.
        EventManager.Event evt
        = EventManager.instance.CreateEvent(( int )EVENT_STAGE.MAIN,
                                            ( int )CommonEvent.CloseTooltip_Purple, EventManager.eEventDisseminate.None); // 이벤트 정의
        evt.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        EventManager.instance.RegisterEvent(evt); // 리스트에 등록 -> PopEvent를 하면 같은 타입의 이벤트를 리턴하여 이벤트 처리 후 DestroyEvent 호출하여 제거
    }

    // 툴팁 Hilight
    void CreateEventCloseTooltip_Hilight()
    {
        // Keyed by CloseTooltip_Hilight with a base EventParam; EventTooltip names only
        // OPEN_TOOLTIP_HILIGHT.
        EventManager.Event evt
        = EventManager.instance.CreateEvent(( int )EVENT_STAGE.MAIN,
                                            ( int )CommonEvent.CloseTooltip_Hilight, EventManager.eEventDisseminate.None); // 이벤트 정의
        evt.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        EventManager.instance.RegisterEvent(evt); // 리스트에 등록 -> PopEvent를 하면 같은 타입의 이벤트를 리턴하여 이벤트 처리 후 DestroyEvent 호출하여 제거
    }

    /// <summary>
    /// Param for conversation events; the sender fills the ids and dialog type, and
    /// conversation_finish starts null, so a reader has to allow for no callback.
    /// </summary>
    public class EventParamConversation : EventManager.EventParam
    {
        public int group_id;
        public DialogType eDialogType;
        public int characterID;
        public VoidVoidDelegate conversation_finish = null;
    }

    /// <summary>
    /// Values follow declaration order: WEALTH 0, MATERIALITEM 1, CASH 2, RESTORE_ITEM 3.
    /// </summary>
    public enum CostType
    {
        // 재화
        WEALTH,
        // 재료
        MATERIALITEM,
        // 캐시
        CASH,
        RESTORE_ITEM
    }

    /// <summary>
    /// Ids are implicit and sequential from OpenTooltip = 0, CloseTooltip = 1, OpenTooltipItem = 2
    /// and so on, so inserting or removing a member shifts every later id. EventTooltip picks up
    /// the new values when rebuilt, but an id kept anywhere as a raw int would not.
    /// </summary>
    public enum CommonEvent
	{
		OpenTooltip,
		CloseTooltip,
        OpenTooltipItem,
        CloseTooltipItem,
        OpenTooltipTwoBtn,
        CloseTooltipTwoBtn,
        OpenPopupOneBtn,
        ClosePopupOneBtn,
        OpenPopupTwoBtn,
        ClosePopupTwoBtn,
        OpenTitlePopupOneBtn,
        CloseTitlePopupOneBtn,
        OpenTitlePopupTwoBtn,
        CloseTitlePopupTwoBtn,
		OpenPopup_TwoButton_Cost,
		ClosePopup_TwoButton_Cost,
		OpenPopup_Defeat,
		ClosePopup_Defeat,
		OpenControllInputLimitation,
		CloseControllInputLimitation,
		OpenPopup_StageStart,
		ClosePopup_StageStart,
		/// <summary>
		/// Open-only id: CommonEvent has no matching close for Count.
		/// </summary>
		OpenPopup_Count,
		OpenDirect_GetItem,
		CloseDirect_GetItem,
		OpenPopup_LevelUp,
		ClosePopup_LevelUp,
		OpenPopup_Reward,
		ClosePopup_Reward,
		OpenConversation,
		CloseConversation,
		OpenPopup_CombineResult,
		ClosePopup_CombineResult,
		OpenQuestReward,
		CloseQuestReward,
		OpenQuestReward_Simple,
		CloseQuestReward_Simple,
		OpenMail,
		CloseMail,
		OpenSendMail,
		CloseSendMail,
		OpenPopup_UserInfo,
		ClosePopup_UserInfo,
		OpenPopup_UserInfo_Detail,
		ClosePopup_UserInfo_Detail,
        OpenPopup_DetailItem,
        ClosePopup_DetailItem,
        OpenPopup_SimpleItem,
        ClosePopup_SimpleItem,
		OpenPopup_AreaName,
		ClosePopup_AreaName,
		/// <summary>
		/// FieldName and ZoneName have no close ids of their own.
		/// </summary>
		OpenPopup_FieldName,
		OpenPopup_ZoneName,
        MoveField_Init,
        OpenAnyButtons,
        CloseAnyButtons,

        OnoffMakeNPCPush,
        OpenPopup_Victory,
        ClosePopup_Victory,

		OpenTooltip_IconDesc,
		ClosePopup_IconDesc,

		OpenTooltip_Purple,
		CloseTooltip_Purple,
		OpenTooltip_Hilight,
		CloseTooltip_Hilight,
        ResultAddCharacter,
        ResultAddCharacterFail,
        ResultCharacterChangeFail,

        OpenImmediatelyEquipItem,
        CloseImmediatelyEquipItem,

        OpenCombatPowerIncrease,
        CloseCombatPowerIncrease,

        OpenAchievement,
        CloseAchievement,

        OpenSystemNotice,
        CloseSystemNotice,

        OpenNotice,
        CloseNotice,

        OpenMonsterAdvent,
        CloseMonsterAdvent,

        OpenUnLock,
        CloseUnLock,

        OpenGuildWarNotice,
        CloseGuildWarNotice,

        OpenPopup_LevelUp_Simple,
        ClosePopup_LevelUp_Simple,

        OpenLog,
        CloseLog,

        OpenLoading,
        CloseLoading,

        OpenTooltip_RandomBossBeforShow,
        CloseTooltip_RandomBossBeforShow,

        OpenTooltip_RandomBossShow,
        CloseTooltip_RandomBossShow,

        OpenOption,
        CloseOption,

        UpdateAccountOption,

        OpenAttendance,
        CloseAttendance,

        NetStateSetting,
        BatterySetting,
        BatterySettingIos,

        CollectionBookListItemClick,
        CollectionBookSubListItemClick,
        CollectionBookItemInfoClick,
        CollectionBookMoveClick,
        CollectionBookLevelUpClick,
        CollectionBookReciveMonsterInfo,
        CollectionBookReciveLevelup,
        CollectionBookReciveGroupReward,
        CollectionBookReciveItemUse,
        PvpArenaRewardSuccess,

        MarketListItemClick,
        MarketInvenListItemClick,
        MarketCategorySearch,
        MarketCategorySearchSuccess,
        MarketCategorySearchByNickSuccess,
        MarketMySellItemSearchSuccess,
        MarketItemSoldListSuccess,
        MarketItemBuyClick,
        MarketItemBuySuccess,
        MarketItemRegisterSuccess,
        MarketItemReRegisterSuccess,
        MarketItemUnRegisterClick,
        MarketItemUnRegisterSuccess,
        MarketItemSoldClick,
        MarketitemSoldSuccess,
        MarketClose,
        MarketSellListReset,

        NormalMakeItemListClick,
        NormalMakeItemSuccess,
        NormalMakeItemItemInfo,
        NormalMakeItemMakeQuantity,

        OpenPopupUnlockPush,
        ClosePopupUnlockPush,

        OpenPopupEvent,
        ClosePopupEvent,

        OpenPopupWebView,
        ClosePopupWebView,

        OpenPopupSelectUseItem,
        ClosePopupSelectUseItem,

        InitTableEventBoard,
        OpenEventBoard,
        UpdateInfoEventBoard,
        ChangeInfoEventBoard,
        CompleteInfoEventBoard,
        CloseEventBoard,
        SelectEventBoard,

        ChangeSelectDayEventBoard,
        ChangeInfoServerKill,

        OpenFirstUpdate,
        CloseFirstUpdate,
        
        OpenRankBoard,
        CloseRankBoard,
        SelectRankBoard,
        SelectRankBoard_Depth1,
        SelectRankBoard_Depth1_CharName,
        
        OpenGuildAttendance,
        CloseGuildAttendance,
        OpenGuildInfo,
        CloseGuildInfo,

        UIFirstInitCheck,

        OpenToolTip_Manual,
        CloseToolTip_Manual,

        StorageCountItemQtyChanged,
        StorageGoldKeep,
        StorageGoldTake,
        StorageSlotBuy,
        StorageEquipKeep,
        StorageEquipTake,
        StorageSkillKeep,
        StorageSkillTake,
        StorageCountKeep,
        StorageCountTake,

        StorageInventoryUpdate,
        StorageInventorySlotClick,
        StorageStorageSlotClick,
        StorageInventorySizeUpdate,
        GuildDonationSuccess,

        CostumeShopListItemClick,
        CostumeShopEquipSlotClick,
        CostumeShopBuySuccess,

        CostumeShopEventSetting,
        GradeGuideTabInfoChange,
        CollectionBookMonsterInfo,
        FakeDoorUnlock,

        OpenCenterNotice,
        CloseCenterNotice,
        RestoreItemRemove,
        RouletteResult,
        RoulettePointBuyItem,
        RouletteItemSlotClick,
        NameChangeSuccess,

        OpenTitlePopupTwoBtnWithItem,
        CloseTitlePopupTwoBtnWithItem,

        ItemCollectionBookTopCategoryClick,
        ItemCollectionBookBottomCategoryClick,
        ItemCollectionBookItemInfoClick,
        /// <summary>
        /// Not an event: it sits one past the last real id, so it equals the number of members
        /// above it. New members placed just before it leave every existing id unchanged.
        /// </summary>
        EventCount
    };

    /// <summary>
    /// The CommonEvent ids under the names the tooltip and popup senders (CommonMethod) use; sent
    /// under the main key EVENT_STAGE.MAIN (EventManager.EventType.TOOLTIP).
    /// </summary>
    public enum EventTooltip
    {
        OPEN_TOOLTIP = (int)CommonEvent.OpenTooltip,
        OPEN_TOOLTIP_MANUAL = (int)CommonEvent.OpenToolTip_Manual,
        CLOSE_TOOLTIP_MANUAL = (int)CommonEvent.CloseToolTip_Manual,
        OPEN_TOOLTIP_ITEM = (int)CommonEvent.OpenTooltipItem,
        OPEN_POPUP_TWOBTN = (int)CommonEvent.OpenPopupTwoBtn,
        CLOSE_POPUP_TWOBTN = (int)CommonEvent.ClosePopupTwoBtn,
        OPEN_POPUP_TITLE_ONEBTN = (int)CommonEvent.OpenTitlePopupOneBtn,
        CLOSE_POPUP_TITLE_ONEBTN = (int)CommonEvent.CloseTitlePopupOneBtn,
        OPEN_POPUP_TITLE_TWOBTN = (int)CommonEvent.OpenTitlePopupTwoBtn,
        OPEN_POPUP_TITLE_TWOBTNWITHITEM = (int)CommonEvent.OpenTitlePopupTwoBtnWithItem,
        OPEN_TOOLTIP_TWOBTN = (int)CommonEvent.OpenTooltipTwoBtn,
        CLOSE_TOOLTIP_TWOBTN = (int)CommonEvent.CloseTooltipTwoBtn,
        OPEN_POPUP_ONEBTN = (int)CommonEvent.OpenPopupOneBtn,
        OPEN_POPUP_TWOBTN_WITHCOST = (int)CommonEvent.OpenPopup_TwoButton_Cost,
        CLOSE_POPUP_TWOBTN_WITHCOST = (int)CommonEvent.ClosePopup_TwoButton_Cost,
        OPEN_POPUP_DEFEAT = (int)CommonEvent.OpenPopup_Defeat,
        CLOSE_POPUP_DEFEAT = (int)CommonEvent.ClosePopup_Defeat,
        OPEN_POPUP_INPUT_LIMITATION = (int)CommonEvent.OpenControllInputLimitation,
        CLOSE_POPUP_INPUT_LIMITATION = (int)CommonEvent.CloseControllInputLimitation,
        OPEN_POPUP_STAGE_START = (int)CommonEvent.OpenPopup_StageStart,
        CLOSE_POPUP_STAGE_START = (int)CommonEvent.ClosePopup_StageStart,
        /// <summary>
        /// Each value is copied from CommonEvent, so the order of members here is free and the
        /// absence of a close for Count is simply carried over.
        /// </summary>
        OPEN_POPUP_COUNT = (int)CommonEvent.OpenPopup_Count,
        /// <summary>
        /// CLOSE before OPEN is harmless, since values come from CommonEvent and not from position.
        /// </summary>
        CLOSE_POPUP_REWARD = (int)CommonEvent.ClosePopup_Reward,
        OPEN_POPUP_REWARD = (int)CommonEvent.OpenPopup_Reward,
        CLOSE_POPUP_CONVERSATION = (int)CommonEvent.CloseConversation,
        OPEN_POPUP_CONVERSATION = (int)CommonEvent.OpenConversation,
        OPEN_POPUP_DIRECTGETITEM = (int)CommonEvent.OpenDirect_GetItem,
        CLOSE_POPUP_COMBINERESULT = (int)CommonEvent.ClosePopup_CombineResult,
        OPEN_POPUP_COMBINERESULT = (int)CommonEvent.OpenPopup_CombineResult,
        OPEN_POPUP_QUESTREWARD = (int)CommonEvent.OpenQuestReward,
        OPEN_POPUP_QUESTREWARD_SIMPLE = (int)CommonEvent.OpenQuestReward_Simple,
        CLOSE_POPUP_QUESTREWARD_SIMPLE = (int)CommonEvent.CloseQuestReward_Simple,
        OPEN_POPUP_MAIL = (int)CommonEvent.OpenMail,
        CLOSE_POPUP_MAIL = (int)CommonEvent.CloseMail,
        OPEN_POPUP_SENDMAIL = (int)CommonEvent.OpenSendMail,
        CLOSE_POPUP_SENDMAIL = (int)CommonEvent.CloseSendMail,
        OPEN_POPUP_USERINFO = (int)CommonEvent.OpenPopup_UserInfo,
        CLOSE_POPUP_USERINFO = (int)CommonEvent.ClosePopup_UserInfo,
        OPEN_POPUP_USERINFO_DETAIL = (int)CommonEvent.OpenPopup_UserInfo_Detail,
        CLOSE_POPUP_USERINFO_DETAIL = (int)CommonEvent.ClosePopup_UserInfo_Detail,
        OPEN_POPUP_DETAILITEM = (int)CommonEvent.OpenPopup_DetailItem,
        CLOSE_POPUP_DETAILITEM = (int)CommonEvent.ClosePopup_DetailItem,
        OPEN_POPUP_SIMPLEITEM = (int)CommonEvent.OpenPopup_SimpleItem,
        CLOSE_POPUP_SIMPLEITEM = (int)CommonEvent.ClosePopup_SimpleItem,
        OPEN_POPUP_AREANAME = (int)CommonEvent.OpenPopup_AreaName,
        CLOSE_POPUP_AREANAME = (int)CommonEvent.ClosePopup_AreaName,
        OPEN_POPUP_FIELDNAME = (int)CommonEvent.OpenPopup_FieldName,
        /// <summary>
        /// Aliases MoveField_Init under a different name.
        /// </summary>
        OPEN_POPUP_MOVEFIELDSETTING = (int)CommonEvent.MoveField_Init,
        OPEN_ANYBUTTONS = (int)CommonEvent.OpenAnyButtons,
        CLOSE_ANYBUTTONS = (int)CommonEvent.CloseAnyButtons,
        OPEN_POPUP_VICTORY = (int)CommonEvent.OpenPopup_Victory,
        CLOSE_POPUP_VICTORY = (int)CommonEvent.ClosePopup_Victory,
        OPEN_TOOLTIP_ICONDESC = (int)CommonEvent.OpenTooltip_IconDesc,
        /// <summary>
        /// Points at ClosePopup_IconDesc, whose CommonEvent name says popup while its open
        /// counterpart is a tooltip id.
        /// </summary>
        CLOSE_TOOLTIP_ICONDESC = (int)CommonEvent.ClosePopup_IconDesc,
        OPEN_TOOLTIP_PURPLE = (int)CommonEvent.OpenTooltip_Purple,
        OPEN_TOOLTIP_HILIGHT = (int)CommonEvent.OpenTooltip_Hilight,
        OPEN_IMMEDIATELYEQUIPITEM = (int)CommonEvent.OpenImmediatelyEquipItem,
        CLOSE_IMMEDIATELYEQUIPITEM = (int)CommonEvent.CloseImmediatelyEquipItem,
        OPEN_INCREASEDCOMBATPOWER = (int)CommonEvent.OpenCombatPowerIncrease,
        CLOSE_INCREASEDCOMBATPOWER = (int)CommonEvent.CloseCombatPowerIncrease,
        OPEN_ACHIEVEMENT = (int)CommonEvent.OpenAchievement,
        CLOSE_ACHIEVEMENT = (int)CommonEvent.CloseAchievement,
        /// <summary>
        /// The event board aliases map several differently named CommonEvent members, such as
        /// InitTableEventBoard and ChangeInfoServerKill, onto OPEN_EVENT names.
        /// </summary>
        OPEN_EVENT_TABLE_INFO = (int)CommonEvent.InitTableEventBoard,
        OPEN_EVENT_UPDATE_INFO = (int)CommonEvent.UpdateInfoEventBoard,
        OPEN_EVENT_CHANGE_INFO = (int)CommonEvent.ChangeInfoEventBoard,
        OPEN_EVENT_COMPLETE_INFO = (int)CommonEvent.CompleteInfoEventBoard,
        OPEN_EVENT_BOARD = (int)CommonEvent.OpenEventBoard,
        CHANGE_SELECT_DAY_EVENT_BOARD = (int)CommonEvent.ChangeSelectDayEventBoard,
        OPEN_EVENT_SERVERKILL_INFO = (int)CommonEvent.ChangeInfoServerKill,
        OPEN_EVENT_FIRST_UPDATE = (int)CommonEvent.OpenFirstUpdate,
        CLOSE_EVENT_FIRST_UPDATE = (int)CommonEvent.CloseFirstUpdate,
        CLOSE_EVENT_BOARD = (int)CommonEvent.CloseEventBoard,
        UI_FIRST_INIT_CHECK = (int)CommonEvent.UIFirstInitCheck,
        OPEN_RANK_BOARD = (int)CommonEvent.OpenRankBoard,
        CLOSE_RANK_BOARD = (int)CommonEvent.CloseRankBoard,
        OPEN_SYSTEMNOTICE = (int)CommonEvent.OpenSystemNotice,
        CLOSE_SYSTEMNOTICE = (int)CommonEvent.CloseSystemNotice,
        OPEN_NOTICE = (int)CommonEvent.OpenNotice,
        CLOSE_NOTICE = (int)CommonEvent.CloseNotice,
        OPEN_CENTER_NOTICE = (int)CommonEvent.OpenCenterNotice,
        CLOSE_CENTER_NOTICE = (int)CommonEvent.CloseCenterNotice,
        OPEN_MONSTERADVENT = (int)CommonEvent.OpenMonsterAdvent,
        CLOSE_MONSTERADVENT = (int)CommonEvent.CloseMonsterAdvent,
        OPEN_UNLOCK = (int)CommonEvent.OpenUnLock,
        CLOSE_UNLOCK = (int)CommonEvent.CloseUnLock,
        OPEN_GUILDWARNOTICE = (int)CommonEvent.OpenGuildWarNotice,
        CLOSE_GUILDWARNOTICE = (int)CommonEvent.CloseGuildWarNotice,
        OPEN_POPUP_LEVELUPSIMPLE = (int)CommonEvent.OpenPopup_LevelUp_Simple,
        CLOSE_POPUP_LEVELUPSIMPLE = (int)CommonEvent.ClosePopup_LevelUp_Simple,
        OPEN_LOG = (int)CommonEvent.OpenLog,
        CLOSE_LOG = (int)CommonEvent.CloseLog,
        OPEN_LOADING = (int)CommonEvent.OpenLoading,
        CLOSE_LOADING = (int)CommonEvent.CloseLoading,
        OPEN_RANDOMBOSS = (int)CommonEvent.OpenTooltip_RandomBossBeforShow,
        CLOSE_RANDOMBOSS = (int)CommonEvent.CloseTooltip_RandomBossBeforShow,
        OPEN_RANDOMBOSS_SHOW = (int)CommonEvent.OpenTooltip_RandomBossShow,
        CLOSE_RANDOMBOSS_SHOW = (int)CommonEvent.CloseTooltip_RandomBossShow,
        OPEN_OPTION = (int)CommonEvent.OpenOption,
        CLOSE_OPTION = (int)CommonEvent.CloseOption,
        OPEN_ATTENDANCE = (int)CommonEvent.OpenAttendance,
        CLOSE_ATTENDANCE = (int)CommonEvent.CloseAttendance,
        OPEN_EVENT = (int)CommonEvent.OpenPopupEvent,
        CLOSE_EVENT = (int)CommonEvent.ClosePopupEvent,
        OPEN_WEBVIEW = (int)CommonEvent.OpenPopupWebView,
        CLOSE_WEBVIEW = (int)CommonEvent.ClosePopupWebView,
        OPEN_SELECT_USEITEM = (int)CommonEvent.OpenPopupSelectUseItem,
        CLOSE_SELECT_USEITEM = (int)CommonEvent.ClosePopupSelectUseItem,
        OPEN_GUILD_ATTENDANCE = (int)CommonEvent.OpenGuildAttendance,
        CLOSE_GUILD_ATTENDANCE = (int)CommonEvent.CloseGuildAttendance,
        OPEN_GUILD_INFO = (int)CommonEvent.OpenGuildInfo,
        CLOSE_GUILD_INFO = (int)CommonEvent.CloseGuildInfo,
    }

    /// <summary>
    /// Main key of the events UI_Common handles.
    /// </summary>
    public enum EVENT_STAGE
    {
        /// <summary>
        /// Every CreateEvent in this class and the release in OnDestroy cast this value to int, so
        /// they all share the TOOLTIP key.
        /// </summary>
        MAIN = EventManager.EventType.TOOLTIP,
    }

    // UI_Common's only state (CommonState.Default, always true) under the names the popups use.
    public enum e_UI_State
    {
        /// <summary>
        /// Equal to 0 as an int, like every other alias of CommonState.Default.
        /// </summary>
        UI_POPUP = (int)CommonState.Default,
    }

    public enum EVENT_SUBCODE
    {
        /// <summary>
        /// Also 0, shared with CommonState.Default, e_UI_State.UI_POPUP and
        /// UI_COMMON_EVENT.BACK_BUTTON; the types differ but the ints match.
        /// </summary>
        RESULT_OK = (int)CommonState.Default,
    }

    public enum UI_COMMON_EVENT
    {
        /// <summary>
        /// Also 0 as an int.
        /// </summary>
        BACK_BUTTON = (int)CommonState.Default,
    }

    // Tooltip events of the tutorial exception (main key EventManager.EventType.TOOLTIP_EXCEPTION).
    public enum EventTooltipException
    {
        /// <summary>
        /// Implicitly 0 and 1, the same raw values as OpenTooltip and CloseTooltip, so these events
        /// are told apart by main key, not by value.
        /// </summary>
        OPEN_EXCEPTION_TUTORIAL,
        CLOSE_EXCEPTION_TUTORIAL,
    }

    public enum CommonState
    {
        /// <summary>
        /// The only state value; CreateEventState passes it for both integer arguments.
        /// </summary>
        Default = 0,
    }

    /// <summary>
    /// Instantiates the option popup as a child named Panel_Option, the name CloseOptionUI searches
    /// for. Nothing here checks for an existing panel, so each call adds another child. It returns
    /// early, with a log, when the prefab or the UI_PopupOption component is missing.
    /// </summary>
    public void OpenOptionUI()
    {
        // 옵션 팝업 생성
        GameObject clone = CreateUIPrefab( "Prefabs/OutGame/OutGame_Common/Popup_Option", "Panel_Option", transform );
        if( clone == null )
            return;

        UI_PopupOption option = clone.GetComponent<UI_PopupOption>();
        if( option == null )
        {
            LogMgr.LogError(LogEnum.Default, "[UI_Common : OpenOptionUI] Fail GetComponent. Component Name = UI_PopupOpton" );
            return;
        }

        option.Open();
    }

    public void CloseOptionUI()
    {
        // Restarts the chat UI with the active scene's name before the lookup, so this happens
        // even when no option panel is found.
        UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);
        // transform.Find without a path matches a direct child by name; Destroy removes it at the
        // end of the frame.
        Transform crntTr = transform.Find( "Panel_Option" );
        if( crntTr == null )
            return;

        Destroy( crntTr.gameObject );
    }

    public void ChangeLabelText(string label, string text)
    {
        // Looks the label up through the static container, so the live instance's Awake must
        // already have run.
        UILabel labelUi = ui_container.GetNGUI<UILabel>(label);
        labelUi.text = text;
    }

    public void OpenNameChangeUI(UI_PopupNameChange.NameChangeType type)
    {
        // On refusal CheckIsPossibleNameChange has already shown the error tooltip and nothing is
        // created.
        if (CheckIsPossibleNameChange(type))
        {
            GameObject clone = CreateUIPrefab("Prefabs/OutGame/OutGame_Common/Popup_NameChange", "Popup_NameChange", transform);
            if (clone == null)
                return;

            UI_PopupNameChange option = clone.GetComponent<UI_PopupNameChange>();
            if (option == null)
            {
                LogMgr.LogError(LogEnum.Default, "[UI_Common : OpenOptionUI] Fail GetComponent. Component Name = UI_PopupOpton");
                return;
            }

            option.Open(type);
            // Registers the popup with SupportManager as NAME_CHANGE, with CloseNameChangeUI as
            // its close action; that method finds the popup by the Popup_NameChange name given
            // above.
            SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.NAME_CHANGE, new EventDelegate(CloseNameChangeUI));
        }
    }

    public void CloseNameChangeUI()
    {
        Transform crntTr = transform.Find("Popup_NameChange");
        if (crntTr == null)
            return;

        Destroy(crntTr.gameObject);
    }

    /// <summary>
    /// Starts from true, and only the two known types can turn it false; any other type passes
    /// unchecked. Character: the value of system variable row 5015 is read as an item unique id,
    /// and the player needs at least 1 of that item. Guild: leadership is tested before the item
    /// from row 5016, so a non-leader sees only the leader error. Example: a guild leader holding 0
    /// of that item gets IDS_GuildNameChange_Error and false.
    /// </summary>
    bool CheckIsPossibleNameChange(UI_PopupNameChange.NameChangeType type)
    {
        bool isPossible = true;

        TableDataSystemVariable data = null;
        switch(type)
        {
            case UI_PopupNameChange.NameChangeType.CHARACTER:
                data = TableManager.instance.tableDataSystemVariable.GetData(5015);
                if(GameItem.instance.GetItemAmount_UniqueID(data.value) < 1)
                {
                    CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Change_Nick_Error"));
                    isPossible = false;
                }
                break;
            case UI_PopupNameChange.NameChangeType.GUILD:
                data = TableManager.instance.tableDataSystemVariable.GetData(5016);
                if(GuildData.IsGuildLeader() == false)
                {
                    CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_GuildNameChange_MasterError"));
                    isPossible = false;
                }
                else if(GameItem.instance.GetItemAmount_UniqueID(data.value) < 1)
                {
                    CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_GuildNameChange_Error"));
                    isPossible = false;
                }
                break;
        }

        return isPossible;
    }

    #region SimpleItemInfoUI
    /// <summary>
    /// Reuses an existing Popup_SimpleItemInfo child and creates one only when none is found, so
    /// repeated calls refresh a single popup with the new item index and the passed transform.
    /// </summary>
    public void OpenPopupSimpleItemInfoUI(int itemIdx, Transform itemTr)
    {
        Transform crntTr = transform.Find("Popup_SimpleItemInfo");
        if(crntTr == null)
        {
            crntTr = CreateUIPrefab("Prefabs/OutGame/OutGame_Common/Popup_SimpleItemInfo", "Popup_SimpleItemInfo", transform).transform;
        }

        crntTr.GetComponent<UI_Popup_SimpleItemInfo>().Open(itemIdx, itemTr);
    }



    /// <summary>
    /// Destroy is deferred to the end of the frame, so an Open in the same frame still finds the
    /// object being destroyed and reuses it.
    /// </summary>
    public void ClosePopupSimpleItemInfoUI()
    {
        Transform crntTr = transform.Find("Popup_SimpleItemInfo");
        if(crntTr != null)
        {
            Destroy(crntTr.gameObject);
        }
    }
    #endregion

    // Move
    public static GameObject CreateUIPrefab( string _path, string _name, Transform _parent )
    {
        // Defaults to the parent's local origin at unit scale.
        return CreateUIPrefab( _path, _name, _parent, Vector3.zero, Vector3.one );
    }

    // Move
    public static GameObject CreateUIPrefab( string _path, string _name, Transform _parent,
                                             Vector3 _pos, Vector3 _scale )
    {
        // Loads the asset by path through AssetBundleManager and instantiates a copy; when the
        // clone is null, this logs the path and returns null to the caller.
        GameObject clone = Instantiate( RENNOTIA.AssetBundleManager.instance.Load( _path ) as GameObject );
        if( clone == null )
        {
            LogMgr.LogError(LogEnum.Default, string.Format( "[UI_Common : CreateUIPrefab] Fail Instantiate. Prefab Path = {0}", _path ) );
            return null;
        }

        // Assigning parent keeps the world position, so the local position and scale are set
        // afterwards to place the clone relative to _parent.
        clone.transform.parent = _parent;

        clone.transform.localPosition = _pos;
        clone.transform.localScale = _scale;
        // The name is what transform.Find later uses to close or reuse the popup, for example
        // Panel_Option or Popup_NameChange.
        clone.transform.name = _name;

        return clone;
    }
}
