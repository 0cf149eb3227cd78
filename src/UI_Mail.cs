/*
 * Runs a mailbox panel: it receives click and packet-received events through EventManager, sends
 * post list, read, delete and receive requests through WorldMap_PacketManager, and keeps the
 * fetched posts in lst_data for the scroll view, which it updates by publishing InitScroll,
 * SetScroll and SetTab events. List replies are routed through the delegate field
 * DEL_MMO_PACKET_RECEIVE, which the last list request chose, and pending_list_requests makes only
 * the newest reply be applied. Deletions and reward receipts share lst_deleting as a queue of
 * entries to drop from lst_data once the server answers. Start must run before any of this,
 * because it registers the state queries and event handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MMO;

public class UI_Mail : MonoBehaviour
{
    #region Delegate, Event, Param Container
    /// <summary>
    /// Only Default appears in the shown code, as the starting state of all three event-state slots
    /// that CreateEventState registers.
    /// </summary>
    public enum MailState
    {
        Default,
        Opened,     // 우편 창 열림
        DirtyMark,
    }

    // The state CreateEventState registers for the new-mail mark.
    public enum eMailEventState { New = 2 }

    /// <summary>
    /// EventClickedTab and EventScrollEnd map Reward to REWARDBOX, Goods to PURCHASEBOX and Mail to
    /// RECEIVENOTEBOX. Receive requests are sent only for Reward and Goods.
    /// </summary>
    public enum MailTab
    {
        Reward,
        Goods,
        Mail,
    }

    /// <summary>
    /// Each member has the same value as an EventID, so it can be cast either way.
    /// RegisterEventObject itself registers the EventID values directly.
    /// </summary>
    public enum MailEvent
    {
        ClickedTab = EventID.UI_Mail_ClickedTab,

        ClickedWriteMail = EventID.UI_Mail_ClickedWriteMail,
        ClickedReceiveAll = EventID.UI_Mail_ClickedReceiveAll,

        InitScroll = EventID.UI_Mail_InitScroll,
        SetScroll = EventID.UI_Mail_SetScroll,
        SetTab = EventID.UI_Mail_SetTab,

        ClickedScrollItem = EventID.UI_Mail_ClickedScrollItem,
        OpenReadMail = EventID.UI_Mail_OpenReadMail,
        CloseReadMail = EventID.UI_Mail_CloseReadMail,

        ClickedReplyButton = EventID.UI_Mail_ClickedReplyButton,
        ClickedDeleteButton = EventID.UI_Mail_ClickedDeleteButton,
        ClickedReceiveButton = EventID.UI_Mail_ClickedReceiveButton,

        MMO_Reward_Packet_Received = EventID.EM_UI_Common_MMO_Reward_Packet_Received,
        MMO_Post_List_Packet_Received = EventID.EM_UI_Common_MMO_Post_List_Packet_Received,
        MMO_Post_Read_Packet_Received = EventID.EM_UI_Common_MMO_Post_Read_Packet_Received,
        MMO_Post_Delete_Packet_Received = EventID.EM_UI_Common_MMO_Post_Delete_Packet_Received,
        MMO_Post_Send_Msg_Packet_Received = EventID.EM_UI_Common_MMO_Post_Send_Msg_Packet_Received,

        ScrollEnd = EventID.UI_Mail_ScrollEnd,
        DescriptState = EventID.UI_Mail_DescriptState,

        MailCountSetting = EventID.UI_Mail_MailCountSetting,
        MailSubPopupOn = EventID.UI_Mail_MailSubPopupOn,
        DirtyMark_Red = EventID.UI_Mail_DirtyMark_Red,
        MailCountChange = EventID.UI_Mail_MailCountChange,
    }

    /// <summary>
    /// A receive click sets this to All or One. The next reward reply reports it in MailCountChange
    /// and then sets it back to Default.
    /// </summary>
    public enum MailReward_ReceiveType
    {
        Default,
        All,
        One,
    }

    /// <summary>
    /// Payload for MailCountSetting, where ParsingPacketResult fills every field, and for
    /// MailCountChange, where only MailCount and currReceiveType are set and the rest keep their
    /// defaults.
    /// </summary>
    public class MailCountData
    {
        public MailBoxType currType;
        public List<RES_PostTypeCountEntity> lst_count;
        public int MailCount;
        public bool nExistReward;
        public bool nExistPaid;
        public bool nExistMessage;
        public MailReward_ReceiveType currReceiveType;
    }
    #endregion

	#region 변수 & 상수
    // DATA
    List<RES_PostEntity> lst_data;

    /// <summary>
    /// Set by a tab click or by the open reply. ParsingPacketResult reports it as currType.
    /// </summary>
    MailBoxType curr_boxType;
    /// <summary>
    /// Index of the first post to request. A tab click resets it to 0 and a scroll end sets it to
    /// the number of posts already loaded.
    /// </summary>
    int curr_offset;
    MailTab curr_tab;
    /// <summary>
    /// Read by event-state slot 2. It is recomputed as "the list is not empty" after each full
    /// load, delete and receive.
    /// </summary>
    bool dirtyMark_red;

    /// <summary>
    /// Posts waiting to be removed from lst_data. A delete click adds one entry and a reward reply
    /// adds the entries it names. The delete and reward replies remove every queued entry and clear
    /// the queue; a failed delete clears it without removing anything.
    /// </summary>
    private List<RES_PostEntity> lst_deleting = new List<RES_PostEntity>();

    // 쓰레드 받는 객체
    VoidPDelegate<object> DEL_MMO_PACKET_RECEIVE;
    // Number of list requests sent since the mailbox opened whose reply has not arrived yet.
    int pending_list_requests = 0;

    private const string TS = "PanelMailBox/Frame";
    private const string SV = "PanelMailBox/Frame/Scroll View";

    #endregion

    /// <summary>
    /// playerLevel holds the new level from a reward reply that flags a level-up.
    /// Call_PlayerLevelUP uses it and then resets both fields.
    /// </summary>
    private bool isLevelUp = false;
    private int playerLevel = 0;
    

    MailReward_ReceiveType curr_reward_receiveType = MailReward_ReceiveType.Default;

    #region 상태 함수

	#region 유니티 함수
    /// <summary>
    /// Cleared here so that slot 2 reports false until the first list reply arrives.
    /// </summary>
    private void Awake()
    {
        dirtyMark_red = false;
    }

    private void Start()
    {
        // 초기화
        Initialize();

        // Make EventState
        CreateEventState();

        // Regist EventObject
        RegisterEventObject();
    }
	#endregion

    /// <summary>
    /// Posts CloseReadMail so the read-mail view starts closed, and clears any pending level-up.
    /// </summary>
    private void Initialize()
    {
        CreateEventCloseReadMail();

        isLevelUp = false;
        playerLevel = 0;
    }

    #region 이벤트
    /// <summary>
    /// Registers three state slots, 0 to 2, under the UI_Mail type hash, each with a predicate.
    /// Slot 0 always returns true, slot 1 follows whether this GameObject is active, and slot 2
    /// follows dirtyMark_red. eMailEventState.New is the value of slot 2.
    /// </summary>
    private void CreateEventState()
    {
        // 메일박스 상태
        EventManager.instance.CreateEventState(typeof(UI_Mail).GetHashCode(), 0, (int)MailState.Default, () =>
        {
            return true;
        });

        // 메일박스 활성화 상태
        EventManager.instance.CreateEventState(typeof(UI_Mail).GetHashCode(), 1, (int)MailState.Default, () =>
        {
            return gameObject.activeSelf;
        });

        // 메일박스 새 우편 표시 상태
        EventManager.instance.CreateEventState(typeof(UI_Mail).GetHashCode(), 2, (int)MailState.Default, () =>
        {
            return dirtyMark_red;
        });
    }

    /// <summary>
    /// Each event ID is routed to one handler keyed by the UI_Common type hash at index 0. Click
    /// events, packet-received events and scroll-end events all arrive here.
    /// </summary>
    private void RegisterEventObject()
    {
        // 수신만 가능 (To UI_Common)


        EventManager.EventObject e;
        e = EventManager.instance.CreateEventObject(EventFeature.UI_Mail, EventID.ShortCut_ClickedMail, gameObject);
        e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpenMail, true);

        e = EventManager.instance.CreateEventObject(EventFeature.UI_Mail, EventID.UI_Common_ClickedClosePanelMail, gameObject);
        e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventCloseMail, true);

        e = EventManager.instance.CreateEventObject(EventFeature.UI_Mail, EventID.UI_Mail_ClickedTab, gameObject);
        e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventClickedTab, true);

        e = EventManager.instance.CreateEventObject(EventFeature.UI_Mail, EventID.UI_Mail_ClickedWriteMail, gameObject);
        e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventClickedWriteMail, true);

        e = EventManager.instance.CreateEventObject(EventFeature.UI_Mail, EventID.UI_Mail_ClickedReceiveAll, gameObject);
        e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventClickedReceiveAll, true);

        e = EventManager.instance.CreateEventObject(EventFeature.UI_Mail, EventID.UI_Mail_ClickedScrollItem, gameObject);
        e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventClickedScrollItem, true);

        e = EventManager.instance.CreateEventObject(EventFeature.UI_Mail, EventID.UI_Mail_ClickedReplyButton, gameObject);
        e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventClickedReplyButton, true);

        e = EventManager.instance.CreateEventObject(EventFeature.UI_Mail, EventID.UI_Mail_ClickedDeleteButton, gameObject);
        e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventClickedDeleteButton, true);

        e = EventManager.instance.CreateEventObject(EventFeature.UI_Mail, EventID.UI_Mail_ClickedReceiveButton, gameObject);
        e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventClickedReceiveButton, true);

        e = EventManager.instance.CreateEventObject(EventFeature.UI_Mail, EventID.EM_UI_Common_MMO_Reward_Packet_Received, gameObject);
        e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, Event_MMO_Reward_Packet_Received, true);

        e = EventManager.instance.CreateEventObject(EventFeature.UI_Mail, EventID.EM_UI_Common_MMO_Post_List_Packet_Received, gameObject);
        e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, Event_MMO_Post_List_Packet_Received, true);

        e = EventManager.instance.CreateEventObject(EventFeature.UI_Mail, EventID.EM_UI_Common_MMO_Post_Read_Packet_Received, gameObject);
        e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, Event_MMO_Post_Read_Packet_Received, true);

        e = EventManager.instance.CreateEventObject(EventFeature.UI_Mail, EventID.EM_UI_Common_MMO_Post_Delete_Packet_Received, gameObject);
        e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, Event_MMO_Post_Delete_Packet_Received, true);

        e = EventManager.instance.CreateEventObject(EventFeature.UI_Mail, EventID.EM_UI_Common_MMO_Post_Send_Msg_Packet_Received, gameObject);
        e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, Event_MMO_Post_Send_Msg_Packet_Received, true);

        e = EventManager.instance.CreateEventObject(EventFeature.UI_Mail, EventID.UI_Mail_ScrollEnd, gameObject);
        e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventScrollEnd, true);

        e =EventManager.instance.CreateEventObject(EventFeature.UI_Mail, EventID.UI_Mail_DirtyMark_Red, gameObject);
        e.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventDirtyMark, true);
    }

    public void CreateEventClickedClosebutton()
    {
        CommonMethod.CreateEventCloseMail();
    }

    /// <summary>
    /// Sends curr_tab, so the view can highlight the tab matching the list that was just loaded.
    /// </summary>
    public void CreateEventSetTab()
    {
        EventManager.instance.CreateEventRegister<EventManager.EventParam>(
            EventFeature.UI_Mail,
            EventID.UI_Mail_SetTab,
            EventManager.eEventDisseminate.None
            ).event_param.param = curr_tab;
    }

    /// <summary>
    /// Sends the lst_data reference itself. PacketResultPostInfo uses this after a full reload.
    /// </summary>
    public void CreateEventInitScroll()
    {
        EventManager.instance.CreateEventRegister<EventManager.EventParam>(
            EventFeature.UI_Mail,
            EventID.UI_Mail_InitScroll,
            EventManager.eEventDisseminate.None
            ).event_param.param = lst_data;
    }

    /// <summary>
    /// Sends the same lst_data reference as InitScroll. It is used after posts are appended or
    /// removed, so the view refreshes instead of starting over.
    /// </summary>
    public void CreateEventSetScroll()
    {
        EventManager.instance.CreateEventRegister<EventManager.EventParam>(
            EventFeature.UI_Mail,
            EventID.UI_Mail_SetScroll,
            EventManager.eEventDisseminate.None
            ).event_param.param = lst_data;
    }

    public void CreateEventOpenReadMail(object param_)
    {
        EventManager.instance.CreateEventRegister<EventManager.EventParam>(
            EventFeature.UI_Mail,
            EventID.UI_Mail_OpenReadMail,
            EventManager.eEventDisseminate.None
            ).event_param.param = param_;
    }

    public void CreateEventCloseReadMail()
    {
        EventManager.instance.CreateEventRegister<EventManager.EventParam>(
                EventFeature.UI_Mail,
                EventID.UI_Mail_CloseReadMail,
                EventManager.eEventDisseminate.None
                );
    }

    /// <summary>
    /// The panel is not shown here. The request always asks for the reward box from offset 0, and
    /// PacketResultOpenMailBox activates the panel when the reply arrives. Setting the counter to 1
    /// discards the count of any list requests still outstanding. Without a packet manager the
    /// click does nothing.
    /// </summary>
    private void EventOpenMail(EventManager.EventParam event_param_)
    {
        if (WorldMap_PacketManager.instance)
        {
            // 메일박스에 처음 들어오면 받은메일 정보를 요청
            WorldMap_PacketManager.instance.SendPacket(new Request_Post_List(WorldMap_CM_Protocol.CM_POST_LIST, (int)MailBoxType.REWARDBOX, 0));
            DEL_MMO_PACKET_RECEIVE = PacketResultOpenMailBox;
            pending_list_requests = 1;
        }
    }

    /// <summary>
    /// Hides the panel and tells SupportManager to switch to UI_STATE.NONE when a SupportManager
    /// exists.
    /// </summary>
    private void EventCloseMail(EventManager.EventParam event_param_)
    {
        gameObject.SetActive(false);

		if ( SupportManager.instance != null )
			SupportManager.instance.CloseUI( (int)UI_STATE.NONE );
    }

    /// <summary>
    /// PacketResultOpenMailBox passes this to SupportManager.OpenUI as the close callback. Unlike
    /// EventCloseMail, it also clears IsMail.
    /// </summary>
    private void CloseEvent()
    {
        // 코인 소리버그 때문에 0.1초간 빠져나갈 때 드래그를 막음.
        // 흔적 방지.
        CommonMethod.CreateEventControllInputLimitation(false, 0.1f);
        gameObject.SetActive(false);

        SupportManager.instance.IsMail = false;
    }

    /// <summary>
    /// The param must be a boxed MailTab, because unboxing null or another type throws. An unknown
    /// tab leaves the box as NONE. Each click adds one pending request, so fast clicks apply only
    /// the reply for the last tab.
    /// </summary>
    private void EventClickedTab(EventManager.EventParam event_param_)
    {
        curr_offset = 0;
        curr_tab = (MailTab)event_param_.param;

        MailBoxType refark = MailBoxType.NONE;

        switch (curr_tab)
        {
            case MailTab.Reward:
                refark = MailBoxType.REWARDBOX;
                break;
            case MailTab.Goods:
                refark = MailBoxType.PURCHASEBOX;
                break;
            case MailTab.Mail:
                refark = MailBoxType.RECEIVENOTEBOX;
                break;
        }

        curr_boxType = (MailBoxType)refark;

        if (WorldMap_PacketManager.instance)
        {
            WorldMap_PacketManager.instance.SendPacket(new Request_Post_List(WorldMap_CM_Protocol.CM_POST_LIST, (int)curr_boxType, (uint)curr_offset));
            DEL_MMO_PACKET_RECEIVE = PacketResultPostInfo;
            pending_list_requests++;
        }
    }

    private void EventClickedWriteMail(EventManager.EventParam event_param_)
    {
        CommonMethod.CreateEventOpenSendMail(null);
    }

    /// <summary>
    /// A postIdx of 0 is sent to mean every post in the box. On the Mail tab no request goes out,
    /// but the receive type is still set to All; the next reward reply reports it and resets it.
    /// </summary>
    private void EventClickedReceiveAll(EventManager.EventParam event_param_)
    {
        if (WorldMap_PacketManager.instance)
        {
            if (curr_tab == MailTab.Reward)
            {
                //보상우편
                WorldMap_PacketManager.instance.SendPacket(new Request_Post_Receive(WorldMap_CM_Protocol.CM_POST_RECEIVE, (ulong)0, (int)MailBoxType.REWARDBOX));
            }
            else if (curr_tab == MailTab.Goods)
            {
                //구매내역
                WorldMap_PacketManager.instance.SendPacket(new Request_Post_Receive(WorldMap_CM_Protocol.CM_POST_RECEIVE, (ulong)0, (int)MailBoxType.PURCHASEBOX));
            }
        }

        curr_reward_receiveType = MailReward_ReceiveType.All;
    }

    /// <summary>
    /// The read view opens only after the read reply arrives, in
    /// Event_MMO_Post_Read_Packet_Received. When there is no packet manager, the clicked entity is
    /// shown at once.
    /// </summary>
    private void EventClickedScrollItem(EventManager.EventParam event_param_)
    {
        var resPostEntity = event_param_.param as RES_PostEntity;

        if (resPostEntity == null)
            return;

        if (WorldMap_PacketManager.instance)
        {
            //읽었다는 정보를 서버에 패킷 보냄
            WorldMap_PacketManager.instance.SendPacket(new Request_Post_Read(WorldMap_CM_Protocol.CM_POST_READ, (ulong)resPostEntity.postIdx));
        }
        else
        {
            // 패킷 없이 패킷 받았다고 가정하고 테스트 하는 단계입니다.
            CreateEventOpenReadMail(event_param_.param);
        }
    }

    private void EventClickedReplyButton(EventManager.EventParam event_param_)
    {
        CommonMethod.CreateEventOpenSendMail(event_param_.param);
    }

    /// <summary>
    /// The entry is queued before the request is sent. PacketResultDeletePost removes every queued
    /// entry on the next delete reply. For example, after two delete clicks, one reply removes both
    /// entries.
    /// </summary>
    private void EventClickedDeleteButton(EventManager.EventParam event_param_)
    {
        RES_PostEntity resPostEntity = event_param_.param as RES_PostEntity;

        if (resPostEntity == null)
            return;

        lst_deleting.Add(resPostEntity);
        if (WorldMap_PacketManager.instance)
        {
            WorldMap_PacketManager.instance.SendPacket(new Request_Post_Delete(WorldMap_CM_Protocol.CM_POST_DELETE, (ulong)resPostEntity.postIdx));
        }
    }

    /// <summary>
    /// Same as receive-all, but for one postIdx. The entry is removed later because the reward
    /// reply lists it in lstPostIdx.
    /// </summary>
    private void EventClickedReceiveButton(EventManager.EventParam event_param_)
    {
        RES_PostEntity resPostEntity = event_param_.param as RES_PostEntity;

        if (resPostEntity == null)
            return;
		
        if (WorldMap_PacketManager.instance)
        {
            if (curr_tab == MailTab.Reward)
            {
                //보상우편
                WorldMap_PacketManager.instance.SendPacket(new Request_Post_Receive(WorldMap_CM_Protocol.CM_POST_RECEIVE, (ulong)resPostEntity.postIdx, (int)MailBoxType.REWARDBOX));
            }
            else if (curr_tab == MailTab.Goods)
            {
                //구매내역
                WorldMap_PacketManager.instance.SendPacket(new Request_Post_Receive(WorldMap_CM_Protocol.CM_POST_RECEIVE, (ulong)resPostEntity.postIdx, (int)MailBoxType.PURCHASEBOX));
            }
        }

        curr_reward_receiveType = MailReward_ReceiveType.One;
    }

    private void Event_MMO_Reward_Packet_Received(EventManager.EventParam event_param_)
    {
        Receive_Post_Receive _received_packet = event_param_.param as Receive_Post_Receive;

        if (_received_packet == null)
            return;
        PacketResultRewardReceive(_received_packet);
    }

    /// <summary>
    /// A reply that arrives while no list request is outstanding is dropped, because the delegate
    /// is null.
    /// </summary>
    private void Event_MMO_Post_List_Packet_Received(EventManager.EventParam event_param_)
    {
        Receive_Post_List _received_packet = event_param_.param as Receive_Post_List;

        if (_received_packet == null || DEL_MMO_PACKET_RECEIVE == null)
            return;

        // Replies arrive in request order, so replies to older requests are skipped until the
        // reply to the latest request arrives.
        if (--pending_list_requests > 0)
            return;

        // Trace: after Goods and then Mail are clicked, the counter is 2. The first reply brings
        // it to 1 and is skipped; the second brings it to 0 and runs PacketResultPostInfo with the
        // Mail data. The delegate is then cleared so a stray later reply is ignored.
        DEL_MMO_PACKET_RECEIVE(new RES_PostDataContainer(_received_packet));
        DEL_MMO_PACKET_RECEIVE = null;
    }

    /// <summary>
    /// The server's nPostIdx is widened to long to match postIdx. Set updates the entity in
    /// lst_data in place, so the list keeps the read details, and that same entity is sent to the
    /// read view.
    /// </summary>
    private void Event_MMO_Post_Read_Packet_Received(EventManager.EventParam event_param_)
    {
        Receive_Post_Read _received_packet = event_param_.param as Receive_Post_Read;

        if (_received_packet == null)
            return;

        // 클릭된 PostIdx와 postEntity의 PostIdx를 비교하여 찾아냄
        var resPostEntity = lst_data.Find(x => x.postIdx == (long)_received_packet.sInfo.nPostIdx);

        if (resPostEntity == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "Read Post is not exist");
            return;
        }

        // Set Data
        resPostEntity.Set(_received_packet);

        // Send EventManager, Data
        CreateEventOpenReadMail(resPostEntity);
    }

    private void Event_MMO_Post_Delete_Packet_Received(EventManager.EventParam event_param_)
    {
        Receive_Post_Delete _received_packet = event_param_.param as Receive_Post_Delete;

        if (_received_packet == null)
            return;

        PacketResultDeletePost(new RES_PostCheckEntity(_received_packet));
    }

    /// <summary>
    /// The reply's content is not examined. Any reply closes the send-mail view and the read-mail
    /// view and shows the localized IDS_System_SendSuccess tooltip.
    /// </summary>
    private void Event_MMO_Post_Send_Msg_Packet_Received(EventManager.EventParam event_param_)
    {
        CommonMethod.CreateEventCloseSendMail();
        EventManager.instance.CreateEventRegister<EventManager.EventParam>(
                EventFeature.UI_Mail,
                EventID.UI_Mail_CloseReadMail,
                EventManager.eEventDisseminate.None
                );
        CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_SendSuccess"));
    }

    /// <summary>
    /// Nothing is requested until a list has been loaded. Example: with 20 posts loaded, the
    /// request asks for offset 20 in the box of the current tab.
    /// </summary>
    private void EventScrollEnd(EventManager.EventParam event_param_)
    {
        if (lst_data == null) return;

        // int curr_offset 초기화
        curr_offset = lst_data.Count;

        MailBoxType refark = MailBoxType.NONE;

        switch (curr_tab)
        {
            case MailTab.Reward:
                refark = MailBoxType.REWARDBOX;
                break;
            case MailTab.Goods:
                refark = MailBoxType.PURCHASEBOX;
                break;
            case MailTab.Mail:
                refark = MailBoxType.RECEIVENOTEBOX;
                break;
        }

        if (WorldMap_PacketManager.instance)
        {
            WorldMap_PacketManager.instance.SendPacket(new Request_Post_List(WorldMap_CM_Protocol.CM_POST_LIST, (int)refark, (uint)curr_offset));
            // The next list reply appends to the current list instead of replacing it.
            DEL_MMO_PACKET_RECEIVE = PacketResultPostInfoScrollEnd;
            pending_list_requests++;
        }
    }

    private void EventDirtyMark(object param_)
    {
    }
    #endregion

    #region 패킷 결과
    /// <summary>
    /// The current tab is set to Reward to match the REWARDBOX request that EventOpenMail sent, and
    /// then the reply is parsed like a tab load. During a tutorial, a close event is posted and
    /// SupportManager is skipped. Otherwise CloseEvent becomes the close callback and the
    /// shortcut's post dirty flag is cleared.
    /// </summary>
    private void PacketResultOpenMailBox(object param_)
    {
        //보상/구매/쪽지 기본
        gameObject.SetActive(true);
        curr_tab = MailTab.Reward;
        curr_boxType = MailBoxType.REWARDBOX;
        curr_reward_receiveType = MailReward_ReceiveType.Default;
        PacketResultPostInfo(param_);

        //튜토리얼 진행중이면 창 켤 필요 없음.
        if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial() == true)
        {
            CommonMethod.CreateEventCloseMail();
            return;
        }

        if (SupportManager.instance != null)
        {
            SupportManager.instance.IsMail = true;
            SupportManager.instance.OpenUI(UI_STATE.MAIL, new EventDelegate(CloseEvent));
            UI_Shortcut_MMO.instance.SetDirty_Post(false);
        }
    }

    private void PacketResultFailOpenMailBox(object param_)
    {
        CommonMethod.CreateEventCloseMail();
    }

    /// <summary>
    /// Replaces lst_data with the reply's list, then tells the view to rebuild and to select
    /// curr_tab. The dirty mark becomes true whenever any post was returned.
    /// </summary>
    private void PacketResultPostInfo(object param_)
    {
        ParsingPacketResult(param_);

        CreateEventInitScroll();
        CreateEventSetTab();

        if (lst_data.Count > 0)
        {
            dirtyMark_red = true;
        }
        else
            dirtyMark_red = false;
    }

    /// <summary>
    /// Appends the new page to lst_data and refreshes the view without resetting it.
    /// </summary>
    private void PacketResultPostInfoScrollEnd(object param_)
    {
        ParsingPacketResultAdded(param_);

        CreateEventSetScroll();
    }

    /// <summary>
    /// Drops the whole queue without changing lst_data, then refreshes the list and closes the read
    /// view.
    /// </summary>
    private void PacketResultFailDeletePost(object param_)
    {
        lst_deleting.Clear();
        CreateEventSetScroll();
        CreateEventCloseReadMail();
    }

    /// <summary>
    /// isPost equal to 1 tells SupportManager whether new mail remains. Every queued entry is then
    /// removed from lst_data, the list is refreshed, the read view is closed and the dirty mark is
    /// recomputed.
    /// </summary>
    private void PacketResultDeletePost(object param_)
    {
        // POST_DELETE는 PostEntity가 아닌 PostState, 유니크키값을 ReceiveData로 받아옴
        RES_PostCheckEntity resPostEntity = param_ as RES_PostCheckEntity;
        // NEW 체크
        if (resPostEntity != null)
        {
            SupportManager.instance.NewMailSetting(resPostEntity.isPost == 1 ? true : false);
        }

        for (int i = 0; i < lst_deleting.Count; i++)
        {
            // 로그아웃보상 삭제된거 체크
            if (lst_deleting[i].postTextIdx == 9)
            {
                // Only entries whose postTextIdx is 9 clear this shared flag. Other entries are
                // just removed.
                CommonMethod.bloginReward = false;
            }
            lst_data.Remove(lst_deleting[i]);
        }
        lst_deleting.Clear();

        CreateEventSetScroll();
        CreateEventCloseReadMail();

        if (lst_data.Count > 0)
        {
            dirtyMark_red = true;
        }
        else
        {
            dirtyMark_red = false;
        }
    }

    /// <summary>
    /// Turns the reward, equip, cost and skillbook entries into one ItemInfo list, in that order.
    /// It updates the EXP gauge and any pending level, queues and removes the posts the server
    /// named, adds equipment and skillbooks to the inventory and sets goods totals. It then opens a
    /// reward popup and posts MailCountChange. A null packet returns before anything changes.
    /// </summary>
    private void PacketResultRewardReceive(object param_)
    {
        Receive_Post_Receive _received_packet = param_ as Receive_Post_Receive;

        List<CommonClass.ItemInfo> lst_item_temp = new List<CommonClass.ItemInfo>();

        if (_received_packet != null)
        {
            if (_received_packet.lst_reward_info != null)
            {
                for (int i = 0; i < _received_packet.lst_reward_info.Count; ++i)
                {
					LogMgr.Log(LogEnum.Default, "UI_Mail WealInfo Index : {0}, id : {1}, total value : {2}", i, _received_packet.lst_reward_info[i].wealth_id, _received_packet.lst_reward_info[i].total_value);
                    lst_item_temp.Add(new CommonClass.ItemInfo(_received_packet.lst_reward_info[i]));
                }

                // List.Find returns default(T) when nothing matches, and the next check treats a
                // wealth_id of 0 as no match.
                var exp = _received_packet.lst_reward_info.Find(x => x.wealth_id == 50000006u);
                    
                if (exp.wealth_id != 0 && UI_PanelEXP.instance != null)
                {
                    // The table is indexed by level minus 1. Example: level 5 with total 1200 and
                    // lst_levelExp[4] of 1000 gives a gauge value of 200. Level 1 gives index 0,
                    // which fails the level > 0 check, so the gauge is left unchanged.
                    int level = (int)_received_packet.level - 1;
                    if (level > 0 && TableManager.instance.lst_levelExp.Count > level)
                    {
                        long expValue = (long)exp.total_value - TableManager.instance.lst_levelExp[level];

                        // 여기랑 / 패널 / 공통에서만 얘 설정해줌.
                        UI_PanelEXP.instance.SetEXPGauge(expValue, NetworkData.UserInfo.instance.data.LeaderCharater, (int)_received_packet.level);
                    }
                }
                else
                {
					LogMgr.Log(LogEnum.Default, "exp : "+exp.wealth_id +", ui_panel : "+UI_PanelEXP.instance );
				}
            }

            if (_received_packet.lst_equip_info != null)
            {
                for (int i = 0; i < _received_packet.lst_equip_info.Count; ++i)
                {
                    lst_item_temp.Add(new CommonClass.ItemInfo(_received_packet.lst_equip_info[i]));
                }
            }

            if (_received_packet.lst_costs_info != null)
            {
                for (int i = 0; i < _received_packet.lst_costs_info.Count; ++i)
                {
                    lst_item_temp.Add(new CommonClass.ItemInfo(_received_packet.lst_costs_info[i]));
                }
            }

            if (_received_packet.lst_skillbook_info != null)
            {
                for (int i = 0; i < _received_packet.lst_skillbook_info.Count; ++i)
                {
                    lst_item_temp.Add(new CommonClass.ItemInfo(_received_packet.lst_skillbook_info[i]));
                }
            }
                
            // Kept until Call_PlayerLevelUP runs as the popup callback.
            if (_received_packet.isLevelUp)
            {
                playerLevel = (int)_received_packet.level;
            }
            #region 삭제처리
            RES_PostEntity refPost = null;

            // Ids that are not in lst_data, such as posts on pages not yet loaded, are skipped.
            for (int i = 0; i < _received_packet.lstPostIdx.Count; ++i)
            {
                // postIdx를 찾는다.
                refPost = lst_data.Find(x => x.postIdx == (long)_received_packet.lstPostIdx[i]);
                // nullpoint 예걸
                if (refPost != null)
                {
                    lst_deleting.Add(refPost);
                }
                  
                
            }
            #endregion
                
            // 로컬 데이터에 Upsert
            GameItem.instance.AddInventoryItemData(_received_packet.lst_equip_info);
            GameItem.instance.AddInventoryItemData(_received_packet.lst_skillbook_info);
        }
        else return;

        // Removal happens after the whole packet has been processed, so the Find lookups above
        // still see every post.
        for (var j = 0; j < lst_deleting.Count; j++)
        {
            lst_data.Remove(lst_deleting[j]);
        }
        lst_deleting.Clear();

        CreateEventSetScroll();

        if (lst_data.Count > 0)
        {
            dirtyMark_red = true;
        }
        else
            dirtyMark_red = false;

        // 받기 버튼을 클릭하거나 혹은 리스트 내 아이템을 클릭했을때 나오는 보상 내용
        if (lst_item_temp == null || lst_item_temp.Count <= 0)
            return;

        // SetGoods receives the final value for each currency and uses table_id as the WealthType.
        var currencys = lst_item_temp.FindAll(x => x.item_type == ProductType.Goods);
        if(currencys != null)
        {
            for(int i = 0;  i < currencys.Count; i ++)
            {
                NetworkData.UserInfo.instance.SetGoods((WealthType)currencys[i].table_id, currencys[i].wealth_final_value);
            }
        }


        // For a gacha ticket, a single item whose item_kind is at most 7 opens the common item
        // info, which is given no level-up callback. Every other case opens the direct-get popup
        // with Call_PlayerLevelUP.
        if (_received_packet.bIsGachaTicket)
        {
            // 이 부분은 아이템이 1개 일때와 여러개 일때, 출력창을 따로 구현한다.
            if (lst_item_temp != null)
            {
                if (lst_item_temp.Count == 1)
                {
                    if ((int)lst_item_temp[0].item_kind <= 7)
                        SupportManager.instance.OpenCommonItemInfo(lst_item_temp[0]);
                    else
                        CommonMethod.CreateEventOpenDirectGetItem(lst_item_temp, Call_PlayerLevelUP);
                }
                else if (lst_item_temp.Count > 1)
                    CommonMethod.CreateEventOpenDirectGetItem(lst_item_temp, Call_PlayerLevelUP);
            }
        }
        else
            CommonMethod.CreateEventOpenDirectGetItem(lst_item_temp, Call_PlayerLevelUP);


        // Sends the remaining post count and the receive type of the request that produced this
        // reply. The type is then reset so the next reply starts from Default.
        EventManager.instance.CreateEventRegister(EventFeature.UI_Mail, EventID.UI_Mail_MailCountChange, EventManager.eEventDisseminate.None).event_param.param = new MailCountData() { MailCount = lst_data.Count, currReceiveType = curr_reward_receiveType };
        curr_reward_receiveType = MailReward_ReceiveType.Default;
    }

    private void PacketResultRewardReceiveAll(object param_)
    {
    }

    /// <summary>
    /// 패킷데이터를 파싱합니다.
    /// param_는 RES_PostDataContainer 형식으로 넘어옵니다.
    /// </summary>
    /// <param name="param_"></param>
    private void ParsingPacketResult(object param_)
    {
        // lst_data takes the container's postList reference. DescriptState is true when the list
        // is empty, and it is skipped when the list is null. MailCount is totCount from the first
        // not-read entry, or 0 when that list is empty.
        RES_PostDataContainer _packetData = param_ as RES_PostDataContainer;

        if (_packetData == null)
            return;

        lst_data = _packetData.postList;

        if (lst_data != null)
        {
            EventManager.instance.CreateEventRegister(EventFeature.UI_Mail, EventID.UI_Mail_DescriptState, EventManager.eEventDisseminate.None).event_param.param = lst_data.Count > 0 ? false : true;
        }

        int tot = _packetData.postTypeNotReadCountList.Count > 0 ? _packetData.postTypeNotReadCountList[0].totCount : 0;


        EventManager.instance.CreateEventRegister(EventFeature.UI_Mail, EventID.UI_Mail_MailCountSetting, EventManager.eEventDisseminate.None).event_param.param = new MailCountData()
        {
            currType = curr_boxType,
            lst_count = _packetData.postTypeCountList,
            MailCount = tot,
            nExistReward = _packetData.nExistReward,
            nExistPaid = _packetData.nExistPaid,
            nExistMessage = _packetData.nExistMessage,
            currReceiveType = MailReward_ReceiveType.Default,
        };
    }

    /// <summary>
    /// Drops the new page's overlap with the posts already loaded. If the current last postIdx
    /// appears in the page, that entry and everything before it are removed from the container's
    /// list. Example: the list ends at 57 and the page is [55, 57, 58, 59], so rem_idx is 1 and
    /// only 58 and 59 are appended. With no match, the whole page is appended.
    /// </summary>
    private void ParsingPacketResultAdded(object param_)
    {
        RES_PostDataContainer _packetData = param_ as RES_PostDataContainer;

        if (_packetData == null)
            return;

        if (lst_data.Count > 0)
        {
            RES_PostEntity after = lst_data[lst_data.Count - 1];

            int rem_idx = _packetData.postList.FindIndex(x => x.postIdx == after.postIdx);

            if (rem_idx >= 0)
            {
                _packetData.postList.RemoveRange(0, rem_idx + 1);
            }
        }

        lst_data.InsertRange(lst_data.Count, _packetData.postList);
    }

    /// <summary>
    /// Parses like a full load but does not publish scroll events. It recomputes the dirty mark and
    /// tells the platform notice UI to reset its POSTBOX mark.
    /// </summary>
    private void PacketResultDirtyMark(object param_)
    {
        ParsingPacketResult(param_);

        if (lst_data.Count > 0)
        {
            dirtyMark_red = true;
        }
        else
        {
            dirtyMark_red = false;
        }

        EventManager.instance.CreateEventRegister(EventFeature.UI_Platform_Notice, EventID.UI_Platform_Notice_ResetDirtyMark, EventManager.eEventDisseminate.None).event_param.param = NoticeType.POSTBOX;
    }
    #endregion

    /// <summary>
    /// Triggers the local level-up only when a reward reply stored a level. The fields are reset
    /// either way, so a second call does nothing.
    /// </summary>
    private void Call_PlayerLevelUP()
    {
        if (playerLevel > 0)
        {
            CommonMethod.LocalPlayer_LevelUp(playerLevel);
        }
        isLevelUp = false;
        playerLevel = 0;
    }
    #endregion
}
