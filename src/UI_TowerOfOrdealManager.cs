/*
 * Runs the tower screen through a first-wins static instance, one event state and handlers in
 * event group 13. Start creates the Main state, registers handlers for floor clicks, seal
 * cancellation and start, then fires InitMain; OnDestroy releases the group and the state. A floor
 * click stores that floor as current and fires SetFloorInfo. A start click checks level and step,
 * then either sends the endless-start packet or, for cash entry types, shows a cost popup.
 * Confirming that popup sends a reset packet, whose reply fires InitMain again.
 */
using UnityEngine;

public class UI_TowerOfOrdealManager : MonoBehaviour
{
    /// <summary>
    /// Event group id; every event on this screen, including the scroll view's, is created under
    /// it.
    /// </summary>
    public enum GROUP
    {
        MAIN = 13
    }

    /// <summary>
    /// Event ids within the group, numbered 0 to 5 in declaration order.
    /// </summary>
    public enum TowerOfOrealEvent
    {
        InitMain,
        InitFloorScrollView,
        SetFloorInfo,
        ClickedFloorScollItem,
        ClickedSealCancellation,
        ClickedOrdealStart
    }

    /// <summary>
    /// Single state; handlers bound to it are keyed by the manager's hash code.
    /// </summary>
    public enum TowerOfOrealState
    {
        Main
    }

    // Sub keys of the commands under EventManager.eCommand.E_CMD_TOWEROFORDEAL (TowerOfOrealEvent's numbers), and the state its handlers run in.
    public enum enCmd { Cmd_Init = (int)TowerOfOrealEvent.InitMain, Cmd_ShowDetailInfo = (int)TowerOfOrealEvent.SetFloorInfo, Cmd_OpenUI_OrdealMenu = (int)TowerOfOrealEvent.ClickedSealCancellation, Cmd_Start = (int)TowerOfOrealEvent.ClickedOrdealStart }
    /// <summary>
    /// Begin shares the Main state's value, 0.
    /// </summary>
    public enum enAction { Begin = (int)TowerOfOrealState.Main }

    public UI_TopMenu top_menu;
    public static UI_TowerOfOrdealManager instance;

    /// <summary>
    /// The first manager to wake becomes instance and a later one leaves it as is. RegisterEvent
    /// here and in the scroll view reads instance, so it must be set before they run.
    /// </summary>
    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    void Start()
    {
        if (top_menu != null)
            top_menu.SetPageName("IDS_Ordeal_MenuTitle_Ordeal");

        UI_Buttons.GetEventListener(E_BUTTONS.BACK).onClick += SetBackButtonToLobby;

        // The state is created before the handlers, since each handler is bound to it, and
        // InitMain fires only after the handlers are in place.
        CreateEventState();
        RegisterEvent();
        CreateEventInitMain();
        // Tower의 Tutorial은 스테이지와 같은  tutorial id를 사용하기 때문에 tutorial id를 사용할때는 별도로 처리해줘야한다.
        if (TutorialManager.instance != null)
            // 202번 튜토리얼을 호출처리 해준다.
            TutorialManager.instance.ContentDungeonTutorialStart(eTUTORIAL_CONTENT_TYPE.TRIAL_OF_INFINITY_START);

        // 루틴 BGM 이 재생 안되었다면...
        SoundManager.instance.PlayConnection(SoundDefine.ConnectionName.LOBBY_BGM, true, false);

        SupportManager.instance.EscapeDataInit();

        SupportManager.instance.Single_D_TypeSetting(SINGLE_MODE_TYPE.INFERNO);
    }

    void OnDestroy()
    {
        // Releases every event object in group MAIN, the scroll view's included, then this
        // manager's state.
        EventManager.instance.ReleaseEventObject((int)GROUP.MAIN);
        EventManager.instance.ReleaseEventState(instance.GetHashCode());
    }

    public void SetBackButtonToLobby(GameObject btn)
    {
        if (top_menu != null)
            top_menu.OnClickGotoLobby();
    }

    private void CreateEventState()
    {
        // Main state for this manager, with a condition that always returns true.
        EventManager.instance.CreateEventState(instance.GetHashCode(), (int)TowerOfOrealState.Main, 0,
            () => { return true; });
    }

    private void RegisterEvent()
    {
        EventManager.EventObject evt = EventManager.instance.CreateEventObject((int)GROUP.MAIN, (int)TowerOfOrealEvent.ClickedFloorScollItem, gameObject);
        evt.SetEventFunc(instance.GetHashCode(), (int)TowerOfOrealState.Main,
            EventClickedFloorScrollItem);

        evt = EventManager.instance.CreateEventObject((int)GROUP.MAIN, (int)TowerOfOrealEvent.ClickedSealCancellation, gameObject);
        evt.SetEventFunc(instance.GetHashCode(), (int)TowerOfOrealState.Main,
            EventClickedClickedSealCancellation);

        evt = EventManager.instance.CreateEventObject((int)GROUP.MAIN, (int)TowerOfOrealEvent.ClickedOrdealStart, gameObject);
        evt.SetEventFunc(instance.GetHashCode(), (int)TowerOfOrealState.Main,
            EventClickedOrdealStart);

    }

    /// <summary>
    /// Static so packet callbacks such as PacketResultRestoreCount can fire InitMain without an
    /// instance.
    /// </summary>
    private static void CreateEventInitMain()
    {
        EventManager.instance.CreateEventRegister((int)GROUP.MAIN, (int)TowerOfOrealEvent.InitMain, EventManager.eEventDisseminate.None);
    }

    /// <summary>
    /// Fires InitFloorScrollView, which the scroll view handles by rebuilding its rows when its
    /// flag is set.
    /// </summary>
    private void CreateEventReInitFloorScrollView()
    {
        EventManager.instance.CreateEventRegister((int)GROUP.MAIN, (int)TowerOfOrealEvent.InitFloorScrollView, EventManager.eEventDisseminate.None);
    }

    private void CreateEventSetFloorInfo()
    {
        EventManager.instance.CreateEventRegister((int)GROUP.MAIN, (int)TowerOfOrealEvent.SetFloorInfo, EventManager.eEventDisseminate.None);
    }

    private void EventClickedFloorScrollItem(EventManager.EventParam event_param_)
    {
        // A null or non-FloorInfo param is ignored.
        FloorInfo floor_info = event_param_.param as FloorInfo;
        
        if (floor_info == null) return;
        
        UI_TowerOfOrdealData.SetCurrentFloorID(floor_info.table_data.reference_id);

        CreateEventSetFloorInfo();
    }

    private void EventClickedClickedSealCancellation(EventManager.EventParam event_param_)
    {
    }

    /// <summary>
    /// Returns true when the start packet was sent or the entry type falls to default, and false on
    /// a failed check or when a cost popup is shown.
    /// </summary>
    public static bool OrdealStart(FloorInfo _info)
    {
        if (_info == null) return false;


        bool enable = true;
        string enableFailMessageARG = null;

        // 입장 가능 레벨여부 체크
        if (!_info.CheckLevel())
        {
            // The message is the unavailable text, then NeedLevel, then the level word.
            enableFailMessageARG = CommonMethod.GetLocalText("IDS_Ordeal_Btn_PlayUnavailable")
                                    + _info.table_data.NeedLevel
                                    + CommonMethod.GetLocalText("IDS_Level");
            enable = false;
        }

        else if (!_info.CheckStep()) // 시작 가능 층 여부 체크
        {
            enableFailMessageARG = CommonMethod.GetLocalText("IDS_Dungeon_FloorClearFail");
            enable = false;
        }

        // Only the first failing check is reported, because the step check runs only after the
        // level check passes.
        if (!enable)
        {
            CommonMethod.CreateEventOpenTooltip(enableFailMessageARG);
            return false;
        }


        int stage_id = _info.table_data.reference_id;


        string title_name_ = string.Empty;
        string cost_text_ = string.Empty;
        switch (UI_TowerOfOrdealData.CheckEnterType())
        {
            case UI_TowerOfOrdealData.EnterTicketType.Free:
            case UI_TowerOfOrdealData.EnterTicketType.Ticket:

                // Free and ticket entry send the start request for this stage id and register the
                // result callback under the response protocol's name.
                MMO.CSPACKET_SINGLE_DUNGEON_ENDLESS_START_INFO send_packet = new MMO.CSPACKET_SINGLE_DUNGEON_ENDLESS_START_INFO();
                send_packet.nStageID = (uint)stage_id;

                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Game_Start_Endless(MMO.WorldMap_CM_Protocol.CM_GAME_START_ENDLESS, send_packet));
                PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GAME_START_ENDLESS.ToString(), PacketResultClickedOrdealStart);
                return true;

            case UI_TowerOfOrdealData.EnterTicketType.Cash1:
                // Remaining resets are the daily max minus resets used, e.g. 3 - 1 puts "2" in the
                // title.
                cost_text_ = (UI_TowerOfOrdealData.table_data_single_dungeon.charge_day_max - NetworkData.UserInfo.instance.GetDungeonResetCount(SingleDungeonType.TRIALTOWER)).ToString();
                title_name_ = CommonMethod.GetLocalText("IDS_SingleIndun_ChargeCoingreen", cost_text_);
                CommonMethod.CreateEventOpenPopupTwoButtonCost(
                    CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"),
                    title_name_,
                    UI_TowerOfOrdealData.table_data_single_dungeon.cash_entercount,
                    UI_TowerOfOrdealData.table_data_single_dungeon.cash_id,
                    CommonMethod.GetLocalText("IDS_SingleIndun_Reset"),
                    delegate
                    {
                        // Confirming sends the reset request; when its answer arrives,
                        // PacketResultRestoreCount fires InitMain again.
                        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Game_Freeuse_Init(MMO.WorldMap_CM_Protocol.CM_GAME_FREEUSE_INIT));
                        PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GAME_FREEUSE_INIT.ToString(), PacketResultRestoreCount);
                    }
                   ,
                   null,
                   UI_Common.CostType.WEALTH // 이때 사용하는 재화는 WEALTH로
                   , true);
                // False because nothing has started; the player must confirm the reset and start
                // again.
                return false;

            // Same as Cash1, but with the second cost fields and the ChargeCoin title.
            case UI_TowerOfOrdealData.EnterTicketType.Cash2:
                cost_text_ = (UI_TowerOfOrdealData.table_data_single_dungeon.charge_day_max - NetworkData.UserInfo.instance.GetDungeonResetCount(SingleDungeonType.TRIALTOWER)).ToString();
                title_name_ = CommonMethod.GetLocalText("IDS_SingleIndun_ChargeCoin", cost_text_);
                CommonMethod.CreateEventOpenPopupTwoButtonCost(
                    CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"),
                   title_name_,
                    UI_TowerOfOrdealData.table_data_single_dungeon.cash_entercount2,
                    UI_TowerOfOrdealData.table_data_single_dungeon.cash_id2,
                    CommonMethod.GetLocalText("IDS_SingleIndun_Reset"),
                    delegate
                    {
                        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Game_Freeuse_Init(MMO.WorldMap_CM_Protocol.CM_GAME_FREEUSE_INIT));
                        PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GAME_FREEUSE_INIT.ToString(), PacketResultRestoreCount);
                    },
                   null,
                   UI_Common.CostType.WEALTH // 이때 사용하는 재화는 WEALTH로
                   ,true);
                return false;
            // Any other entry type returns true without sending anything.
            default:

                return true;
        }
    }

    public void EventClickedOrdealStart(EventManager.EventParam event_param_)
    {
        // Starts from the floor that SetStartingFloorInfo derives from the current floor; the
        // returned bool is not used here.
        OrdealStart(UI_TowerOfOrdealData.SetStartingFloorInfo(UI_TowerOfOrdealData.GetCurrentFloorInfo()));
    }

    private static void PacketResultClickedOrdealStart(object result_)
    {
        
        //ingame에 들어가면서 서버에서 처리되는 기작이 달라짐으로 OutGame에서 이곳에 들어오지 않음
    }

    /// <summary>
    /// Fires InitMain again so its handlers run after the entry count is reset.
    /// </summary>
    private static void PacketResultRestoreCount(object result_)
    {
        CreateEventInitMain();
    }
}
