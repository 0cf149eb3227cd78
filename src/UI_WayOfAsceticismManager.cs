/*
 * Runs the asceticism page. On Start it sets the page title and back button, creates state Main
 * keyed by this type's hash, registers handlers for stage, difficulty, type-swap and start clicks,
 * and then fires the Init event. The click handlers store the choice through WayOfAsceticismData
 * and fire Init again, and the background and stage-info panels listen for that event to redraw.
 * Starting a stage either sends the start packet or, when entry needs cash, opens a cost popup.
 * Confirming that popup sends a reset packet and redraws on reply. OnDestroy releases the event
 * objects and the state.
 */
using UnityEngine;
using MMO;

public class UI_WayOfAsceticismManager : MonoBehaviour
{
    public enum WayOfAsceticismState
    {
        Main
    }

    public enum WayOfAsceticismEvent
    {
        Init,
        Update,
        ClickedThemeDifficultyButton,
        ClickedStageButton,
        ClickedSwapStageTypeButton,
        ClickedStageStart
    }

    public enum WayOfAsceticismActionType { EventInit = (int)WayOfAsceticismEvent.Init, EventClickThemeDifficulty = (int)WayOfAsceticismEvent.ClickedThemeDifficultyButton, EventClickStage = (int)WayOfAsceticismEvent.ClickedStageButton, EventClickButtonSwapType = (int)WayOfAsceticismEvent.ClickedSwapStageTypeButton }

    public enum ThemeDifficultyButtonType
    {
        Prev,
        Next,
    }

    public enum EnterTicketType
    {
        Free,
        Ticket,
        Cash1,
        Cash2
    }


    /// <summary>
    /// Assigned in Awake, so it points at the most recently awakened manager.
    /// </summary>
    public static UI_WayOfAsceticismManager instance = null;

    public UI_TopMenu top_menu;

    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if(top_menu != null)
        {
            top_menu.SetPageName("IDS_DayDungeon_Title");
        }

        // Clicking the back button goes to the lobby through top_menu; with no top_menu assigned,
        // the click does nothing.
        UI_Buttons.GetEventListener(E_BUTTONS.BACK).onClick +=(btn)=> 
        {
            if (top_menu != null)
            { 
                top_menu.OnClickGotoLobby(); 
            }
        };

        // The state must exist before handlers are bound to state Main, and the handlers are
        // registered before the first Init event is created here.
        CreateEventState();
        RegisterEvent();
        CreateEventInit();

        if (TutorialManager.instance != null)
        {
            TutorialManager.instance.ContentDungeonTutorialStart(201);
        }

        SoundManager.instance.PlayConnection(SoundDefine.ConnectionName.LOBBY_BGM, true, false);
		SupportManager.instance.EscapeDataInit();

        SupportManager.instance.Single_D_TypeSetting(SINGLE_MODE_TYPE.PERFORM);
    }

    void OnDestroy()
    {
        // Releases the WayOfAsceticism event objects, including the Init listeners that the
        // background and panel objects register under the same event type.
        EventManager.instance.ReleaseEventObject(EventManager.eEventType.WayOfAsceticism);
        EventManager.instance.ReleaseEventState(typeof(UI_WayOfAsceticismManager).GetHashCode());
    }

    private void CreateEventState()
    {
        // The condition passed for state Main always returns true.
        EventManager.instance.CreateEventState(typeof(UI_WayOfAsceticismManager).GetHashCode(), (int)UI_WayOfAsceticismManager.WayOfAsceticismState.Main, (int)UI_WayOfAsceticismManager.WayOfAsceticismEvent.Init, () => { return true; });
    }

    void RegisterEvent()
    {
        EventManager.EventObject eobj;

        // 주간던 스테이지 버튼 클릭했을 때
        eobj = EventManager.instance.CreateEventObject(EventManager.eEventType.WayOfAsceticism, (int)UI_WayOfAsceticismManager.WayOfAsceticismEvent.ClickedStageButton, gameObject);
        // Bound under the same type-hash key and state Main that CreateEventState creates.
        eobj.SetEventFunc(typeof(UI_WayOfAsceticismManager).GetHashCode(), (int)UI_WayOfAsceticismManager.WayOfAsceticismState.Main, EventClickedStageButton, true);

        // 난이도 변경 버튼 클릭했을 때
        eobj = EventManager.instance.CreateEventObject(EventManager.eEventType.WayOfAsceticism, (int)UI_WayOfAsceticismManager.WayOfAsceticismEvent.ClickedThemeDifficultyButton, gameObject);
        eobj.SetEventFunc(typeof(UI_WayOfAsceticismManager).GetHashCode(), (int)UI_WayOfAsceticismManager.WayOfAsceticismState.Main, EventClickedThemeDifficultyButton, true);

        // 방어/섬멸 타입 스왑 버튼 클릭헀을 때
        eobj = EventManager.instance.CreateEventObject(EventManager.eEventType.WayOfAsceticism, (int)UI_WayOfAsceticismManager.WayOfAsceticismEvent.ClickedSwapStageTypeButton, gameObject);
        eobj.SetEventFunc(typeof(UI_WayOfAsceticismManager).GetHashCode(), (int)UI_WayOfAsceticismManager.WayOfAsceticismState.Main, EventClickedSwapStageTypeButton, true);

        // 방어/섬멸 타입 스테이지 시작 버튼 클릭했을때
        eobj = EventManager.instance.CreateEventObject(EventManager.eEventType.WayOfAsceticism, (int)UI_WayOfAsceticismManager.WayOfAsceticismEvent.ClickedStageStart, gameObject);
        eobj.SetEventFunc(typeof(UI_WayOfAsceticismManager).GetHashCode(), (int)UI_WayOfAsceticismManager.WayOfAsceticismState.Main, EventClickedStageStart, true);
    }

    /// <summary>
    /// 배경 때문에 따로 로비 이동 선언했습니다... 모든 페이지도 적용 하려면.. 로비이동 버튼 이벤트가 TransitionPageByID 형식이면 ㄱㄴ합니다
    /// </summary>
    public void SetBackButtonToLobby(GameObject btn)
    {
        if(top_menu != null)
        {
            top_menu.OnClickGotoLobby();
        }
    }

    #region event function
    /// <summary>
    /// Static so that the static packet callback PacketResultRestoreCount can also trigger a
    /// redraw. It creates the Init event with dissemination None, and the background and stage-info
    /// panels handle that event.
    /// </summary>
    private static void CreateEventInit()
    {
        EventManager.instance.CreateEventRegister(EventManager.eEventType.WayOfAsceticism, (int)UI_WayOfAsceticismManager.WayOfAsceticismEvent.Init, EventManager.eEventDisseminate.None);
    }

    private void EventClickedStageButton(EventManager.EventParam event_param_)
    {
        // The event parameter carries the stage reference id as a boxed int; the cast throws if it
        // holds another type.
        WayOfAsceticismData.SetSelectedStageReferenceID((int)event_param_.param);
        CreateEventInit();
    }

    private void EventClickedThemeDifficultyButton(EventManager.EventParam event_param_)
    {
        // The parameter is read as a ThemeDifficultyButtonType (Prev or Next) and handed to
        // SetStageDifficulty, and Init then redraws with the new selection.
        WayOfAsceticismData.SetStageDifficulty((ThemeDifficultyButtonType)event_param_.param);
        CreateEventInit();
    }

    private void EventClickedSwapStageTypeButton(EventManager.EventParam event_param_)
    {
        // When SetSelectedType returns false, no redraw happens and a tooltip with type-specific
        // text is shown instead. Values other than Defence and Annihilation fall through with no
        // effect.
        switch((E_WayOfAsceticismType)event_param_.param)
        {
            case E_WayOfAsceticismType.Defence:
            if (WayOfAsceticismData.SetSelectedType(E_WayOfAsceticismType.Defence))
            {
                CreateEventInit();
            }
            else
            {
                    CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Dungeon_DayDefence"));
            }
            break;

            case E_WayOfAsceticismType.Annihilation:
                if (WayOfAsceticismData.SetSelectedType(E_WayOfAsceticismType.Annihilation))
                {
                    CreateEventInit();
                }
                else
                {
                        CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Dungeon_DayAttack"));
                    }
                break;
        }
    }

    /// <summary>
    /// 스테이지 시작
    /// </summary>
    public static bool StageStart(int stage_id_)
    {
        string description = string.Empty;
        string count = string.Empty;

        bool send_packet = false;

        // Returns true only for Free or Ticket entry, after the stage info is set and the start
        // packet sent. The cash cases only open a popup and return false, as does any other enter
        // type.
        switch (WayOfAsceticismData.CheckEnterType())
        {
            case EnterTicketType.Free:
            case EnterTicketType.Ticket:
                // 시작!!
                StageEventInfo stage_info = TableManager.instance.stageEventBaseData.GetStageEventData(stage_id_);

                Main.SetStageInfo(stage_info);

                CSPACKET_SINGLE_DUNGEON_WEEK_START_INFO sendPacket = new CSPACKET_SINGLE_DUNGEON_WEEK_START_INFO();
                sendPacket.nStageID = (uint)stage_id_;


                WorldMap_PacketManager.instance.SendPacket(new Request_Game_Start_Week(WorldMap_CM_Protocol.CM_GAME_START_WEEK, sendPacket));
                send_packet = true;

                break;


            case EnterTicketType.Cash1:
                // Remaining resets are charge_day_max minus the reset count. For example, a
                // maximum of 3 with 1 reset used gives "2", which fills the popup text.
                count = ((int)WayOfAsceticismData.table_data_single_dungeon.charge_day_max - NetworkData.UserInfo.instance.GetDungeonResetCount(SingleDungeonType.DAYDUNGEON)).ToString();
                description = CommonMethod.GetLocalText("IDS_SingleIndun_ChargeCoingreen", count);

                CommonMethod.CreateEventOpenPopupTwoButtonCost(
                    CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), 
                    description, 
                    WayOfAsceticismData.table_data_single_dungeon.cash_entercount,
                    (int)WayOfAsceticismData.table_data_single_dungeon.cash_id,
                    CommonMethod.GetLocalText("IDS_SingleIndun_Reset"),
					() =>
						{
							// 캐쉬 리셋할 때 패킷~
							WorldMap_PacketManager.instance.SendPacket(new Request_Game_Freeuse_Init(WorldMap_CM_Protocol.CM_GAME_FREEUSE_INIT));
							// Once the reset request is sent, the reply SM_GAME_FREEUSE_INIT calls
							// PacketResultRestoreCount, which fires Init so the panels redraw with
							// the restored count.
							PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GAME_FREEUSE_INIT.ToString(), PacketResultRestoreCount, null);
						},
                    null,
                    UI_Common.CostType.WEALTH,
                    true);
                break;


            case EnterTicketType.Cash2:
                // Same as Cash1, but with the second cash id, cost field cash_entercount2 and a
                // different text key.
                count = ((int)WayOfAsceticismData.table_data_single_dungeon.charge_day_max - NetworkData.UserInfo.instance.GetDungeonResetCount(SingleDungeonType.DAYDUNGEON)).ToString();
                description = CommonMethod.GetLocalText("IDS_SingleIndun_ChargeCoin" , count);
                
			    CommonMethod.CreateEventOpenPopupTwoButtonCost(
				    CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"),
				    description,
				    WayOfAsceticismData.table_data_single_dungeon.cash_entercount2,
				    (int)WayOfAsceticismData.table_data_single_dungeon.cash_id2,
				    CommonMethod.GetLocalText("IDS_SingleIndun_Reset"),
				    () =>
				    {
					    // 캐쉬 리셋할 때 패킷~
					    WorldMap_PacketManager.instance.SendPacket(new Request_Game_Freeuse_Init(WorldMap_CM_Protocol.CM_GAME_FREEUSE_INIT));
					    PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GAME_FREEUSE_INIT.ToString(), PacketResultRestoreCount, null);
				    },
				    null,
				    UI_Common.CostType.WEALTH,
				    true);
                break;
        }
        return send_packet;
    }

    /// <summary>
    /// Starts the stage stored by the last stage click; StageStart's return value is not used here.
    /// </summary>
    private void EventClickedStageStart(EventManager.EventParam event_param_)
    {
        StageStart(WayOfAsceticismData.GetSelectedStageReferenceId());
    }


    /// <summary>
    /// The packet result is ignored; only the redraw through Init is needed.
    /// </summary>
    private static void PacketResultRestoreCount(object result_)
    {        
        CreateEventInit();
    }

    #endregion
}
