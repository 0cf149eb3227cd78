/*
 * Keeps the dots and up-marks of the main category and shortcut UI in step with game state, one
 * NewNotice entry per NoticeType in a serialized list. A lazily found or created singleton
 * survives scene loads; on Start it creates its event state, binds handlers for the NOTICE
 * sub-events and posts a Refresh event. RefreshNotice clears the dots for one type or all,
 * re-evaluates them through SetNewNotice and its Exist checks, then updates the top-depth category
 * and the extend button, and may post follow-up requests for dungeon and achievement data.
 * UpdateUpNotice and ResetUpNotice drive the separate up-mark, which is handled only for ITEM.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One entry per tracked NoticeType; dirtyMark changes only through SetDirtyMark, so the DRAGONBALL
/// and POSTBOX paths, which call the shortcut UI directly, leave it as it was, and RefreshExtend
/// reads it to light the extend button.
/// </summary>
[System.Serializable]
public class NewNotice
{
    public NoticeType               type;           // 새로운 알림 종류
    public bool                     dirtyMark;      // Dot

    /// <summary>
    /// Defaults to NONE with no dot; SetNewNotice rejects NONE, so an entry left at these defaults
    /// is never lit by it.
    /// </summary>
    public NewNotice()
    {
        this.type       = NoticeType.NONE;
        this.dirtyMark  = false;
    }
}

/// <summary>
/// Event parameter carrying a NoticeType in its own field, separate from the base param value that
/// EventReceivedNotice casts.
/// </summary>
public class EventParamNotice : EventManager.EventParam
{
    public NoticeType               type;

	public EventParamNotice()
	{
	}
}

public class NoticeManager : MonoBehaviour
{
    /// <summary>
    /// Cached singleton, filled on first access to instance by a scene search or by creating a new
    /// GameObject.
    /// </summary>
    private static NoticeManager    instance_               = null;

    /// <summary>
    /// Serialized so entries are set on the component; this class never adds or removes entries,
    /// and SetNewNotice and ResetNewNotice ignore any type that has no entry here.
    /// </summary>
    [SerializeField]
    private List<NewNotice>         listNewNotice           = new List<NewNotice>();

    //────────────────────────────────────────────────────────────────────
    public enum NoticeState
    {
        /// <summary>
        /// The only state id used; CreateEventState and every SetEventFunc pair it with the
        /// singleton's hash.
        /// </summary>
        Default                             = 0,
    }

    //────────────────────────────────────────────────────────────────────
    public enum eNoticeEvent
    {
        /// <summary>
        /// Sub-ids under EventManager.eEvent.NOTICE; RegisterEvent binds a handler to every value
        /// except Initialize, which only CreateEventInitialize posts.
        /// </summary>
        Initialize                      = 0,        // 초기화
        Refresh,                                    // 갱신 요청
        Request_Achievement,                        // 업-적 정보 요청
        Request_SingleDungeon,                      // 던전 정보 요청
        Received_SingleDungeon,                     // 던전 데이터 갱신 True
        Received_PostBox,                           // 우편함 정보 갱신
        Received_DrangonBall,                       // 드래곤볼 갱신
        Received_Achievement,                       // 업적 갱신
        Current_CallTitle,                          // 칭호 and 호칭 확인
        Current_MyGuild,                            // 길드게시판 갱신
        Current_CollectionBook,                     // 도감 컬렉션북 갱신
        Currnet_UpgradeClass,                       // 진화 확인
    }


    //────────────────────────────────────────────────────────────────────
    public static NoticeManager instance
    {
        // Searches the scene for an existing NoticeManager once, creates a GameObject named
        // NoticeManager holding a new one only if none is found, and returns the cached reference
        // on later calls.
        get
        {
            if (instance_ == null)
            {
                instance_ = GameObject.FindObjectOfType<NoticeManager>();

                if (instance_ == null)
                {
                    GameObject container = new GameObject();
                    container.name      = "NoticeManager";
                    instance_           = container.gameObject.AddComponent<NoticeManager>();
                }
            }

            return instance_;
        }
    }

    //────────────────────────────────────────────────────────────────────
    void Awake()
    {
        // Any copy that is not the singleton destroys its GameObject and returns before
        // DontDestroyOnLoad.
        if (instance != this)
        {
            Destroy(gameObject);
            return;
        }

        // Keeps the singleton alive across scene loads, so the dot state held in listNewNotice
        // persists.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Releases the NOTICE event objects and the event state keyed by the singleton's hash, the
    /// same ids used in RegisterEvent and CreateEventState, then destroys the GameObject.
    /// </summary>
    void Destroy()
    {        
        EventManager.instance.ReleaseEventObject((int)EventManager.eEvent.NOTICE);
        EventManager.instance.ReleaseEventState(instance.GetHashCode());

        Destroy(gameObject);
    }

    //────────────────────────────────────────────────────────────────────
    void Start()
    {
        // The hash and NoticeState.Default created first are the pair every SetEventFunc in
        // RegisterEvent names, and the Refresh event is posted only after its handler is bound.
        CreateEventState();
        RegisterEvent();
        CreateEventRefresh();
    }

    //────────────────────────────────────────────────────────────────────
    void CreateEventState()
    {
        // The state's condition callback always returns true.
        EventManager.instance.CreateEventState(instance.GetHashCode(), (int)NoticeState.Default, 0, () =>
        {
            return true;
        });
    }

    //────────────────────────────────────────────────────────────────────
    void RegisterEvent()
    {
        // 갱신 요청
        EventManager.EventObject eventObject    = null;
        // Each pair of calls creates an event object for one NOTICE sub-id on this GameObject and
        // binds a handler under the hash and state from CreateEventState.
        eventObject                             = EventManager.instance.CreateEventObject((int)EventManager.eEvent.NOTICE, (int)eNoticeEvent.Refresh, this.gameObject);
        eventObject.SetEventFunc(instance.GetHashCode(), (int)NoticeState.Default, new EventManager.EventFunc(EventClickedRefresh), true);

        // 업적 요청 EventManager.eEvent.NOTICE
        eventObject = EventManager.instance.CreateEventObject((int)EventManager.eEvent.NOTICE, (int)eNoticeEvent.Request_Achievement, this.gameObject);
        eventObject.SetEventFunc(instance.GetHashCode(), (int)NoticeState.Default, new EventManager.EventFunc(EventRequestAchievement), true);

        // 심볼 스테이지 동기화 스테이트 요청 EventManager.eEvent.NOTICE
        eventObject = EventManager.instance.CreateEventObject((int)EventManager.eEvent.NOTICE, (int)eNoticeEvent.Request_SingleDungeon, this.gameObject);
        eventObject.SetEventFunc(instance.GetHashCode(), (int)NoticeState.Default, new EventManager.EventFunc(EventRequestSingleDungeon), true);

        // 심볼 스테이지 동기화 EventManager.eEvent.NOTICE
        eventObject = EventManager.instance.CreateEventObject((int)EventManager.eEvent.NOTICE, (int)eNoticeEvent.Received_SingleDungeon, this.gameObject);
        // This and the following seven sub-ids share EventReceivedNotice, which takes the
        // NoticeType from the event parameter rather than from the sub-id, so each sender has to
        // pass the matching type.
        eventObject.SetEventFunc(instance.GetHashCode(), (int)NoticeState.Default, new EventManager.EventFunc(EventReceivedNotice), true);

        // 우편함 EventManager.eEvent.NOTICE
        eventObject = EventManager.instance.CreateEventObject((int)EventManager.eEvent.NOTICE, (int)eNoticeEvent.Received_PostBox, this.gameObject);
        eventObject.SetEventFunc(instance.GetHashCode(), (int)NoticeState.Default, new EventManager.EventFunc(EventReceivedNotice), true);

        // 가챠 머신
        eventObject = EventManager.instance.CreateEventObject((int)EventManager.eEvent.NOTICE, (int)eNoticeEvent.Received_DrangonBall, this.gameObject);
        eventObject.SetEventFunc(instance.GetHashCode(), (int)NoticeState.Default, new EventManager.EventFunc(EventReceivedNotice), true);

        // 업적 받기
        eventObject = EventManager.instance.CreateEventObject((int)EventManager.eEvent.NOTICE, (int)eNoticeEvent.Received_Achievement, this.gameObject);
        eventObject.SetEventFunc(instance.GetHashCode(), (int)NoticeState.Default, new EventManager.EventFunc(EventReceivedNotice), true);
        
        // 보유칭호 체크
        eventObject = EventManager.instance.CreateEventObject((int)EventManager.eEvent.NOTICE, (int)eNoticeEvent.Current_CallTitle, this.gameObject);
        eventObject.SetEventFunc(instance.GetHashCode(), (int)NoticeState.Default, new EventManager.EventFunc(EventReceivedNotice), true);

        // 길드게시판 갱신
        eventObject = EventManager.instance.CreateEventObject((int)EventManager.eEvent.NOTICE, (int)eNoticeEvent.Current_MyGuild, this.gameObject);
        eventObject.SetEventFunc(instance.GetHashCode(), (int)NoticeState.Default, new EventManager.EventFunc(EventReceivedNotice), true);

        // 컬렉션 북 갱신
        eventObject = EventManager.instance.CreateEventObject((int)EventManager.eEvent.NOTICE, (int)eNoticeEvent.Current_CollectionBook, this.gameObject);
        eventObject.SetEventFunc(instance.GetHashCode(), (int)NoticeState.Default, new EventManager.EventFunc(EventReceivedNotice), true);

        // 진화 갱신
        eventObject = EventManager.instance.CreateEventObject((int)EventManager.eEvent.NOTICE, (int)eNoticeEvent.Currnet_UpgradeClass, this.gameObject);
        eventObject.SetEventFunc(instance.GetHashCode(), (int)NoticeState.Default, new EventManager.EventFunc(EventReceivedNotice), true);
    }

    void CreateEventInitialize()
    {
        // Posts the Initialize sub-event with eEventDisseminate.None; RegisterEvent binds no
        // handler for Initialize.
        EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)EventManager.eEvent.NOTICE, (int)eNoticeEvent.Initialize, EventManager.eEventDisseminate.None);
    }

    void CreateEventRefresh()
    {
        // Posts the Refresh sub-event at startup; its bound handler, EventClickedRefresh, has an
        // empty body.
        EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)EventManager.eEvent.NOTICE, (int)eNoticeEvent.Refresh, EventManager.eEventDisseminate.None);
    }

    //────────────────────────────────────────────────────────────────────
    void EventClickedRefresh(EventManager.EventParam param_)
    {
    }

    //────────────────────────────────────────────────────────────────────
    void EventRequestAchievement(EventManager.EventParam param_)
    {
        // Achievement data is requested only while the quest list UI exists; otherwise the request
        // has no effect.
        if (null != UI_QuestListAll.instance)
            UI_QuestListAll.instance.Request_Achievement_Info();
    }

    void EventRequestSingleDungeon(EventManager.EventParam param_)
    {
    }

    //────────────────────────────────────────────────────────────────────
    void EventReceivedNotice(EventManager.EventParam param_)
    {
        // Refreshes only the dot for the NoticeType in the event's param value, with both request
        // flags false so that arriving data does not post another Request_SingleDungeon or
        // Request_Achievement.
        RefreshNotice((NoticeType)param_.param, false, false);
    }

    //────────────────────────────────────────────────────────────────────
    public void RefreshNotice(NoticeType _selectType = NoticeType.NONE, bool _bReqDungeonSingle = true, bool _bReqAchievement = true)
    {
        // Dots are rebuilt first from current data, then follow-up requests may be posted. For
        // example RefreshNotice(NoticeType.ACHIEVEMENT) redraws that dot, skips the dungeon branch
        // because the type is neither NONE nor DUNGEON_SINGLE, and posts Request_Achievement;
        // RefreshNotice() redraws all dots and posts both requests, the dungeon one only outside
        // PRIVATELOBBY.
        UpdateNewNotice(_selectType);

        if (_bReqDungeonSingle)
        {
            if (_selectType == NoticeType.NONE || _selectType == NoticeType.DUNGEON_SINGLE)
            {
                // The dungeon sync request is not posted while the loaded scene type is
                // PRIVATELOBBY.
                if (GlobalUtil.GetApplicationLoaded_SceneType() != E_SceneType.PRIVATELOBBY)
                    EventManager.instance.CreateEventRegister((int)EventManager.eEvent.NOTICE, (int)eNoticeEvent.Request_SingleDungeon, EventManager.eEventDisseminate.None);
            }
        }

        if (_bReqAchievement)
        {
            if (_selectType == NoticeType.NONE || _selectType == NoticeType.ACHIEVEMENT)
                EventManager.instance.CreateEventRegister((int)EventManager.eEvent.NOTICE, (int)eNoticeEvent.Request_Achievement, EventManager.eEventDisseminate.None);
        }
    }

    //────────────────────────────────────────────────────────────────────
    public void RefreshUpNotice(NoticeType _selectType = NoticeType.NONE, bool _bRequest = true)
    {
        // Only sets up-marks through UpdateUpNotice; no request event is posted here.
        UpdateUpNotice(_selectType);
    }

    NewNotice GetNoticeList(NoticeType _nType)
    {
        // Returns the first entry with this type, or null when there is none, so a second entry
        // with the same type is never consulted.
        return listNewNotice.Find(item => item.type == _nType);
    }

    /// <summary>
    /// Lights the extend button's dot when any entry's dirtyMark is set and clears it otherwise,
    /// stopping at the first marked entry; UI_Shortcut_MMO.instance is used without a null check,
    /// so callers here test it first.
    /// </summary>
    public void RefreshExtend()
    {
        var item = listNewNotice.GetEnumerator();
        while (item.MoveNext())
        {
            if (item.Current.dirtyMark)
            {
                UI_Shortcut_MMO.instance.SetDirty_Extend(true);

                return;
            }
        }

        UI_Shortcut_MMO.instance.SetDirty_Extend(false);
    }

    void UpdateNewNotice(NoticeType _selectType = NoticeType.NONE)
    {
        // Without both UI singletons nothing is reset or set, and listNewNotice keeps its old
        // dirtyMark values.
        if (null == UI_Shortcut_MMO.instance || null == UI_MainCategory.instance)
            return;

        // 해당 알림 삭제
        ResetNewNotice(_selectType);

        // 해당 알림만 갱신해준다.
        if (_selectType != NoticeType.NONE)
            SetNewNotice(_selectType);
        else
        {
            // All Refresh
            UI_MainCategory.instance.Clear_DirtyMark();

            // Each entry's type is re-evaluated by SetNewNotice. POSTBOX has no case here or in
            // ResetNewNotice's full reset, so the post dot is left as it was and changes only
            // through RefreshNotice(NoticeType.POSTBOX).
            var item = listNewNotice.GetEnumerator();
            while (item.MoveNext())
            {
                switch (item.Current.type)
                {
                    case NoticeType.ITEM:               SetNewNotice(item.Current.type);        break;
                    case NoticeType.SKILL:              SetNewNotice(item.Current.type);        break;
                    case NoticeType.ACHIEVEMENT:        SetNewNotice(item.Current.type);        break;
                    case NoticeType.EVENT_USER_ROLL:    SetNewNotice(item.Current.type);        break;
                    case NoticeType.DRAGONBALL:         SetNewNotice(item.Current.type);        break;
                    case NoticeType.CALL_TITLE:         SetNewNotice(item.Current.type);        break;
                    case NoticeType.GUILDMANAGER_MYGUILD: SetNewNotice(item.Current.type); break;
                    case NoticeType.COLLECTION_BOOK:    SetNewNotice(item.Current.type);        break;
                    case NoticeType.UPGRADE_CLASS:      SetNewNotice(item.Current.type);        break;
                    case NoticeType.EVENT:              SetNewNotice(item.Current.type);        break;
                    case NoticeType.FRIENDS:            SetNewNotice(item.Current.type);        break;

                    case NoticeType.DUNGEON_SINGLE:   SetNewNotice(item.Current.type);        break;
                    case NoticeType.NORMALMAKE:       SetNewNotice(item.Current.type);        break;

                    default:
                        break;
                }
            }
        }

        // NoticeType 중에 하나라도 설정되면, dirtyTopDepth = true;
        UI_MainCategory.instance.RefreshDirty_TopDepth();

        // 확장버튼에 Dot 여부
        RefreshExtend();
    }

    /// <summary>
    /// Sets up-marks only; clearing is left to ResetUpNotice. A specific type goes straight to
    /// SetUpNotice without checking listNewNotice, while the full pass acts only on ITEM entries.
    /// </summary>
    void UpdateUpNotice(NoticeType _selectType = NoticeType.NONE)
    {
        if (null == UI_Shortcut_MMO.instance || null == UI_MainCategory.instance)
            return;

        // 해당 알림만 갱신해준다.
        if (_selectType != NoticeType.NONE)
        {
            SetUpNotice((int)_selectType);
        }
        else
        {
            // 전체  갱신
            // 0 : 장비
            for (int i = 0; i < listNewNotice.Count; ++i)
            {
                var eType = listNewNotice[i].type;

                switch (eType)
                {
                    case NoticeType.ITEM:            SetUpNotice((int)eType);            break;
                    default:
                        break;
                }
            }
        }

        // NoticeType 중에 하나라도 설정되면, dirtyTopDepth = true;
        if (null != UI_MainCategory.instance)
            UI_MainCategory.instance.RefreshUp_TopDepth();

        RefreshExtend();
    }

    /// <summary>
    /// Sets the main category dot for the event and stores the same flag on the type's entry; with
    /// no entry only the UI changes, and with no UI only the entry changes.
    /// </summary>
    void SetDirtyMark(eEventDelegate _event, NoticeType _selectType, bool _visible)
    {
        if (null != UI_MainCategory.instance)
            UI_MainCategory.instance.SetDirty(_event, _visible);

        var notice = GetNoticeList(_selectType);
        if (null != notice)
        {
            notice.dirtyMark = _visible;
        }

    }

    /// <summary>
    /// Unlike SetDirtyMark this stores nothing in listNewNotice, so up-marks never count toward
    /// RefreshExtend.
    /// </summary>
    void SetUpMark(eEventDelegate _event, bool _visible)
    {
        if (null != UI_MainCategory.instance)
            UI_MainCategory.instance.SetUp(_event, _visible);
    }

    /// <summary>
    /// Only lights dots, never clears them, which is why UpdateNewNotice runs ResetNewNotice first;
    /// returns true when the type's condition held and a dot was set, and false for NONE, a type
    /// with no entry, or a missing UI_MainCategory.
    /// </summary>
    bool SetNewNotice(NoticeType _nType)
    {
        if (null == UI_MainCategory.instance)
            return false;

        var notice = GetNoticeList(_nType);
        if (_nType == NoticeType.NONE || null == notice)
            return false;

        bool bExistNew = false;

        // notice.type equals _nType here since GetNoticeList matched on it; a type with no case
        // sets nothing and returns false.
        switch (notice.type)
        {
            case NoticeType.ITEM:
                {
                    // The equipment dot shows for either new items or unspent stat points, on both
                    // the category and the shortcut.
                    if (ExsitItemList() || ExistStatPoint())
                    {
                        SetDirtyMark(eEventDelegate.EQUIPMENT, _nType, true);
                        if (null != UI_Shortcut_MMO.instance)
                            UI_Shortcut_MMO.instance.SetDirty_Equipment(true);
                        bExistNew = true;
                    }
                }
                break;
            case NoticeType.SKILL:
                {
                    if (ExistSkillPoint())
                    {
                        SetDirtyMark(eEventDelegate.SKILL, _nType, true);
                        if (null != UI_Shortcut_MMO.instance)
                            UI_Shortcut_MMO.instance.SetDirty_Skill(true);
                        bExistNew = true;
                    }
                }
                break;
            case NoticeType.ACHIEVEMENT:
                {
                    if (ExistAchievement())
                    {
                        SetDirtyMark(eEventDelegate.ACHIEVEMENT, _nType, true);
                        bExistNew = true;
                    }
                }
                break;
            case NoticeType.EVENT_USER_ROLL:
                {
                    if (ExistEventUserRoll())
                    {
                        SetDirtyMark(eEventDelegate.DAILYBOOK, _nType, true);
                        bExistNew = true;
                    }
                }
                break;
            case NoticeType.EVENT:
                {
                    if (ExistEventEventBoard())
                    {
                        SetDirtyMark(eEventDelegate.EVENT, _nType, true);
                        bExistNew = true;
                    }
                }
                break;
            case NoticeType.DUNGEON_SINGLE:
                {
                    if (ExistDungeonSingle())
                    {
                        SetDirtyMark(eEventDelegate.DUNGEON_SINGLE, _nType, true);
                        bExistNew = true;
                    }
                }
                break;
            // Dragonball lights only the shortcut's gacha dot and does not touch the entry's
            // dirtyMark.
            case NoticeType.DRAGONBALL:
                {
                    if (ExistDragonball() && null != UI_Shortcut_MMO.instance)
                    {
                        UI_Shortcut_MMO.instance.SetDirty_Gagha(true);
                        bExistNew = true;
                    }
                }
                break;
            case NoticeType.FRIENDS:
                {
                    if (SupportManager.instance.IsExistDirtyFlagInFriends())
                    {
                        SetDirtyMark(eEventDelegate.FRIEND, _nType, true);
                        bExistNew = true;
                    }
                }
                break;
            case NoticeType.POSTBOX:
                {
                    // The post dot likewise shows only on the shortcut and leaves dirtyMark
                    // untouched.
                    if (ExistPostBox() && null != UI_Shortcut_MMO.instance)
                    {
                        UI_Shortcut_MMO.instance.SetDirty_Post(true);
                        bExistNew = true;
                    }
                }
                break;
            case NoticeType.CALL_TITLE:
                {
                    if (ExistCallTitle())
                    {
                        SetDirtyMark(eEventDelegate.CALL_TITLE, _nType, true);
                        bExistNew = true;
                    }
                }
                break;
            case NoticeType.GUILDMANAGER_MYGUILD:
                if (GuildData.GetIsApproval())
                {
                    SetDirtyMark(eEventDelegate.GUILDMANAGER_MYGUILD, _nType, true);
                    bExistNew = true;
                }
                break;
            case NoticeType.COLLECTION_BOOK:
                {
                    if (SupportManager.instance.IsMainCategoryCollectionBookDot())
                    {
                        SetDirtyMark(eEventDelegate.COLLECTION_BOOK, _nType, true);
                        bExistNew = true;
                    }
                }
                break;
            case NoticeType.UPGRADE_CLASS:
                {
                    if (SupportManager.instance.IsUpgradeClass())
                    {
                        SetDirtyMark(eEventDelegate.UPGRADE_CLASS, _nType, true);
                        bExistNew = true;
                    }
                }
                break;
            case NoticeType.NORMALMAKE:
                {
                    if (SupportManager.instance.IsShowDirtyMarkNormalMakeItem())
                    {
                        SetDirtyMark(eEventDelegate.NORMAL_MAKE_ITEM, _nType, true);
                        bExistNew = true;
                    }
                }
                break;
         
                    
        }

        return bExistNew;
    }

    /// <summary>
    /// Clears the up-mark for one type; NONE only logs a warning and clears nothing, and any type
    /// other than ITEM goes straight to the extend refresh.
    /// </summary>
    public void ResetUpNotice(NoticeType _selectType = NoticeType.NONE )
    {
        if (_selectType == NoticeType.NONE)
        {
			LogMgr.LogWarning (LogEnum.Default, "[Error] NoticeManager의 ResetUpNotice _selectType = None");
            return;
        }

			switch (_selectType)
        {
            case NoticeType.ITEM:               
				SetUpMark(eEventDelegate.EQUIPMENT,false);
                if (null != UI_Shortcut_MMO.instance)
					UI_Shortcut_MMO.instance.SetUp_Equipment(false);
                break;
        }

        // 확장버튼에 Dot 여부
        if (null != UI_Shortcut_MMO.instance)
            RefreshExtend();
    }

    /// <summary>
    /// Takes the type as an int and casts it back; returns true for every value other than NONE
    /// once UI_MainCategory exists, including types with no case.
    /// </summary>
    bool SetUpNotice(int _index)
    {
        if (null == UI_MainCategory.instance)
            return false;

        if ((NoticeType)_index == NoticeType.NONE)
        {
			LogMgr.LogWarning (LogEnum.Default, "[Error] NoticeManager의 SetUpNotice = NONE");
            return false;
        }

        bool bExistNew  = true;
        var eType       = (NoticeType)_index;

        switch (eType)
        {
            case NoticeType.ITEM:
                {
					SetUpMark(eEventDelegate.EQUIPMENT,true);
                    if (null != UI_Shortcut_MMO.instance)
                        UI_Shortcut_MMO.instance.SetUp_Equipment(true);
                }
                break;

            default:
                break;
        }

        return bExistNew;
    }

    /// <summary>
    /// 해당 알림 삭제 NoticeType.NONE = 전체 삭제
    /// </summary>
    /// <param name="_selectType"></param>
    void ResetNewNotice(NoticeType _selectType = NoticeType.NONE)
    {
        // Clears one type's dot, or with NONE the dot of every listed type; the single-type path
        // does nothing when the type has no entry.
        if (_selectType != NoticeType.NONE)
        {
            var notice = GetNoticeList(_selectType);
            if (null == notice)
                return;

            switch (notice.type)
            {
                case NoticeType.ITEM:
                    SetDirtyMark(eEventDelegate.EQUIPMENT, _selectType, false);
                    if (null != UI_Shortcut_MMO.instance)
                        UI_Shortcut_MMO.instance.SetDirty_Equipment(false);
                    break;
                case NoticeType.SKILL:
                    SetDirtyMark(eEventDelegate.SKILL, _selectType, false);
                    if (null != UI_Shortcut_MMO.instance)
                        UI_Shortcut_MMO.instance.SetDirty_Skill(false);
                    break;
                case NoticeType.ACHIEVEMENT:
                    SetDirtyMark(eEventDelegate.ACHIEVEMENT, _selectType, false);
                    break;
                case NoticeType.EVENT_USER_ROLL:
                    SetDirtyMark(eEventDelegate.DAILYBOOK, _selectType, false);
                    break;
                case NoticeType.EVENT:
                    SetDirtyMark(eEventDelegate.EVENT, _selectType, false);
                    break;
                case NoticeType.DUNGEON_SINGLE:
                    SetDirtyMark(eEventDelegate.DUNGEON_SINGLE, _selectType, false);
                    break;
                case NoticeType.POSTBOX:
                    if (null != UI_Shortcut_MMO.instance)
                        UI_Shortcut_MMO.instance.SetDirty_Post(false);
                    break;
                // Dragonball has no dot to clear here; GameItem's GachaBoxCheck is called instead,
                // when GameItem exists.
                case NoticeType.DRAGONBALL:
                    if (null !=GameItem.instance)
                        GameItem.instance.GachaBoxCheck();
                    break;
                case NoticeType.FRIENDS:
                    SetDirtyMark(eEventDelegate.FRIEND, _selectType, false);
                    break;
                case NoticeType.CALL_TITLE:
                    SetDirtyMark(eEventDelegate.CALL_TITLE, _selectType, false);
                    break;
                case NoticeType.GUILDMANAGER_MYGUILD:
                    SetDirtyMark(eEventDelegate.GUILDMANAGER_MYGUILD, _selectType, false);
                    break;
                case NoticeType.COLLECTION_BOOK:
                    SetDirtyMark(eEventDelegate.COLLECTION_BOOK, _selectType, false);
                    break;
                case NoticeType.UPGRADE_CLASS:
                    SetDirtyMark(eEventDelegate.UPGRADE_CLASS, _selectType, false);
                    break;
                case NoticeType.NORMALMAKE:
                    SetDirtyMark(eEventDelegate.NORMAL_MAKE_ITEM, _selectType, false);
                    break;
            }
        }
        else
        {
            // 모든 알림 삭제
            var item = listNewNotice.GetEnumerator();
            // Same per-type clearing as the single-type branch, applied to each entry; POSTBOX has
            // no case here, so the post dot survives a full reset.
            while (item.MoveNext())
            {
                // 해당 공지 Dot 삭제
                switch (item.Current.type)
                {
                    case NoticeType.ITEM:
                        SetDirtyMark(eEventDelegate.EQUIPMENT, item.Current.type, false);
                        if (null != UI_Shortcut_MMO.instance)
                            UI_Shortcut_MMO.instance.SetDirty_Equipment(false);
                        break;
                    case NoticeType.SKILL:
                        SetDirtyMark(eEventDelegate.SKILL, item.Current.type, false);
                        if (null != UI_Shortcut_MMO.instance)
                            UI_Shortcut_MMO.instance.SetDirty_Skill(false);
                        break;
                    case NoticeType.ACHIEVEMENT:
                        SetDirtyMark(eEventDelegate.ACHIEVEMENT, item.Current.type, false);
                        break;
                    case NoticeType.EVENT_USER_ROLL:
                        SetDirtyMark(eEventDelegate.DAILYBOOK, item.Current.type, false);
                        break;
                    case NoticeType.EVENT:
                        SetDirtyMark(eEventDelegate.EVENT, item.Current.type, false);
                        break;
                    case NoticeType.DUNGEON_SINGLE:
                        SetDirtyMark(eEventDelegate.DUNGEON_SINGLE, item.Current.type, false);
                        break;
                    case NoticeType.DRAGONBALL:
                        if (null != GameItem.instance)
                            GameItem.instance.GachaBoxCheck();
                        break;
                    case NoticeType.FRIENDS:
                        SetDirtyMark(eEventDelegate.FRIEND, item.Current.type, false);
                        break;
                    case NoticeType.CALL_TITLE:
                        SetDirtyMark(eEventDelegate.CALL_TITLE, item.Current.type, false);
                        break;
                    case NoticeType.GUILDMANAGER_MYGUILD:
                        SetDirtyMark(eEventDelegate.GUILDMANAGER_MYGUILD, item.Current.type, false);
                        break;
                    case NoticeType.COLLECTION_BOOK:
                        SetDirtyMark(eEventDelegate.COLLECTION_BOOK, item.Current.type, false);
                        break;
                    case NoticeType.UPGRADE_CLASS:
                        SetDirtyMark(eEventDelegate.UPGRADE_CLASS, item.Current.type, false);
                        break;
                    case NoticeType.NORMALMAKE:
                        SetDirtyMark(eEventDelegate.NORMAL_MAKE_ITEM, item.Current.type, false);
                        break;
                }
            }
        }
    }

    //────────────────────────────────────────────────────────────────────
    bool ExsitItemList()
    {
        // 보유 아이템 중 New 뉴라벨 아이템 있는지 확인
        int newItemCount    = GameItem.instance.GetNewItemCount_All();
        // Any count of zero or less, negative included, means no new items.
        if (newItemCount <= 0)
            return false;

        return true;
    }

    //────────────────────────────────────────────────────────────────────
    bool ExistStatPoint()
    {
        return SupportManager.instance.GetNoticeStatPoint();
    }

    //────────────────────────────────────────────────────────────────────
    bool ExistSkillPoint()
    {
        return SupportManager.instance.GetNoticeSkillPoint();
    }

    //────────────────────────────────────────────────────────────────────
    
    bool ExistAchievement()
    {
        // Reads the quest list UI's isDirty flag, so the achievement dot can only light while that
        // UI exists.
        if (null != UI_QuestListAll.instance && UI_QuestListAll.instance.isDirty)
            return true;

        return false;
    }

    //────────────────────────────────────────────────────────────────────
    bool ExistDungeonSingle()
    {
        // The dungeon dot follows the single dungeon UI's own mark and stays off when that UI is
        // absent.
        if (null != UI_SingleDungeon.instance)
            return UI_SingleDungeon.instance.IsDirtyMark();

        return false;
    }

    //────────────────────────────────────────────────────────────────────
    bool ExistDragonball()
    {
        // The Dragonball dot means the world map inventory reports full; with no such UI it stays
        // off.
        if (null != UI_WorldMap_Inventory.instance)
            return UI_WorldMap_Inventory.instance.IsFull();

        return false;
    }

    //────────────────────────────────────────────────────────────────────
    bool ExistPostBox()
    {
        // Checks the New mail state registered in EventManager under UI_Mail's type hash rather
        // than asking a mail UI instance.
        if (EventManager.instance.GetEventState(typeof(UI_Mail).GetHashCode(), (int)UI_Mail.eMailEventState.New))
        {
            return true;
        }

        return false;
    }

    bool ExistEventUserRoll()
    {
        // Always false, so EVENT_USER_ROLL never gets a dot from SetNewNotice.
        return false;
    }

    bool ExistEventEventBoard()
    {
        return SupportManager.instance.GetNoticeEventBoard();
    }

    bool ExistCallTitle()
    {
        return NickTitleData.CheckNewTitle();
    }
}
