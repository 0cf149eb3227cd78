/*
 * A MonoBehaviour that drives an event board popup. It registers handlers with EventManager, and
 * when the event table packet arrives it rebuilds one content panel and one tab ("depth") item for
 * every event whose time window contains the current time. Later packets carry progress updates,
 * change lists, completions and server kill counts, and each is routed to the panel component that
 * matches the event's board type. listEventInfo and listItemDepth are the shared state; every
 * lookup helper walks them, so the open, update and complete handlers find nothing until table
 * info has built them. After most updates the board refreshes the per-tab dirty marks and the
 * combined notice flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using MMO;
using RENNOTIA;

public class UI_EventBoard : MonoBehaviour 
{
    /// <summary>
    /// Created at the end of CreateEventState from this transform; in the code shown it is only
    /// used to find the close button.
    /// </summary>
    private NGUIContainer uiContainer = null;
    private UILabel labelPopupTitle = null;
    /// <summary>
    /// The tab scroll view. Its position is reset after every rebuild or release so the list starts
    /// at the top.
    /// </summary>
    private UIScrollView scrollViewDepth = null;
    /// <summary>
    /// Parent of the tab items created in MakeUI. GetEventDepth and SetSelectDepth walk its child
    /// list and expect every child to carry a UI_EventBoard_Depth0.
    /// </summary>
    private UIGrid gridDepth = null;
    /// <summary>
    /// Parent under which MakeUI instantiates each event's content panel.
    /// </summary>
    private Transform panelTransfrom = null;
    private Transform anchorLT = null;
    private Transform anchorRB = null;

    /// <summary>
    /// One entry per event that passed MakeUI's time filter and whose prefab loaded, in packet
    /// order. ReleasePanel clears it. The lookup helpers return the first match, so with duplicate
    /// event IDs only the earliest entry is reachable.
    /// </summary>
    private List<EventInfo> listEventInfo = new List<EventInfo>();
    /// <summary>
    /// Tab GameObjects created in MakeUI. ReleasePanel destroys each one and then clears the list.
    /// </summary>
    private List<GameObject> listItemDepth = new List<GameObject>();

    /// <summary>
    /// Tracks the visibility set through SetVisible. EventBoardTableInfo reads it to hide the
    /// board, and restart chat, before rebuilding. EventBoardClose's null-param path deactivates
    /// the object without changing this flag.
    /// </summary>
    public bool isEventBoard = false;
   
    private List<string> prefabPathBoard = new List<string>();

    /// <summary>
    /// One-shot latch. EventBoardOpenFirstUpdate clears it and EventBoardCloseFirstUpdate sets it,
    /// so between two opens the beginning notice from the close handler fires at most once.
    /// </summary>
    private bool firstUpdate = false;
    static private EventDelegate.Callback apk = null;

    /// <summary>
    /// Caches child components by fixed hierarchy paths. Transform.Find returns null for a missing
    /// path, and the chained GetComponent then throws, so the prefab must contain every path
    /// listed. Awake runs before Start, so these fields are set before any handler is registered.
    /// </summary>
    void Awake()
    {
        this.labelPopupTitle = base.transform.Find("Frame/BG/lbl_title").GetComponent<UILabel>();
        this.scrollViewDepth = base.transform.Find("Frame/Depth_0").GetComponent<UIScrollView>();
        this.gridDepth = base.transform.Find("Frame/Depth_0/Grid").GetComponent<UIGrid>();
        this.panelTransfrom = base.transform.Find("Frame/Board_Tran").GetComponent<Transform>();
        this.anchorLT = base.transform.Find("Frame/tran_anchor_LT").GetComponent<Transform>();
        this.anchorRB = base.transform.Find("Frame/tran_anchor_RB").GetComponent<Transform>();
    }

    void Start()
    {
        // Registration waits until Start, so Awake has already resolved the child references that
        // the handlers use.
        CreateEventState();
    }

    /// <summary>
    /// Registers one EVENT_UI handler per event ID on this game object. Each uses priority Lv2 and
    /// the key typeof(UI_Common).GetHashCode(), then the close button is wired up. Each block
    /// creates a fresh event object and attaches exactly one method to it; to add a new message,
    /// add another create-and-set pair.
    /// </summary>
    private void CreateEventState()
    {
        EventManager.EventObject eventObject = null;

        // Table
        eventObject = EventManager.instance.CreateEventObject((int)EventManager.eEventKind.EVENT_UI, (int)EventManager.eEventID.EVENTBOARD_TABLE_INFO, base.gameObject);
        // Table info is the only handler that builds panels and tabs. All other handlers work on
        // what it leaves in listEventInfo.
        eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)EventManager.ePriority.Lv2, EventBoardTableInfo, true);

        // Open
        eventObject = EventManager.instance.CreateEventObject((int)EventManager.eEventKind.EVENT_UI, (int)EventManager.eEventID.EVENTBOARD_OPEN, base.gameObject);
        eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)EventManager.ePriority.Lv2, EventBoardOpen, true);

        // Info
        eventObject = EventManager.instance.CreateEventObject((int)EventManager.eEventKind.EVENT_UI, (int)EventManager.eEventID.EVENTBOARD_UPDATE_INFO, base.gameObject);
        eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)EventManager.ePriority.Lv2, EventBoardUpdateInfo, true);

        // ChangeInfo
        eventObject = EventManager.instance.CreateEventObject((int)EventManager.eEventKind.EVENT_UI, (int)EventManager.eEventID.EVENTBOARD_CHANGE_INFO, base.gameObject);
        eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)EventManager.ePriority.Lv2, EventBoardChangeInfo, true);

        // Complete
        eventObject = EventManager.instance.CreateEventObject((int)EventManager.eEventKind.EVENT_UI, (int)EventManager.eEventID.EVENTBOARD_COMPLETE, base.gameObject);
        eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)EventManager.ePriority.Lv2, EventBoardComplete, true);

        // Close
        eventObject = EventManager.instance.CreateEventObject((int)EventManager.eEventKind.EVENT_UI, (int)EventManager.eEventID.EVENTBOARD_CLOSE, base.gameObject);
        eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)EventManager.ePriority.Lv2, EventBoardClose, true);

        // SelectDepth
        eventObject = EventManager.instance.CreateEventObject((int)EventManager.eEventKind.EVENT_UI, (int)EventManager.eEventID.EVENTBOARD_SELECT_DEPTH, base.gameObject);
        // SetSelectDepth is public and also called directly by EventBoardOpen. Through this
        // registration it can also be driven by an event carrying an EventBoardDepth, for example
        // from a tab item.
        eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)EventManager.ePriority.Lv2, SetSelectDepth, true);

        // ChangeSelectDayInfo
        eventObject = EventManager.instance.CreateEventObject((int)EventManager.eEventKind.EVENT_UI, (int)EventManager.eEventID.EVENTBOARD_CHANGE_DAY, base.gameObject);
        eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)EventManager.ePriority.Lv2, EventBoardChangeSelectDayInfo, true);

        // OpenFirstUpdate
        eventObject = EventManager.instance.CreateEventObject((int)EventManager.eEventKind.EVENT_UI, (int)EventManager.eEventID.EVENTBOARD_OPEN_BEGIN_UPDATE, base.gameObject);
        // The open and close "first update" pair toggles the firstUpdate latch and does not touch
        // panels.
        eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)EventManager.ePriority.Lv2, EventBoardOpenFirstUpdate, true);

        // CloseFirstUpdate
        eventObject = EventManager.instance.CreateEventObject((int)EventManager.eEventKind.EVENT_UI, (int)EventManager.eEventID.EVENTBOARD_CLOSE_BEGIN_UPDATE, base.gameObject);
        eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)EventManager.ePriority.Lv2, EventBoardCloseFirstUpdate, true);

        // ServerKill
        eventObject = EventManager.instance.CreateEventObject((int)EventManager.eEventKind.EVENT_UI, (int)EventManager.eEventID.EVENTBOARD_UPDATE_SERVERINFO, base.gameObject);
        // Server kill info arrives separately from the table, after EventBoardOpen requests it for
        // each server-type event.
        eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)EventManager.ePriority.Lv2, EventBoardChangeInfoServerKill, true);
     
        uiContainer = new NGUIContainer(base.transform);

        // 닫기 버튼
        this.uiContainer.GetNGUI<UIButton>("Frame/BG/btn_close").onClick.Add(new EventDelegate(delegate () {
            // The close button does not hide the board directly. It raises EVENTBOARD_CLOSE with
            // param true, so EventBoardClose takes its SetVisible(false) path, which restarts
            // chat, and also closes the support popup and the web view.
            EventManager.EventParam eventParam = new EventManager.EventParam();
            eventParam.param = true;
            EventManager.instance.CreateEventRegister((int)EventManager.eEventKind.EVENT_UI, (int)EventManager.eEventID.EVENTBOARD_CLOSE, eventParam);

            // Fired right after the close request is queued, independent of the firstUpdate latch
            // used by EventBoardCloseFirstUpdate.
            CommonMethod.CreateEventImplementNextBeginingNotice();
        }));  
    }

    /// <summary>
    /// Empties the cached lists and releases event state registered under the key
    /// typeof(UI_EventBoard).GetHashCode().
    /// </summary>
    void Destroy()
    {
        listEventInfo.Clear();
        prefabPathBoard.Clear();

        EventManager.instance.ReleaseEventState(typeof(UI_EventBoard).GetHashCode());
    }

    /// <summary>
    /// Url 외부처리 이벤트 타입보드 인지?
    /// </summary>
    /// <param name="eventBoardType"></param>
    /// <returns></returns>
    private bool IsUrlExternalBoardType(eEventBoardType eventBoardType)
    {
        // Only these seven members count as URL boards. GetPrefab maps exactly the same seven to
        // Event_URL, so the two lists must be changed together.
        if (eventBoardType == eEventBoardType.URL_EXTERNAL_1
            || eventBoardType == eEventBoardType.URL_EXTERNAL_2
            || eventBoardType == eEventBoardType.URL_EXTERNAL_3
            || eventBoardType == eEventBoardType.URL_EXTERNAL_4
            || eventBoardType == eEventBoardType.URL_EXTERNAL_8
            || eventBoardType == eEventBoardType.URL_EXTERNAL_9
            || eventBoardType == eEventBoardType.URL_EXTERNAL_10)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 달성도가 적용되는 몬스터킬 보드 타입인가?
    /// </summary>
    /// <param name="eventBoardType"></param>
    /// <returns></returns>
    private bool IsMonsterKillPrivateType(eEventBoardType eventBoardType)
    {
        // These are the charge and spend board types that reuse the private monster-kill panel and
        // component. MONSTERKILL_PRIVATE itself is not in the list, so every caller tests it
        // separately alongside this helper.
        if (eventBoardType == eEventBoardType.ACCUMULATE_CHARGE
            || eventBoardType == eEventBoardType.DAILY_ACCUMULATE_CHARGE
            || eventBoardType == eEventBoardType.CHARGE_DATE
            || eventBoardType == eEventBoardType.ACCUMULATE_SPEND
            || eventBoardType == eEventBoardType.SPECIAL_ITEM_CHARGE_COUNT_)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Maps a board type to its panel prefab path. It returns string.Empty for NONE and for any
    /// type without an entry. When the load in MakeUI yields no GameObject, that event gets neither
    /// a panel nor a tab.
    /// </summary>
    private string GetPrefab(eEventBoardType eventBoardType)
    {
        if (eventBoardType == eEventBoardType.NONE)
        {
            return string.Empty;
        }

        // The table is rebuilt on every call, once per event during MakeUI.
        Dictionary<eEventBoardType, string> dicPrefabPath = new Dictionary<eEventBoardType, string>();
        dicPrefabPath[eEventBoardType.DAY_7] = "Prefabs/OutGame/EventBoard/Event_Day7";
        dicPrefabPath[eEventBoardType.DAY_MISSION] = "Prefabs/OutGame/EventBoard/Event_DayMission";

        // 상대경로별 UI동일
        dicPrefabPath[eEventBoardType.URL_EXTERNAL_1] = "Prefabs/OutGame/EventBoard/Event_URL";
        dicPrefabPath[eEventBoardType.URL_EXTERNAL_2] = "Prefabs/OutGame/EventBoard/Event_URL";
        dicPrefabPath[eEventBoardType.URL_EXTERNAL_3] = "Prefabs/OutGame/EventBoard/Event_URL";
        dicPrefabPath[eEventBoardType.URL_EXTERNAL_4] = "Prefabs/OutGame/EventBoard/Event_URL";
        dicPrefabPath[eEventBoardType.URL_EXTERNAL_8] = "Prefabs/OutGame/EventBoard/Event_URL";
        dicPrefabPath[eEventBoardType.URL_EXTERNAL_9] = "Prefabs/OutGame/EventBoard/Event_URL";
        dicPrefabPath[eEventBoardType.URL_EXTERNAL_10] = "Prefabs/OutGame/EventBoard/Event_URL";
        
        // server
        dicPrefabPath[eEventBoardType.MONSTERKILL_PRIVATE] = "Prefabs/OutGame/EventBoard/Event_MonsterKill_Private";
        dicPrefabPath[eEventBoardType.MONSTERKILL_SERVER] = "Prefabs/OutGame/EventBoard/Event_MonsterKill_Server";
        dicPrefabPath[eEventBoardType.MONSTERKILL_SERVER_2] = "Prefabs/OutGame/EventBoard/Event_MonsterKill_Server";
        dicPrefabPath[eEventBoardType.GUILD_MISSION] = "Prefabs/OutGame/EventBoard/Event_GuildMission";

        dicPrefabPath[eEventBoardType.LOGIN_MISSION] = "Prefabs/OutGame/EventBoard/Event_Login";
        dicPrefabPath[eEventBoardType.PAYBACK_MISSION] = "Prefabs/OutGame/EventBoard/Event_Payment";
        dicPrefabPath[eEventBoardType.ROULETTE] = "Prefabs/OutGame/EventBoard/Event_Roulette";
        // IMAGEONLY and IMAGESTOREBUTTON share a prefab. EventBoardTableInfo tells them apart by
        // passing true as the third initUI argument only for IMAGESTOREBUTTON.
        dicPrefabPath[eEventBoardType.IMAGEONLY] = "Prefabs/OutGame/EventBoard/Event_ImageOneButton";
        dicPrefabPath[eEventBoardType.IMAGESTOREBUTTON] = "Prefabs/OutGame/EventBoard/Event_ImageOneButton";

        // These five entries must stay in step with IsMonsterKillPrivateType. The table, update
        // and complete handlers look for UI_EventBoard_MonsterKill_Private on panels of these
        // types.
        dicPrefabPath[eEventBoardType.ACCUMULATE_CHARGE] = "Prefabs/OutGame/EventBoard/Event_MonsterKill_Private";
        dicPrefabPath[eEventBoardType.DAILY_ACCUMULATE_CHARGE] = "Prefabs/OutGame/EventBoard/Event_MonsterKill_Private";
        dicPrefabPath[eEventBoardType.CHARGE_DATE] = "Prefabs/OutGame/EventBoard/Event_MonsterKill_Private";
        dicPrefabPath[eEventBoardType.ACCUMULATE_SPEND] = "Prefabs/OutGame/EventBoard/Event_MonsterKill_Private";
        dicPrefabPath[eEventBoardType.SPECIAL_ITEM_CHARGE_COUNT_] = "Prefabs/OutGame/EventBoard/Event_MonsterKill_Private";


        // ContainsKey guards the indexer, which would throw on a missing key, so unmapped types
        // such as any newly added enum member fall through to the empty path.
        if (dicPrefabPath.ContainsKey(eventBoardType))
        {
            return dicPrefabPath[eventBoardType];
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Showing pauses the chat UI and hiding restarts it for the current scene. Chat is toggled
    /// before the object's active state changes, and isEventBoard always follows the requested
    /// state.
    /// </summary>
    public void SetVisible(bool visible)
    {
        if(visible)
        {
            if (UI_Chatting.instance != null)
            {
                UI_Chatting.instance.StopChat_UI();
            }

            isEventBoard = true;
        }
        else
        {
            if (UI_Chatting.instance != null)
            {
                UI_Chatting.instance.StartChat_UI(CommonMethod.GetCurrentSceneName());
            }

            isEventBoard = false;
        }

        base.gameObject.SetActive(visible);
    }
	
    /// <summary>
    /// Full rebuild from the event table packet. Input must be an EventBoardParam whose
    /// receivedPacket is a Receive_Event_TableInfo; anything else is ignored without change.
    /// </summary>
    private void EventBoardTableInfo(EventManager.EventParam eventParam)
    {
        EventBoardParam eventBoardParam = eventParam as EventBoardParam;
        if (null == eventBoardParam)
        {
            return;
        }

        Receive_Event_TableInfo receivedPacket = eventBoardParam.receivedPacket as Receive_Event_TableInfo;
        if (null == receivedPacket)
        {
            return;
        }

        // Hides through SetVisible rather than SetActive so chat is restarted and isEventBoard is
        // cleared before the old panels go away.
        if (isEventBoard)
        {
            SetVisible(false);
        }

        // ResetPanel must run before ReleasePanel. ReleasePanel clears listEventInfo, so in the
        // reverse order nothing would be deactivated.
        ResetPanel();
        ReleasePanel();

        labelPopupTitle.text = CommonMethod.GetLocalText("IDS_Event_Ing_Desc");

        // Called with the default selectDepth of 0. Every new panel starts inactive until
        // SetSelectDepth activates one.
        MakeUI(receivedPacket.lst_event);
        
        // Second pass over the freshly built list: each active panel is initialized from the
        // packet's sub-lists according to its board type.
        foreach (EventInfo eventInfo in this.listEventInfo)
        {
            // Skips an entry whose panel did not instantiate; MakeUI still adds an EventInfo in
            // that case.
            if (eventInfo.panelGameObject == null)
            {
                continue;
            }

            // An inactive event keeps its panel but hides it, through the Day7 component when the
            // panel has one.
            if (!eventInfo.isActivate)
            {
                UI_EventBoard_Day7 inactiveDay7 = eventInfo.panelGameObject.GetComponent<UI_EventBoard_Day7>();
                if (inactiveDay7 != null)
                {
                    inactiveDay7.SetVisible(false);
                }
                else
                {
                    eventInfo.panelGameObject.SetActive(false);
                }
                continue;
            }
            
            // 이벤트의 sub 링크 id를 찾아서 해당 값에 맞는 데이터를 셋
            // => 이벤트간 한번만 보내도 되는 부분이 있어서 서버에서 재활용 패킷철함.
            int eventID = this.listEventInfo[listEventInfo.IndexOf(eventInfo)].eventID;
            long eventSubLinkID = eventInfo.eventSubLinkID;
            eEventBoardType eventBoardType = this.listEventInfo[listEventInfo.IndexOf(eventInfo)].eventBoardType;
            
            if (eventBoardType == eEventBoardType.DAY_7)
            {
                // Every lst_attend entry whose eventID equals the sub link calls initUI, so if the
                // server sends duplicates the last one applied wins.
                for (int i = 0; i < receivedPacket.lst_attend.Count; i++)
                {
                    if (eventSubLinkID == receivedPacket.lst_attend[i].eventID)
                    {
                        eventInfo.panelGameObject.GetComponent<UI_EventBoard_Day7>().initUI(eventID, receivedPacket.lst_attend[i]);
                    }
                }
            }
            else if(eventBoardType == eEventBoardType.DAY_MISSION)
            {
                for (int i = 0; i < receivedPacket.lst_attendMission.Count; i++)
                {
                    if (eventSubLinkID == receivedPacket.lst_attendMission[i].eventID)
                    {
                        // The day index comes from the event's own start and end times. Say it
                        // started 36 hours ago and ends later: CalculateNowDay returns 1. Once the
                        // end is past, it returns -1, this entry is skipped, and the panel gets no
                        // initUI call.
                        int nowDay = CalculateNowDay(eventInfo.dateStart, eventInfo.dateEnd);
                        if (nowDay < 0)
                        {
                            continue;
                        }
                        
                        // The whole lst_eventMission is handed over and the DayMission component
                        // picks its own rows.
                        eventInfo.panelGameObject.GetComponent<UI_EventBoard_DayMission>().initUI(nowDay, eventID, receivedPacket.lst_attendMission[i], receivedPacket.lst_eventMission);
                    }
                }
            }
            else if (IsUrlExternalBoardType(eventBoardType))
            {
                // URL형태인 이벤트는 한번에 처리
                URLEventPanelInitUI(receivedPacket.lst_attend, eventInfo);
            }
            else if (eventBoardType == eEventBoardType.MONSTERKILL_PRIVATE || IsMonsterKillPrivateType(eventBoardType))
            {
                // 몬스터킬형UI
                List<CSPACKET_TABLE_EVENT_COMMON_INFO> lstEventCommon = GetListEventCommonTableInfo(eventID, receivedPacket);
                if (lstEventCommon.Count > 0)
                {
                    eventInfo.panelGameObject.GetComponent<UI_EventBoard_MonsterKill_Private>()
                        .initUI(eventID, lstEventCommon, eventInfo.dateStart, eventInfo.dateEnd);
                }
                else
                {
                    eventInfo.panelGameObject.GetComponent<UI_EventBoard_MonsterKill_Private>().SetVisible(false);
                }
            }
            else if (eventBoardType == eEventBoardType.LOGIN_MISSION)
            {
                // 출첵이벤트UI
                List<CSPACKET_TABLE_EVENT_COMMON_INFO> lstEventCommon = GetListEventCommonTableInfo(eventID, receivedPacket);
                if (lstEventCommon.Count > 0)
                {
                    eventInfo.panelGameObject.GetComponent<UI_EventBoard_Login>().initUI(eventID, lstEventCommon);
                }
                else
                {
                    eventInfo.panelGameObject.GetComponent<UI_EventBoard_Login>().SetVisible(false);
                }
            }
            else if (eventBoardType == eEventBoardType.PAYBACK_MISSION)
            {
                // 결재이벤트UI
                List<CSPACKET_TABLE_EVENT_COMMON_INFO> lstEventCommon = GetListEventCommonTableInfo(eventID, receivedPacket);
                if (lstEventCommon.Count > 0)
                {
                    eventInfo.panelGameObject.GetComponent<UI_EventBoard_Payment>().initUI(eventID, lstEventCommon);
                }
                else
                {
                    eventInfo.panelGameObject.GetComponent<UI_EventBoard_Payment>().SetVisible(false);
                }
            }
            else if (eventBoardType == eEventBoardType.MONSTERKILL_SERVER)
            {
                // 서버이벤트UI
                List<CSPACKET_TABLE_EVENT_COMMON_INFO> lstEventCommon = GetListEventCommonTableInfo(eventID, receivedPacket);
                if (lstEventCommon.Count > 0)
                {
                    eventInfo.panelGameObject.GetComponent<UI_EventBoard_MonsterKill_Server>().initUI(eventID, lstEventCommon);
                }
                else
                {
                    eventInfo.panelGameObject.GetComponent<UI_EventBoard_MonsterKill_Server>().SetVisible(false);
                }
            }
            else if (eventBoardType == eEventBoardType.MONSTERKILL_SERVER_2)
            {
                // 서버이벤트UI
                List<CSPACKET_TABLE_EVENT_COMMON_INFO> lstEventCommon = GetListEventCommonTableInfo(eventID, receivedPacket);
                if (lstEventCommon.Count > 0)
                {
                    eventInfo.panelGameObject.GetComponent<UI_EventBoard_MonsterKill_Server>().initUI(eventID, lstEventCommon);
                }
                else
                {
                    eventInfo.panelGameObject.GetComponent<UI_EventBoard_MonsterKill_Server>().SetVisible(false);
                }
            }
            else if (eventBoardType == eEventBoardType.GUILD_MISSION)
            {
                // 길드이벤트UI
                List<CSPACKET_TABLE_EVENT_COMMON_INFO> lstEventCommon = GetListEventCommonTableInfo(eventID, receivedPacket);
                if (lstEventCommon.Count > 0)
                {
                    eventInfo.panelGameObject.GetComponent<UI_EventBoard_GuildMission>().initUI(eventID, lstEventCommon);
                }
                else
                {
                    eventInfo.panelGameObject.GetComponent<UI_EventBoard_GuildMission>().SetVisible(false);
                }
            }
            else if (eventBoardType == eEventBoardType.IMAGEONLY || eventBoardType == eEventBoardType.IMAGESTOREBUTTON)
            {
                if (eventInfo.panelGameObject != null)
                {
                    eventInfo.panelGameObject.GetComponent<UI_EventBoard_ImageOneButton>().initUI(eventID, eventInfo.url, eventBoardType != eEventBoardType.IMAGEONLY ? true : false);
                }
            }
        }

        // NGUI repositions the grid on its next update when repositionNow is set. ResetPosition
        // scrolls the tab list back to its start after the rebuild.
        gridDepth.repositionNow = true;
        this.scrollViewDepth.ResetPosition();
    }

    /// <summary>
    /// url 패널을 초기화하고 초기화한 패널을 전달한다.
    /// </summary>
    private void URLEventPanelInitUI(List<CSPACKET_TABLE_EVENT_ATTEND_7DAY> listAttend, EventInfo eventInfo)
    {
        // When the panel exists and is active, it is initialized with its own event ID and URL;
        // otherwise its URL component is told to hide.
        if (eventInfo.panelGameObject != null && eventInfo.isActivate)
        {
            // initUI runs once, whatever the number of entries in listAttend.
            eventInfo.panelGameObject.GetComponent<UI_EventBoard_URL>().initUI(eventInfo.eventID, eventInfo.url);
        }
        else
        {
            eventInfo.panelGameObject.GetComponent<UI_EventBoard_URL>().SetVisible(false);
        }
    }

    /// <summary>
    /// FindAll always returns a new list, empty when nothing matches and never null, which is why
    /// callers only test Count.
    /// </summary>
    private List<CSPACKET_TABLE_EVENT_COMMON_INFO> GetListEventCommonTableInfo(int eventID, Receive_Event_TableInfo receivedPacket)
    {
        List<CSPACKET_TABLE_EVENT_COMMON_INFO> findEventTableInfo = receivedPacket.lst_eventCommon.FindAll(item =>
        { 
            return item.eventID == eventID;
        });

        return findEventTableInfo;
    }

    /// <summary>
    /// Same filter for the update packet, where the mission row's field is event_ID rather than
    /// eventID.
    /// </summary>
    private List<CSPACKET_EVENT_MISSION> GetListEventCommonUpdateInfo(int eventID, Receive_Event_Info receivedPacket)
    {
        List<CSPACKET_EVENT_MISSION> findEventTableInfo = receivedPacket.lst_eventCommon.FindAll(item =>
        {
            return item.event_ID == eventID;
        });

        return findEventTableInfo;
    }
    
    /// <summary>
    /// Handles the server-wide kill count packet, which only server monster-kill panels consume.
    /// The event is found by ID, first match only. The panel is updated only if it has the server
    /// component and the packet carries at least one mission row.
    /// </summary>
    private void EventBoardChangeInfoServerKill(EventManager.EventParam eventParam)
    {
        EventBoardParam eventBoardParam = eventParam as EventBoardParam;

        if (null != eventBoardParam)
        {
            // 서버 이벤트 만 해당내용을 받는다.
            Receive_Event_Serverkill_Info receivedPacket = eventBoardParam.receivedPacket as Receive_Event_Serverkill_Info;
            if (receivedPacket != null)
            {
                // The event ID and the kill count are narrowed to int before use.
                int eventID = (int)receivedPacket.eventID;

                EventInfo eventInfo = this.GetEventInfoFromID(eventID);
                if (eventInfo != null && eventInfo.panelGameObject != null)
                {
                    List<CSPACKET_EVENT_SERVERKILL_INFO> lstEventServerkill = receivedPacket.lst_eventMission;

                    if(lstEventServerkill.Count > 0)
                    {
                        UI_EventBoard_MonsterKill_Server eventBoard = eventInfo.panelGameObject.GetComponent<UI_EventBoard_MonsterKill_Server>();
                        if(eventBoard != null)
                        {
                            eventBoard.Received_UpdateMission((int)receivedPacket.eventID, (int)receivedPacket.killcount_server, lstEventServerkill);

                            // 마킹
                            this.UpdateDirtyDepth(eventID, eventBoard.dirtyMark);
                        }
                    }
                }

                // 마킹
                this.UpdateDirtyMark();
            }
        }
    }

    /// <summary>
    /// Handles a completion reply. It first clears the quest list's waiting-for-server state, then
    /// passes the packet to the component that matches the completed event's board type.
    /// </summary>
    private void EventBoardComplete(EventManager.EventParam eventParam)
    {
        EventBoardParam eventBoardParam = eventParam as EventBoardParam;
        if (null != eventBoardParam)
        {
            Receive_Event_Complete receivedPacket = eventBoardParam.receivedPacket as Receive_Event_Complete;
            if (receivedPacket != null)
            {
                UI_QuestListAll.instance.SetWaitResponseServer(false);

                int eventID = (int)receivedPacket.eventID;
                EventInfo eventInfo = this.GetEventInfoFromID(eventID);
                // NONE when the event is not on the board; the null check that follows then skips
                // all the panel work, including the tooltip and sound.
                eEventBoardType eventType = eventInfo != null ? eventInfo.eventBoardType : eEventBoardType.NONE;

                if (eventInfo != null && eventInfo.panelGameObject != null)
                {
                    // DAY_7 panels receive the completion with no component null check and no
                    // tab-mark refresh, unlike the branches below.
                    if (eventType == eEventBoardType.DAY_7)
                    {
                        eventInfo.panelGameObject.GetComponent<UI_EventBoard_Day7>().Received_CompleteUI(receivedPacket);
                    }

                    if (eventType == eEventBoardType.DAY_MISSION)
                    {
                        UI_EventBoard_DayMission day = eventInfo.panelGameObject.GetComponent<UI_EventBoard_DayMission>();
                        if (day != null && receivedPacket.eventID == eventID)
                        {
                            day.Received_CompleteUI(receivedPacket);

                            // 마킹
                            this.UpdateDirtyDepth(eventID, day.dirtyMark);
                        }
                    }

                    if (eventType == eEventBoardType.MONSTERKILL_PRIVATE || IsMonsterKillPrivateType(eventType))
                    {
                        UI_EventBoard_MonsterKill_Private monsterKill = eventInfo.panelGameObject.GetComponent<UI_EventBoard_MonsterKill_Private>();
                        if (monsterKill != null && receivedPacket.eventID == eventID)
                        {
                            monsterKill.Received_CompleteUI(receivedPacket);

                            // 마킹
                            this.UpdateDirtyDepth(eventID, monsterKill.dirtyMark);
                        }
                    }

                    // Login, payment and guild follow the same shape: complete the UI, then copy
                    // the component's dirtyMark to its tab.
                    if (eventType == eEventBoardType.LOGIN_MISSION)
                    {
                        UI_EventBoard_Login login = eventInfo.panelGameObject.GetComponent<UI_EventBoard_Login>();
                        if (login != null && receivedPacket.eventID == eventID)
                        {
                            login.Received_CompleteUI(receivedPacket);

                            // 마킹
                            this.UpdateDirtyDepth(eventID, login.dirtyMark);
                        }
                    }

                    if (eventType == eEventBoardType.PAYBACK_MISSION)
                    {
                        UI_EventBoard_Payment payback = eventInfo.panelGameObject.GetComponent<UI_EventBoard_Payment>();
                        if (payback != null && receivedPacket.eventID == eventID)
                        {
                            payback.Received_CompleteUI(receivedPacket);

                            // 마킹
                            this.UpdateDirtyDepth(eventID, payback.dirtyMark);
                        }
                    }
                    
                    if (eventType == eEventBoardType.GUILD_MISSION)
                    {
                        UI_EventBoard_GuildMission guild = eventInfo.panelGameObject.GetComponent<UI_EventBoard_GuildMission>();
                        if (guild != null && receivedPacket.eventID == eventID)
                        {
                            guild.Received_CompleteUI(receivedPacket);

                            // 마킹
                            this.UpdateDirtyDepth(eventID, guild.dirtyMark);
                        }
                    }

                    // 마킹
                    this.UpdateDirtyMark();

                    /// 이벤트 완료메세지 표시
                    CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Event_Quest_Complete"));
                    SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.IMPACT_SEND_REWARD), 0.0f);
                }
            }
        }
    }

    /// <summary>
    /// Both arguments are Unix seconds counted from 1970-01-01 and compared with DateTime.UtcNow.
    /// The result is -1 when the end is not after now or the start is not before now. Otherwise it
    /// is the whole number of days elapsed: TimeSpan.Days truncates, so 10 hours after the start
    /// gives 0 and 36 hours gives 1.
    /// </summary>
    private int CalculateNowDay(double startTime, double endTime)
    {
        DateTime dateTimeStart = new System.DateTime(1970, 1, 1).AddSeconds(startTime);
        DateTime dateTimeEnd = new System.DateTime(1970, 1, 1).AddSeconds(endTime);

        var endDayDiff = dateTimeEnd - DateTime.UtcNow;

        if (endDayDiff.TotalSeconds <= 0)
        {
            // 이벤트 만료일이 지났으므로 -1리턴
            return -1;
        }

        TimeSpan nowtime = DateTime.UtcNow - dateTimeStart;

        if (nowtime.TotalSeconds <= 0)
        {
            return -1;
        }
        
        // Zero-based day index, as passed to the DayMission initUI.
        return nowtime.Days;
    }

    /// <summary>
    /// Opens the board. It asks the server for kill info on every server-type event, chooses the
    /// initial tab, shows the board and registers it as the support popup. It relies on
    /// listEventInfo already being built by the table handler.
    /// </summary>
    private void EventBoardOpen(EventManager.EventParam eventParam)
    {
        EventBoardParam eventBoardParam = eventParam as EventBoardParam;
        if (null == eventBoardParam)
        {
            return;
        }

        /// TableInfo 받는부분에서 Request_ServerKill_Info를 호출하면 서버에서 멀티스레드로 동작하는부분이 발생하여 데이터가 깨지는 경우가 발생할 수 있으므로
        /// 해당 부분은 BoardOpen 쪽으로 옮김
        foreach (EventInfo eventInfo in this.listEventInfo)
        {
            eEventBoardType eventBoardType = eventInfo.eventBoardType;
            if (eventBoardType == eEventBoardType.MONSTERKILL_SERVER || eventBoardType == eEventBoardType.MONSTERKILL_SERVER_2)
            {
                // One request per MONSTERKILL_SERVER or MONSTERKILL_SERVER_2 entry.
                WorldMap_PacketManager.instance.SendPacket(new Request_ServerKill_Info(WorldMap_CM_Protocol.CM_EVENT_SERVERKILL_INFO, eventInfo.eventID));
            }
        }

        // OpenPopup(SupportEvent)
        EventManager.EventParam depthParam = new EventManager.EventParam();

        depthParam.param = new EventBoardDepth();

        // The same object is read back as EventBoardDepth so its fields can be filled before
        // SetSelectDepth reads them.
        EventBoardDepth eventBoardDepth = depthParam.param as EventBoardDepth;

        // 게임내에 이벤트 셋팅정보가 존재하면 그것으로 넣는다.
        TableDataSystemClientCommand sysClientCommand = TableManager.instance.tableDataSystemClientCommand.GetData(1);

        if (sysClientCommand != null)
        {
            // Row 1 of the client command table, when present, overrides the choice: listParams[0]
            // is the event ID and listParams[1] the board type.
            eventBoardDepth.eventBoardType = (eEventBoardType)sysClientCommand.listParams[1];
            eventBoardDepth.eventID = sysClientCommand.listParams[0];
        }
        else
        {
            // Without that row, the first active event in list order is selected. If none is
            // active, the depth keeps the values the EventBoardDepth constructor gave it, and
            // SetSelectDepth returns early if those are NONE or 0.
            foreach (EventInfo info in listEventInfo)
            {
                if (info != null && info.isActivate)
                {
                    eventBoardDepth.eventBoardType = info.eventBoardType;
                    eventBoardDepth.eventID = info.eventID;
                    break;
                }
            }
        }

        // The board is made visible first, then SetSelectDepth activates the chosen panel and
        // hides the other active ones.
        SetVisible(true);
        SetSelectDepth(depthParam);

        SupportManager.instance.IsEvent = true;
        // CloseEvent is handed over as the popup's close callback, so closing through the support
        // popup goes through CloseEvent.
        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.EVENT_POPUP, new EventDelegate(CloseEvent));
    }

    /// <summary>
    /// Applies a progress update packet to existing panels. DAY_7 matches lst_eventAttend.event_ID
    /// and DAY_MISSION matches lst_eventMission.event_mission_ID, both against eventSubLinkID. The
    /// common-table types filter lst_eventCommon by eventID. Server monster-kill panels are not
    /// handled here.
    /// </summary>
    private void EventBoardUpdateInfo(EventManager.EventParam eventParam)
    {
        EventBoardParam eventBoardParam = eventParam as EventBoardParam;
        if (null == eventBoardParam)
        {
            return;
        }

        Receive_Event_Info receivedPacket = eventBoardParam.receivedPacket as Receive_Event_Info;
        if (null == receivedPacket)
        {
            return;
        }

        foreach (EventInfo eventInfo in this.listEventInfo)
        {
            int eventID = eventInfo.eventID;
            eEventBoardType eventType = eventInfo.eventBoardType;

            if (eventInfo != null && eventInfo.panelGameObject != null)
            {
                if (eventType == eEventBoardType.DAY_7)
                {
                    for (int i = 0; i < receivedPacket.lst_eventAttend.Count; i++)
                    {
                        if (eventInfo.eventSubLinkID == receivedPacket.lst_eventAttend[i].event_ID)
                        {
                            eventInfo.panelGameObject.GetComponent<UI_EventBoard_Day7>().Received_UpdateUI(receivedPacket.lst_eventAttend[i]);
                        }
                    }
                }

                if (eventType == eEventBoardType.DAY_MISSION)
                {
                    for (int i = 0; i < receivedPacket.lst_eventMission.Count; i++)
                    {
                        if(eventInfo.eventSubLinkID == receivedPacket.lst_eventMission[i].event_mission_ID)
                        {
                            UI_EventBoard_DayMission eventBoard = eventInfo.panelGameObject.GetComponent<UI_EventBoard_DayMission>();
                            if(eventBoard != null)
                            {
                                // Each matching mission row is applied in turn, and the tab mark
                                // is copied after every row.
                                eventBoard.Received_UpdateUI(receivedPacket.lst_eventMission[i]);

                                // 마킹
                                this.UpdateDirtyDepth(eventID, eventBoard.dirtyMark);
                            }
                        }
                    }
                }

                if (eventType == eEventBoardType.MONSTERKILL_PRIVATE || IsMonsterKillPrivateType(eventType))
                {
                    // An empty filter result leaves the panel and its tab mark unchanged.
                    List<CSPACKET_EVENT_MISSION> lstEventCommon = GetListEventCommonUpdateInfo(eventInfo.eventID, receivedPacket);
                    if (lstEventCommon.Count > 0)
                    {
                        UI_EventBoard_MonsterKill_Private eventBoard = eventInfo.panelGameObject.GetComponent<UI_EventBoard_MonsterKill_Private>();
                        if (eventBoard != null)
                        {
                            eventBoard.Received_UpdateMission(lstEventCommon);

                            // 마킹
                            this.UpdateDirtyDepth(eventID, eventBoard.dirtyMark);
                        }
                    }
                }

                if (eventType == eEventBoardType.LOGIN_MISSION)
                {
                    List<CSPACKET_EVENT_MISSION> lstEventCommon = GetListEventCommonUpdateInfo(eventInfo.eventID, receivedPacket);
                    if (lstEventCommon.Count > 0)
                    {                        
                        UI_EventBoard_Login eventBoard = eventInfo.panelGameObject.GetComponent<UI_EventBoard_Login>();
                        if (eventBoard != null)
                        {
                            eventBoard.Received_UpdateMission(lstEventCommon);

                            // 마킹
                            this.UpdateDirtyDepth(eventID, eventBoard.dirtyMark);
                        }
                    }
                }                

                if (eventType == eEventBoardType.PAYBACK_MISSION)
                {
                    List<CSPACKET_EVENT_MISSION> lstEventCommon = GetListEventCommonUpdateInfo(eventInfo.eventID, receivedPacket);
                    if (lstEventCommon.Count > 0)
                    {
                        UI_EventBoard_Payment eventBoard = eventInfo.panelGameObject.GetComponent<UI_EventBoard_Payment>();
                        if (eventBoard != null)
                        {
                            eventBoard.Received_UpdateMission(lstEventCommon);

                            // 마킹
                            this.UpdateDirtyDepth(eventID, eventBoard.dirtyMark);
                        }
                    }
                }
                
                if (eventType == eEventBoardType.GUILD_MISSION)
                {
                    List<CSPACKET_EVENT_MISSION> lstEventCommon = GetListEventCommonUpdateInfo(eventInfo.eventID, receivedPacket);
                    if (lstEventCommon.Count > 0)
                    {
                        UI_EventBoard_GuildMission eventBoard = eventInfo.panelGameObject.GetComponent<UI_EventBoard_GuildMission>();
                        if (eventBoard != null)
                        {
                            eventBoard.Received_UpdateMission(lstEventCommon);

                            // 마킹
                            this.UpdateDirtyDepth(eventID, eventBoard.dirtyMark);
                        }
                    }
                }
            }
        }

        // 마킹
        this.UpdateDirtyMark();
    }

    /// <summary>
    /// Applies a change-info packet. For each type except DAY_7, it filters lst_eventMission by the
    /// panel's eventID and passes the rows on. The casted packet is used without a null check, so
    /// any other packet type ends in an exception here.
    /// </summary>
    private void EventBoardChangeInfo(EventManager.EventParam eventParam)
    {
        EventBoardParam eventBoardParam = eventParam as EventBoardParam;
        if (null == eventBoardParam)
        {
            return;
        }

        Receive_Event_ChangeInfo receivedPacket = eventBoardParam.receivedPacket as Receive_Event_ChangeInfo;

        foreach (EventInfo eventInfo in this.listEventInfo)
        {
            eEventBoardType eventType = eventInfo.eventBoardType;

            int eventID = eventInfo.eventID;

            if (eventInfo != null && eventInfo.panelGameObject != null)
            {
                if (eventType == eEventBoardType.DAY_7)
                {
                    // DAY_7 panels take nothing from change info.
                    continue;
                }

                if (eventType == eEventBoardType.DAY_MISSION)
                {
                    List<CSPACKET_EVENT_MISSION> lstEventCommon = receivedPacket.lst_eventMission.FindAll(item =>
                    {
                        return item.event_ID == eventInfo.eventID;
                    });

                    if (lstEventCommon.Count > 0)
                    {
                        UI_EventBoard_DayMission eventBoard = eventInfo.panelGameObject.GetComponent<UI_EventBoard_DayMission>();
                        if(eventBoard != null)
                        {
                            // The whole packet is passed to UpdateList_EventMission before the
                            // filtered rows are applied, so the panel's list update comes before
                            // Received_UpdateMission.
                            eventBoard.UpdateList_EventMission(receivedPacket);
                            eventBoard.Received_UpdateMission(lstEventCommon);

                            // 마킹
                            this.UpdateDirtyDepth(eventID, eventBoard.dirtyMark);
                        }
                    }
                }

                if (eventType == eEventBoardType.MONSTERKILL_PRIVATE || IsMonsterKillPrivateType(eventType))
                {
                    List<CSPACKET_EVENT_MISSION> lstEventCommon = receivedPacket.lst_eventMission.FindAll(item =>
                    {
                        return item.event_ID == eventInfo.eventID;
                    });

                    if (lstEventCommon.Count > 0)
                    {
                        UI_EventBoard_MonsterKill_Private eventBoard = eventInfo.panelGameObject.GetComponent<UI_EventBoard_MonsterKill_Private>();
                        if (eventBoard != null)
                        {
                            eventBoard.Received_UpdateMission(lstEventCommon);

                            // 마킹
                            this.UpdateDirtyDepth(eventID, eventBoard.dirtyMark);
                        }
                    }
                }

                if (eventType == eEventBoardType.LOGIN_MISSION)
                {
                    List<CSPACKET_EVENT_MISSION> lstEventCommon = receivedPacket.lst_eventMission.FindAll(item =>
                    {
                        return item.event_ID == eventInfo.eventID;
                    });
                    
                    if (lstEventCommon.Count > 0)
                    {
                        UI_EventBoard_Login eventBoard = eventInfo.panelGameObject.GetComponent<UI_EventBoard_Login>();
                        if (eventBoard != null)
                        {
                            eventBoard.Received_UpdateMission(lstEventCommon);
                            // 마킹
                            this.UpdateDirtyDepth(eventID, eventBoard.dirtyMark);
                        }
                    }
                }                

                if (eventType == eEventBoardType.PAYBACK_MISSION)
                {
                    List<CSPACKET_EVENT_MISSION> lstEventCommon = receivedPacket.lst_eventMission.FindAll(item =>
                    {
                        return item.event_ID == eventInfo.eventID;
                    });

                    if (lstEventCommon.Count > 0)
                    {
                        UI_EventBoard_Payment eventBoard = eventInfo.panelGameObject.GetComponent<UI_EventBoard_Payment>();
                        if (eventBoard != null)
                        {
                            eventBoard.Received_UpdateMission(lstEventCommon);

                            // 마킹
                            this.UpdateDirtyDepth(eventID, eventBoard.dirtyMark);
                        }
                    }
                }
                
                if (eventType == eEventBoardType.GUILD_MISSION)
                {
                    List<CSPACKET_EVENT_MISSION> lstEventCommon = receivedPacket.lst_eventMission.FindAll(item =>
                    {
                        return item.event_ID == eventInfo.eventID;
                    });

                    if (lstEventCommon.Count > 0)
                    {
                        UI_EventBoard_GuildMission eventBoard = eventInfo.panelGameObject.GetComponent<UI_EventBoard_GuildMission>();
                        if (eventBoard != null)
                        {
                            eventBoard.Received_UpdateMission(lstEventCommon);

                            // 마킹
                            this.UpdateDirtyDepth(eventID, eventBoard.dirtyMark);
                        }
                    }
                }
            }
        }

        // 마킹
        this.UpdateDirtyMark();
    }

    /// <summary>
    /// Switches the selected day on the DAY_MISSION panel currently shown. The param must be a
    /// boxed int, or the unboxing cast throws.
    /// </summary>
    private void EventBoardChangeSelectDayInfo(EventManager.EventParam eventParam)
    {
        int changeDayInfo = (int)eventParam.param;

        // GetEventInfoFromBoardType only matches an entry whose panel is activeSelf, so a hidden
        // DayMission panel is not affected.
        EventInfo eventInfo = GetEventInfoFromBoardType(eEventBoardType.DAY_MISSION);

        if (eventInfo != null && eventInfo.panelGameObject != null)
        {
            UI_EventBoard_DayMission day = eventInfo.panelGameObject.GetComponent<UI_EventBoard_DayMission>();
            if(day != null)
            {
                day.ChangeSelectDay_UpdateUI(changeDayInfo);

                // 마킹
                this.UpdateDirtyDepth(eventInfo.eventID, day.dirtyMark);
            }
        }

        // 마킹
        this.UpdateDirtyMark();
    }

    /// <summary>
    /// A null param only deactivates the object, which leaves chat and isEventBoard unchanged. True
    /// hides through SetVisible. False leaves the board as it is. In every case the support popup
    /// state is cleared and the web view closed.
    /// </summary>
    private void EventBoardClose(EventManager.EventParam eventParam)
    {
        if (eventParam.param == null)
        {
            gameObject.SetActive(false);
        }
        else
        {
            if ((bool)eventParam.param)
            {
                SetVisible(false);
            }
        }

        SupportManager.instance.IsEvent = false;
        SupportManager.instance.CloseUI(1);

        CommonMethod.CreateEventCloseWebView();
    }

    /// <summary>
    /// Re-arms the latch so that the next close-first-update event fires the notice again.
    /// </summary>
    private void EventBoardOpenFirstUpdate(EventManager.EventParam eventParam)
    {
        firstUpdate = false;
    }

    /// <summary>
    /// Fires the beginning notice only on the first close after an arm, and ignores repeats.
    /// </summary>
    private void EventBoardCloseFirstUpdate(EventManager.EventParam eventParam)
    {
        if (!firstUpdate)
        {
            firstUpdate = true;

            CommonMethod.CreateEventImplementNextBeginingNotice();
        }
    }

    /// <summary>
    /// Close callback registered in EventBoardOpen. It clears the support flag, advances the
    /// beginning notice, closes the web view, then hides the board, which also restarts chat.
    /// </summary>
    private void CloseEvent()
    {
        SupportManager.instance.IsEvent = false;
        CommonMethod.CreateEventImplementNextBeginingNotice();
        CommonMethod.CreateEventCloseWebView();

        SetVisible(false);
    }

    /// <summary>
    /// Instantiates a panel and a tab for each event live right now. An event is kept when
    /// date_start ≤ now ≤ date_end: with now = 1000, start 1000 and end 2000 are kept, while start
    /// 1001 or end 999 are skipped. Results are appended to listEventInfo and listItemDepth without
    /// clearing, so callers empty them first.
    /// </summary>
    private void MakeUI(List<CSPACKET_TABLE_EVENT_LIST> listEvent, int selectDepth = 0)
    {
        // 현재 시간을 UTC로
        double nowDataTime = CommonMethod.ConvertUtcDataTimeToTimeStamp(DateTime.UtcNow);

        // 종료시간이 넘어간 경우는 리스트에 추가하지 않는다.
        foreach (var eventData in listEvent)
        {
            if (nowDataTime < eventData.date_start || eventData.date_end < nowDataTime)
            {
                continue;
            }

            int eventID = (int)eventData.eventID;
            eEventBoardType eventBoardType = (eEventBoardType)eventData.eventType;

            string prefabName = GetPrefab(eventBoardType);

            // A load that does not yield a GameObject, including an unmapped type with its empty
            // path, skips the event entirely.
            GameObject panelGameObject = AssetBundleManager.instance.Load(prefabName, true, false) as GameObject;
            
            if (panelGameObject != null)
            {
                // The instance is created under panelTransfrom and starts inactive; SetSelectDepth
                // activates it later.
                GameObject eventPanel = NGUITools.AddChild(this.panelTransfrom.gameObject, panelGameObject);
                if (eventPanel != null)
                {
                    eventPanel.SetActive(false);
                }

                // List<EventInfo>에 이벤트 생성
                EventInfo eventInfo = new EventInfo(eventPanel);
                eventInfo.SetPacketInfo(eventData);
                this.listEventInfo.Add(eventInfo);
                 
                // List<GameObject>에 UI보드 UI를 생성한다.
                string depthPreFabPath = "Prefabs/OutGame/EventBoard/Event_Depth1";
                // Every kept event gets one tab from the same Event_Depth1 prefab.
                GameObject depthPrefab = AssetBundleManager.instance.Load(depthPreFabPath, true, false) as GameObject;
                if (null != depthPrefab && panelGameObject != null)
                {
                    GameObject depth = NGUITools.AddChild(this.gridDepth.gameObject, depthPrefab);
                    if (depth != null)
                    {
                        this.listItemDepth.Add(depth);

                        EventBoardDepth info = new EventBoardDepth(eventID, eventBoardType);
                        // The tab is given the loaded panel prefab, not the eventPanel instance,
                        // together with its ID, board type and the selectDepth argument.
                        depth.GetComponent<UI_EventBoard_Depth0>().initUI(info, panelGameObject, selectDepth);
                    }
                }
            }
        }

        gridDepth.repositionNow = true;
        this.scrollViewDepth.ResetPosition();
    }

    /// <summary>
    /// Linear search returning the first entry with the given ID, or null if none has it.
    /// </summary>
    private EventInfo GetEventInfoFromID(int eventID)
    {
        EventInfo eventInfo = null;

        foreach (var item in this.listEventInfo)
        {
            eventInfo = item;

            if (eventInfo.eventID == eventID)
            {
                return eventInfo;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first entry of that type whose panel is currently active, or null. Only one
    /// event of a type is reachable when several share it.
    /// </summary>
    private EventInfo GetEventInfoFromBoardType(eEventBoardType eventBoardType)
    {
        EventInfo eventInfo = null;

        foreach (var item in this.listEventInfo)
        {
            eventInfo = item;

            if (eventInfo.eventBoardType == eventBoardType && eventInfo.panelGameObject.activeSelf)
            {
                return eventInfo;
            }
        }

        return null;
    }

    /// <summary>
    /// Walks the grid's children in order and returns the tab whose stored eventID matches, or null
    /// if none does.
    /// </summary>
    private UI_EventBoard_Depth0 GetEventDepth(int eventID)
    {
        BetterList<Transform> childList = gridDepth.GetChildList();
        for (int i = 0; i < childList.size; i++)
        {
            EventBoardDepth info = childList[i].gameObject.GetComponent<UI_EventBoard_Depth0>().GetInfo_depth0();
            if (info.eventID == eventID)
            {
                return childList[i].gameObject.GetComponent<UI_EventBoard_Depth0>();
            }
        }

        return null;
    }

    /// <summary>
    /// Only deactivates panels; ReleasePanel handles destruction.
    /// </summary>
    private void ResetPanel()
    {
        EventInfo eventInfo = null;

        foreach (var item in this.listEventInfo)
        {
            eventInfo = item;

            if (eventInfo != null)
            {
                eventInfo.panelGameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Active events show their tab labelled from eventInfo.labelText; inactive events have their
    /// tab hidden but kept.
    /// </summary>
    private void RefreshDepth(int eventID)
    {
        EventInfo eventInfo = this.GetEventInfoFromID(eventID);
        if (eventInfo != null)
        {
            UI_EventBoard_Depth0 depth = this.GetEventDepth(eventInfo.eventID);

            if (depth != null)
            {
                if (eventInfo.isActivate)
                {
                    depth.SetVisible(true);
                    depth.SetLabel(eventInfo.labelText);
                }
                else
                {
                    depth.SetVisible(false);
                }
            }
        }
    }

    /// <summary>
    /// Selects a tab and its panel. It returns early when the grid is missing, the type is NONE or
    /// the event ID is 0. Otherwise it makes three passes: refresh every tab and its dirty mark;
    /// highlight only the tab with the requested ID; activate the selected panel and deactivate the
    /// other active ones. A non-EventBoardDepth param throws at the cast.
    /// </summary>
    public void SetSelectDepth(EventManager.EventParam eventParam)
    {
        EventBoardDepth depthInfo = (EventBoardDepth)eventParam.param;
        eEventBoardType eventBoardType = depthInfo.eventBoardType;
        int eventID = depthInfo.eventID;

        if (this.gridDepth == null || eventBoardType == eEventBoardType.NONE || eventID == 0)
        {
            return;
        }

        foreach (var item in this.listEventInfo)
        {
            int itemEventID = item.eventID;
            eEventBoardType itemEventBoardType = item.eventBoardType;

            // Depth세팅
            RefreshDepth(itemEventID);

            /// 마킹
            EventInfo eventInfo = item;
            // Copies each component's dirtyMark to its tab, using the same type-to-component
            // mapping as UpdateDirtyMark.
            if (eventInfo != null && eventInfo.panelGameObject != null)
            {
                if (itemEventBoardType == eEventBoardType.DAY_MISSION)
                {
                    UI_EventBoard_DayMission day = eventInfo.panelGameObject.GetComponent<UI_EventBoard_DayMission>();
                    if(day != null)
                    {
                        this.UpdateDirtyDepth(itemEventID, day.dirtyMark);
                    }
                }

                if (itemEventBoardType == eEventBoardType.MONSTERKILL_PRIVATE || IsMonsterKillPrivateType(itemEventBoardType))
                {
                    UI_EventBoard_MonsterKill_Private monsterPrivate = eventInfo.panelGameObject.GetComponent<UI_EventBoard_MonsterKill_Private>();
                    if(monsterPrivate != null)
                    {
                        this.UpdateDirtyDepth(itemEventID, monsterPrivate.dirtyMark);
                    }
                }

                if (itemEventBoardType == eEventBoardType.LOGIN_MISSION)
                {
                    UI_EventBoard_Login login = eventInfo.panelGameObject.GetComponent<UI_EventBoard_Login>();
                    if(login != null)
                    {
                        this.UpdateDirtyDepth(itemEventID, login.dirtyMark);
                    }
                }                

                if (itemEventBoardType == eEventBoardType.PAYBACK_MISSION)
                {
                    UI_EventBoard_Payment payback = eventInfo.panelGameObject.GetComponent<UI_EventBoard_Payment>();
                    if(payback != null)
                    {
                        this.UpdateDirtyDepth(itemEventID, payback.dirtyMark);
                    }
                }
                
                if (itemEventBoardType == eEventBoardType.MONSTERKILL_SERVER)
                {
                    UI_EventBoard_MonsterKill_Server serverKill = eventInfo.panelGameObject.GetComponent<UI_EventBoard_MonsterKill_Server>();
                    if(serverKill != null)
                    {
                        this.UpdateDirtyDepth(itemEventID, serverKill.dirtyMark);
                    }
                }

                if (itemEventBoardType == eEventBoardType.MONSTERKILL_SERVER_2)
                {
                    UI_EventBoard_MonsterKill_Server serverKill = eventInfo.panelGameObject.GetComponent<UI_EventBoard_MonsterKill_Server>();
                    if (serverKill != null)
                    {
                        this.UpdateDirtyDepth(itemEventID, serverKill.dirtyMark);
                    }
                }
                
                if (itemEventBoardType == eEventBoardType.GUILD_MISSION)
                {
                    UI_EventBoard_GuildMission guild = eventInfo.panelGameObject.GetComponent<UI_EventBoard_GuildMission>();
                    if(guild != null)
                    {
                        this.UpdateDirtyDepth(itemEventID, guild.dirtyMark);
                    }
                }
            }
        }

        // 마킹
        this.UpdateDirtyMark();
        // refresh

        BetterList<Transform> childList = gridDepth.GetChildList();
        // Highlight is driven by event ID alone, so the board type in the request does not affect
        // which tab lights up.
        for (int i = 0; i < childList.size; i++)
        {
            EventBoardDepth info = childList[i].gameObject.GetComponent<UI_EventBoard_Depth0>().GetInfo_depth0();
            if (info.eventID == eventID)
            {
                childList[i].gameObject.GetComponent<UI_EventBoard_Depth0>().Visible_Selected(true);
            }
            else
            {
                childList[i].gameObject.GetComponent<UI_EventBoard_Depth0>().Visible_Selected(false);
            }
        }

        // Depth에 따라서 Panel Visible 설정
        // 열때도 시스템 이벤트에서 처리
        CommonMethod.CreateEventCloseWebView();

        // A selected but inactive event keeps its panel state, and inactive non-selected panels
        // are left untouched.
        foreach (var item in this.listEventInfo)
        {
            EventInfo eventInfo = item;

            if (eventInfo != null && item.eventID == eventID)
            {
                if (eventInfo.isActivate)
                {
                    eventInfo.panelGameObject.SetActive(true);

                    // The URL test uses the requested board type rather than the entry's own type,
                    // so the two must agree for URL panels to be shown.
                    if (IsUrlExternalBoardType(eventBoardType))
                    {
                        eventInfo.panelGameObject.GetComponent<UI_EventBoard_URL>().SetVisible(true);
                    }
                }
            }
            else
            {
                if (eventInfo != null && eventInfo.isActivate)
                {
                    eventInfo.panelGameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Sets a tab's dirty mark, but only for an event that is active and has a tab; otherwise
    /// nothing happens.
    /// </summary>
    public void UpdateDirtyDepth(int eventID, bool dirty)
    {
        EventInfo eventInfo = this.GetEventInfoFromID(eventID);
        if (eventInfo != null)
        {
            UI_EventBoard_Depth0 depth = this.GetEventDepth(eventID);

            if (depth != null && eventInfo.isActivate)
            {
                depth.SetDirty(dirty);
            }
        }
    }

    /// <summary>
    /// ORs the dirtyMark of every panel component that carries one into a single flag. For example,
    /// one dirty Login panel among clean ones gives true. DAY_7, URL, image and roulette panels
    /// never contribute. The result goes to SupportManager and triggers a NoticeManager refresh,
    /// each only when that manager exists.
    /// </summary>
    private void UpdateDirtyMark()
    {
        bool dirty = false;

        foreach (var item in this.listEventInfo)
        {
            eEventBoardType eventType = item.eventBoardType;

            EventInfo eventInfo = item;
            if (eventInfo != null && eventInfo.panelGameObject != null)
            {
                if (eventType == eEventBoardType.DAY_MISSION)
                {
                    UI_EventBoard_DayMission day = eventInfo.panelGameObject.GetComponent<UI_EventBoard_DayMission>();
                    if (day != null && day.dirtyMark)
                    {
                        dirty = true;
                    }
                }

                if (eventType == eEventBoardType.MONSTERKILL_PRIVATE || IsMonsterKillPrivateType(eventType))
                {
                    UI_EventBoard_MonsterKill_Private monsterPrivate = eventInfo.panelGameObject.GetComponent<UI_EventBoard_MonsterKill_Private>();
                    if (monsterPrivate != null && monsterPrivate.dirtyMark)
                    {
                        dirty = true;
                    }
                }

                if (eventType == eEventBoardType.LOGIN_MISSION)
                {
                    UI_EventBoard_Login login = eventInfo.panelGameObject.GetComponent<UI_EventBoard_Login>();
                    if (login != null && login.dirtyMark)
                    {
                        dirty = true;
                    }
                }                

                if (eventType == eEventBoardType.PAYBACK_MISSION)
                {
                    UI_EventBoard_Payment payback = eventInfo.panelGameObject.GetComponent<UI_EventBoard_Payment>();
                    if (payback != null && payback.dirtyMark)
                    {
                        dirty = true;
                    }
                }

                if (eventType == eEventBoardType.MONSTERKILL_SERVER)
                {
                    UI_EventBoard_MonsterKill_Server serverKill = eventInfo.panelGameObject.GetComponent<UI_EventBoard_MonsterKill_Server>();
                    if (serverKill != null && serverKill.dirtyMark)
                    {
                        dirty = true;
                    }
                }

                if (eventType == eEventBoardType.MONSTERKILL_SERVER_2)
                {
                    UI_EventBoard_MonsterKill_Server serverKill = eventInfo.panelGameObject.GetComponent<UI_EventBoard_MonsterKill_Server>();
                    if (serverKill != null && serverKill.dirtyMark)
                    {
                        dirty = true;
                    }
                }

                if (eventType == eEventBoardType.GUILD_MISSION)
                {
                    UI_EventBoard_GuildMission guild = eventInfo.panelGameObject.GetComponent<UI_EventBoard_GuildMission>();
                    if (guild != null && guild.dirtyMark)
                    {
                        dirty = true;
                    }
                }
            }
        }

        if (SupportManager.instance != null)
        {
            SupportManager.instance.SetNoticeEventBoard(dirty);
        }

        if (NoticeManager.instance != null)
        {
            NoticeManager.instance.RefreshNotice(NoticeType.EVENT);
        }
    }

    /// <summary>
    /// Runs each panel's type-specific cleanup and destroys the panel. A panel is destroyed only
    /// when its type has a branch here and the expected component is found, yet listEventInfo is
    /// cleared regardless. All tabs are then destroyed and the tab view reset.
    /// </summary>
    private void ReleasePanel()
    {
        foreach (var item in this.listEventInfo)
        {
            eEventBoardType eventType = item.eventBoardType;

            EventInfo eventInfo = item;
            if (eventInfo != null && eventInfo.panelGameObject != null)
            {
                if (eventType == eEventBoardType.DAY_7)
                {
                    UI_EventBoard_Day7 day7 = eventInfo.panelGameObject.GetComponent<UI_EventBoard_Day7>();
                    if (day7 != null)
                    {
                        day7.Release();

                        Destroy(eventInfo.panelGameObject);
                    }
                }

                if (eventType == eEventBoardType.DAY_MISSION)
                {
                    UI_EventBoard_DayMission day = eventInfo.panelGameObject.GetComponent<UI_EventBoard_DayMission>();
                    if (day != null)
                    {
                        day.Release();

                        Destroy(eventInfo.panelGameObject);
                    }
                }

                if (eventType == eEventBoardType.MONSTERKILL_PRIVATE || IsMonsterKillPrivateType(eventType))
                {
                    UI_EventBoard_MonsterKill_Private monsterPrivate = eventInfo.panelGameObject.GetComponent<UI_EventBoard_MonsterKill_Private>();
                    if (monsterPrivate != null)
                    {
                        monsterPrivate.Reset_QuestList();

                        Destroy(eventInfo.panelGameObject);
                    }
                }

                if (eventType == eEventBoardType.LOGIN_MISSION)
                {
                    UI_EventBoard_Login login = eventInfo.panelGameObject.GetComponent<UI_EventBoard_Login>();
                    if (login != null)
                    {
                        login.Reset_QuestList();

                        Destroy(eventInfo.panelGameObject);
                    }
                }

                if (eventType == eEventBoardType.PAYBACK_MISSION)
                {
                    UI_EventBoard_Payment payback = eventInfo.panelGameObject.GetComponent<UI_EventBoard_Payment>();
                    if (payback != null)
                    {
                        payback.Reset_QuestList();

                        Destroy(eventInfo.panelGameObject);
                    }
                }

                if (eventType == eEventBoardType.MONSTERKILL_SERVER || eventType == eEventBoardType.MONSTERKILL_SERVER_2)
                {
                    UI_EventBoard_MonsterKill_Server serverKill = eventInfo.panelGameObject.GetComponent<UI_EventBoard_MonsterKill_Server>();
                    if (serverKill != null)
                    {
                        serverKill.Reset_QuestList();

                        Destroy(eventInfo.panelGameObject);
                    }
                }

                if (eventType == eEventBoardType.GUILD_MISSION)
                {
                    UI_EventBoard_GuildMission guild = eventInfo.panelGameObject.GetComponent<UI_EventBoard_GuildMission>();
                    if (guild != null)
                    {
                        guild.Reset_QuestList();

                        Destroy(eventInfo.panelGameObject);
                    }
                }

                if(eventType == eEventBoardType.ROULETTE)
                {
                    // Roulette and image panels are checked with GetComponentInChildren, so their
                    // component may sit on a child object.
                    UI_EventBoard_Roulette roulette = eventInfo.panelGameObject.GetComponentInChildren<UI_EventBoard_Roulette>();
                    if (roulette != null)
                    {
                        Destroy(eventInfo.panelGameObject);
                    }
                }

                if (eventType == eEventBoardType.IMAGEONLY || eventType == eEventBoardType.IMAGESTOREBUTTON)
                {
                    UI_EventBoard_ImageOneButton oneButton = eventInfo.panelGameObject.GetComponentInChildren<UI_EventBoard_ImageOneButton>();
                    if (oneButton != null)
                    {
                        Destroy(eventInfo.panelGameObject);
                    }
                }

                if (IsUrlExternalBoardType(eventType))
                {
                    UI_EventBoard_URL urlBoard = eventInfo.panelGameObject.GetComponent<UI_EventBoard_URL>();
                    if (urlBoard != null)
                    {
                        Destroy(eventInfo.panelGameObject);
                    }
                }
            }
        }

        // Cleared before the tabs are released, so no lookup sees stale entries afterwards.
        listEventInfo.Clear();

        for (int i = 0; i < listItemDepth.Count; i++)
        {
            if (listItemDepth[i] != null)
            {
                Destroy(listItemDepth[i]);
            }
        }

        listItemDepth.Clear();

        // Reset after destroying tabs so the scroll view and grid lay out the remaining children.
        scrollViewDepth.ResetPosition();
        gridDepth.Reposition();
    }

    /// <summary>
    /// Appends one CSPACKET_TABLE_EVENT_LIST entry with fixed field values to the given list.
    /// </summary>
    private void TestDataSetting(ref List<CSPACKET_TABLE_EVENT_LIST> lst_event)
    {
        CSPACKET_TABLE_EVENT_LIST data;

        data = new CSPACKET_TABLE_EVENT_LIST();
        data.date_end = 1751381940;
        data.date_start = 1495983600;
        data.eventID = 1100;
        data.eventType = 1100;
        data.isActive = 1;
        data.order = 8;
        data.str_title = "IDS_Event_roulette_Title01";
        data.str_url = "0";
        lst_event.Add(data);
    }

    /// <summary>
    /// Payload type for the packet handlers. Each of them casts the incoming param with as and
    /// returns or does nothing when the cast fails, then casts receivedPacket to the packet class
    /// it expects.
    /// </summary>
    public class EventBoardParam : EventManager.EventParam
    {        
        public eEventBoardType eventBoardType;
        public object receivedPacket;
        public VoidVoidDelegate voidVoidDelegate;

        public EventBoardParam()
        {
            // Copies whatever the base param field holds at construction; SetEventBoardParam later
            // replaces it.
            receivedPacket = this.param;
            voidVoidDelegate = null;
            eventBoardType = eEventBoardType.NONE;
        }

        /// <summary>
        /// Overwrites all three fields at once. The board type and delegate default to NONE and
        /// null when not given.
        /// </summary>
        public void SetEventBoardParam(object receivedPacket, eEventBoardType eventBoardType = eEventBoardType.NONE, VoidVoidDelegate voidVoidDelegate = null)
        {
            this.receivedPacket = receivedPacket;
            this.eventBoardType = eventBoardType;
            this.voidVoidDelegate = voidVoidDelegate;
        }
    }
}
