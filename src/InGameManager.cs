/*
 * Runs one in-game stage scene as a singleton. On Awake it registers its state predicates and
 * event handlers with EventManager, reads the stage's type and mode from the table for
 * Main.stageId, and creates the InGameBase subclass that holds the per-mode rules. Every frame
 * while the stage is started and not finished, it advances the play clocks, pushes timer and
 * countdown updates, and then lets that subclass run its own time, state checks and update. Button
 * and game events come in through EventManager and are mostly forwarded to the subclass. Start,
 * finish, pause and result transitions set flags in a shared status object, and the registered
 * state predicates read those same flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The static instance is set in Awake, so other objects can only reach it through
/// InGameManager.instance after this component has woken.
/// </summary>
public class InGameManager : MonoBehaviour
{
    public static InGameManager instance = null;

	//==========================================================================//
	//=====내부 생성 데이터======================================================//
	#region 내부 생성 데이터 Collection

    public enum InGameEvent : int
    {
        /// <summary>
        /// Event ids raised on and received from the EventManager.Event.InGame channel. Values 0 to
        /// 60 are distinct; the aliases that follow reuse those values, so raising an alias is the
        /// same as raising the event it names.
        /// </summary>
        GameRefresh = 0,
        GameInitialize = 1,
        GameStart = 2,
        GamePause = 3,
        GameFinish = 4,

        StageFinish = 5,
        PlayerDie = 6,
        PlayerKiller = 7,
        PlayerBeHit = 8,
        MonsterDie = 9,
        MonsterHit = 10,

        RegisterSpawnInfo = 11,
        RegisterSpawnInfoFinish = 12,

        SetTimer = 13,
        SetScore = 14,
        SetTeamStatus = 15,
        SetStageInfo = 16,
        SetMonsterInfo = 17,

        SetUIAlpha = 18,
        SetEnableUI = 19,

        Swap = 20,
        SetSwapVisible = 21,
        SetEnableSwapButton = 22,

        SetCurrentUnitInfoData = 23,

		SetUserInfoHP = 24,
		SetUserInfoHP_Sub = 25,

        RegisterBuff = 26,
        UnRegisterBuff = 27,

        ChangeProfile = 28,
        ChangeProfileDemonForm = 29,

		UpdateBattlePower = 30,

        AttachMonsterHP = 31,
        DetachMonsterHP = 32,
        ChangeToHighLevelItem = 33,
        SealStoneDestroy = 34,

        ClickedButtonGiveUp = 35,
        ClickedButtonRevival = 36,
        ClickedButtonRevivalGiveUp = 37,
        ClickedButtonExit = 38,
        ClickedButtonLobby = 39,
        ClickedButtonRepeat = 40,
        ClickedButtonNext = 41,
        ClickedButtonPause = 42,
        ClickedButtonContinue = 43,

        OpenResultPanel = 44,
        CloseResultPanel = 45,
        OpenStageClearUI = 46,
        CloseStageClearUI = 47,
        OpenStageResultUI = 48,
        CloseStageResultUI = 49,
        OpenStageDrawUI = 50,
        CloseStageDrawUI = 51,
        OpenStageFailUI = 52,
        CloseStageFailUI = 53,
        OpenDecisionExit = 54,
        CloseDecisionExit = 55,
        OpenDecisionRevival = 56,
        CloseDecisionRevival = 57,

        SetResultUI = 58,

        OpenPlayCountUI = 59,
        ClosePlayCountUI = 60,

        // The same events under the names the result and stage screens use.
        INIT = GameInitialize,
        /// <summary>
        /// The monster HP bar refresh shares id 10 with MonsterHit, so any MonsterHit listener also
        /// receives this event.
        /// </summary>
        UI_REFRESH_MONSTER_HP_BAR = MonsterHit,
        UI_SET_SCORE = SetScore,
        UI_SET_STAGE_INFO = SetStageInfo,
        UI_TO_HIGH_RANK_ITEM = ChangeToHighLevelItem,
        UI_BUTTON_EXIT = ClickedButtonExit,
        UI_BUTTON_GOTO_LOBBY = ClickedButtonLobby,
        UI_BUTTON_REPEAT = ClickedButtonRepeat,
        UI_BUTTON_NEXT = ClickedButtonNext,
        UI_OPEN_STAGE_CLEAR = OpenStageClearUI,
        UI_CLOSE_STAGE_CLEAR = CloseStageClearUI,
        UI_OPEN_STAGE_RESULT_END = OpenStageResultUI,
        UI_CLOSE_STAGE_RESULT_END = CloseStageResultUI,
        UI_OPEN_STAGE_DRAW = OpenStageDrawUI,
        UI_CLOSE_STAGE_DRAW = CloseStageDrawUI,
        UI_OPEN_STAGE_FAIL = OpenStageFailUI,
        UI_CLOSE_STAGE_FAIL = CloseStageFailUI,
        UI_SET_TEXT_RESULT = SetResultUI,

        // The always-true state id (InGameState.Default) under the name the timer and user info use.
        Game = 0,
    }

    /// <summary>
    /// State ids registered with EventManager under the hash of the InGameManager type.
    /// RegisterState gives each id a predicate over the status flags, except SwapAvailable, whose
    /// id 6 reads the SwapAvailable flag, and Default, which is always true. Die (4) and Play (2)
    /// get no predicate in RegisterState.
    /// </summary>
    public enum InGameState : int
    {
        Default = 0,
        Started = 1,
        Play = 2,
        Pause = 3,
        Die = 4,
        Finish = 5,
        SwapAvailable = 6,
        OpendStageResultInfoUI = 7,

        // INIT is the state that always holds; RESULT holds while the stage result info is open.
        INIT = Default,
        RESULT = OpendStageResultInfoUI,
    }

    /// <summary>
    /// InGameState under the names the result screens use.
    /// </summary>
    public enum eState : int
    {
        /// <summary>
        /// These casts keep eState equal to the matching InGameState ids, so a check on
        /// eState.RESULT asks for the same registered state as InGameState.OpendStageResultInfoUI.
        /// </summary>
        BASE = (int)InGameState.Default,
        RESULT = (int)InGameState.OpendStageResultInfoUI,
    }

    // State ids the in-game timer waits on: the stage time runs while the stage is started.
    public enum E_InGameFuncID : int
    {
        StageTime = (int)InGameState.Started,
    }

    /// <summary>
    /// Flag indices inside the UI_Status object. The numbering is separate from InGameState: for
    /// example InGameState.Finish (5) is answered by flag InGameStatus.Finish (3), and
    /// RegisterState is the only place that links the two.
    /// </summary>
    public enum InGameStatus : int
    {
        Started = 0,
        Pause = 1,
        SwapAvailable = 2,
        Finish = 3,
        OpendStageResultInfoUI = 4,
    }	

    /// <summary>
    /// Keys for InstantiateUI. Each of the 32 named values has a prefab path in dic_ui; a new value
    /// added without a path makes the dictionary lookup in InstantiateUI throw
    /// KeyNotFoundException.
    /// </summary>
    public enum UIComponent : int
    {
        Action = 0,
        Count = 1,
        DecisionExit = 2,
        DecisionRevival = 3,
        StageDraw = 4,
        StageFail = 5,
        StageSuccess = 6,
        MonsterInfo = 7,
        SwitchMonsterInfo = 8,
        SealStoneInfo = 9,
        MyTeamStatus = 10,
        Pause = 11,
        Score = 12,
        StageInfo = 13,
        Timer = 14,
        UserInfo = 15,
        ResultGuildWar = 16,
        ResultOrdeal = 17,
        ResultWayOfAsceticism = 18,
        ResultAdventure = 19,
        ResultSealedMemory = 20,
        ResultPVE = 21,
        ResultTypeA = 22,
        ResultTypeB = 23,
        Shade = 24,
        MonsterHP = 25,
        Shinmu = 26,
        CutScene = 27,
        StageInfoTypeA = 28,
        StageInfoTypeB = 29,
        PVE = 30,
        PlayCount = 31,
    }

    #endregion

	//==========================================================================//
	//=====내부 데이터===========================================================//
	#region 내부 데이터 Collection

    protected UI_Status status = new UI_Status();
    /// <summary>
    /// The per-mode game object chosen in Awake from stage_type. Almost every event handler and
    /// each ticking frame forwards to it, so it has to exist before Start and Update run.
    /// </summary>
    protected InGameBase in_game = null;
    /// <summary>
    /// Resources handed to the asset bundle loader in InstantiateUI, one prefab per UI component.
    /// </summary>
    protected Dictionary<UIComponent, string> dic_ui = new Dictionary<UIComponent, string>()
    {
        { UIComponent.Action, "Prefabs/InGameUIPart/UI_InGameAction" },
        { UIComponent.Count, "Prefabs/InGameUIPart/UI_InGameCount" },
        { UIComponent.DecisionExit, "Prefabs/InGameUIPart/UI_InGameDecisionExit" },
        { UIComponent.DecisionRevival, "Prefabs/InGameUIPart/UI_InGameDecisionRevival" },
        { UIComponent.StageDraw, "Prefabs/InGameUIPart/UI_InGamelStageDraw" },
        { UIComponent.StageFail, "Prefabs/InGameUIPart/UI_InGamelStageFail" },
        { UIComponent.StageSuccess, "Prefabs/InGameUIPart/UI_InGameStageSuccess" },
        { UIComponent.MonsterInfo, "Prefabs/InGameUIPart/UI_InGameMonsterInfo" },
        { UIComponent.SwitchMonsterInfo, "Prefabs/InGameUIPart/UI_InGameSwitchMonsterInfo" },
        { UIComponent.SealStoneInfo, "Prefabs/InGameUIPart/UI_InGameSealStoneInfo" },
        { UIComponent.MyTeamStatus, "Prefabs/InGameUIPart/UI_InGameMyTeamStatus" },
        { UIComponent.Pause, "Prefabs/InGameUIPart/UI_InGamePause" },
        { UIComponent.Score, "Prefabs/InGameUIPart/UI_InGameScore" },
        { UIComponent.StageInfo, "Prefabs/InGameUIPart/UI_InGameStageInfo" },
        { UIComponent.Timer, "Prefabs/InGameUIPart/UI_InGameTimer" },
        { UIComponent.UserInfo, "Prefabs/InGameUIPart/UI_InGameUserInfo" },
        { UIComponent.ResultGuildWar, "Prefabs/InGameUIPart/UI_InGameResultGuildWar" },
        { UIComponent.ResultOrdeal, "Prefabs/InGameUIPart/UI_InGameResultOrdeal" },
        { UIComponent.ResultWayOfAsceticism, "Prefabs/InGameUIPart/UI_InGameResultWayOfAsceticism" },
        { UIComponent.ResultSealedMemory, "Prefabs/InGameUIPart/UI_InGameResultSealedMemory" },
        { UIComponent.ResultPVE, "Prefabs/InGameUIPart/UI_InGameResultPVE" },
        { UIComponent.ResultTypeA, "Prefabs/InGameUIPart/UI_InGameResultTypeA" },
        { UIComponent.ResultTypeB, "Prefabs/InGameUIPart/UI_InGameResultTypeB" },
        { UIComponent.ResultAdventure, "Prefabs/InGameUIPart/UI_InGameResultAdventure" },
        { UIComponent.Shade, "Prefabs/InGameUIPart/UI_InGameShade" },
        { UIComponent.MonsterHP, "Prefabs/InGameUIPart/UI_InGameMonsterHP" },
        { UIComponent.Shinmu, "Prefabs/InGameUIPart/UI_InGameShinmu" },
        { UIComponent.CutScene, "Prefabs/InGameUIPart/UI_InGameCutScene" },
        { UIComponent.StageInfoTypeA, "Prefabs/InGameUIPart/UI_InGameStageInfoTypeA" },
        { UIComponent.StageInfoTypeB, "Prefabs/InGameUIPart/UI_InGameStageInfoTypeB" },
        { UIComponent.PVE, "Prefabs/InGameUIPart/UI_InGamePVE" },
        { UIComponent.PlayCount, "Prefabs/InGameUIPart/UI_InGamePlayCount" },
    };

    /// <summary>
    /// The stage result stays Draw until GameFinish or SetStageResult stores another value.
    /// </summary>
    protected StageResult stage_result = StageResult.Draw;
    /// <summary>
    /// A score of -1 means nothing has been set yet, so the first SetScore call, even with 0,
    /// differs and raises the SetScore event.
    /// </summary>
    protected int score = -1;
    /// <summary>
    /// Last whole second shown by the countdown popup. The -1 start value makes sure the first
    /// second in range always opens a popup.
    /// </summary>
    protected int count = -1;
    /// <summary>
    /// For SealStone and TimeAttack this is the time left (limit minus play time); for Normal it is
    /// the elapsed play time. It is written only by CalculateTime.
    /// </summary>
    public float remained_time = 0.0f;
    /// <summary>
    /// Play time in scaled seconds. It stops growing while Time.timeScale is 0.
    /// </summary>
    protected float play_time = 0.0f;
    /// <summary>
    /// Play time in unscaled seconds. The gap between it and play_time is what GetPauseTime
    /// reports.
    /// </summary>
    protected float play_total_time = 0.0f;
    protected float limit_time = 0.0f;
    /// <summary>
    /// Number of revivals so far. Revival uses it plus one as the row of the revival cost table.
    /// </summary>
    protected int revival_count = 0;

    /// <summary>
    /// Stays MAX until Awake copies the stage type from the table.
    /// </summary>
    protected E_StageEventType stage_type = E_StageEventType.MAX;
    public eStageModeType mode_type = eStageModeType.Normal;

    #endregion

	//==========================================================================//
	//=====유니티 마이크로 상태 함수=============================================//
	#region 유니티 마이크로 상태 함수 Collection

    protected void Awake()
    {
        // The singleton is assigned before anything else, so code reached from the calls below can
        // already use InGameManager.instance.
        instance = this;

        // States are registered before events and before the game object exists, because Update
        // and other listeners query them by the type hash.
        RegisterState();

        RegisterEvent();


        //게임타입,모드에서 스테이지 타입을 변경해준다.
        StageEventInfo stageEventInfo = TableManager.instance.stageEventBaseData.GetStageEventData(Main.stageId);
		// The type picks the InGameBase subclass below, and mode_type decides how CalculateTime,
		// CheckGameState and ShowTime treat the clock.
		stage_type = stageEventInfo.stageType;
		mode_type = stageEventInfo.mode_type;

        // The four class stage types WARRIOR, MACHO, ARCHER and SORCERER share one sealed memory
        // game class. The story, guild, ordeal, way of asceticism, PVE and tutorial types each
        // have their own class.
        switch (stage_type)
        {
			case E_StageEventType.STORY:					//스토리			
				in_game = new InGameAdventure(this);
				break;
			case (E_StageEventType.WARRIOR):
			case (E_StageEventType.MACHO):
			case (E_StageEventType.ARCHER):
			case (E_StageEventType.SORCERER):
				//봉인					
				in_game = new InGameSealedMemory(this);
				break;
			case (E_StageEventType.GUILD):				//길드전					
				in_game = new InGameGuildWar(this);
				break;
			case (E_StageEventType.ORDEAL):				//시련					
				in_game = new InGameOrdeal(this);
				break;
			case (E_StageEventType.WAYOFASCETICISM):		//수행의 길				
				in_game = new InGameWayOfAsceticism(this);
				break;
			case (E_StageEventType.PVE):					//무한PVE				
				in_game = new InGamePVE(this);
				break;
			case (E_StageEventType.TUTORIAL):				//튜토리얼				
				in_game = new InGameTutorial(this);
				break;
        }

        // Initialization runs only after in_game is assigned, because GameInitialize forwards to
        // it.
        GameInitialize();
    }

    protected void Start()
    {
        // The subclass's Start runs in Unity's Start, after Awake has already raised the
        // initialize event.
        in_game.Start();
    }

    protected void Update()
    {
        // Ticking stops once the Finish flag is set, waits until GameStart sets the Started flag,
        // and also halts while CommonMethod.GetMonsterPause reports true. A pause through
        // EventClickedButtonPause does not stop this method; it only sets timeScale to 0, so
        // play_total_time keeps growing while play_time stands still.
        if (
            EventManager.instance.GetEventState(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.Finish) == true
                || EventManager.instance.GetEventState(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.Started) == false
				|| CommonMethod.GetMonsterPause()
            )
        {
            return;
        } 

        // The manager's clock and timer display are updated first, so the subclass reads this
        // frame's remained_time and play_time in its own steps.
        CalculateTime();
        ShowTime();

		in_game.CalculateTime();
		in_game.CheckGameState();			
		in_game.ShowTime();
		in_game.GameUpdate();
    }

    protected void OnDestroy()
    {
        // Releases the InGame event objects and the state predicates that Awake registered, so
        // they do not outlive this scene.
        EventManager.instance.ReleaseEventObject((int)EventManager.Event.InGame);
        EventManager.instance.ReleaseEventState(typeof(InGameManager).GetHashCode());
    }

    #endregion

	//==========================================================================//
	//=====사용자 정의 상태 함수=================================================//
	#region 사용자 정의 상태 함수 Collection

    public void GameInitialize()
    {
        // The GameInitialize event is raised before the subclass initializes.
        CreateEventInitialize();
        in_game.Initialize();
    }

    public void GameStart()
    {
        // Monsters are released and the Started flag is set before the GameStart event, so
        // listeners that query the Started state already see true and Update begins ticking on the
        // next frame.
        CommonMethod.MonsterPause(false);
        status.SetStatus((int)InGameStatus.Started, true);
        CreateEventStart();
        in_game.GameStart();
    }

    public void GameFinish(StageResult result_)
    {
        // Main character control is switched off and the stage is marked ended first. Revival and
        // pause check GetEndStage and refuse to act after this point.
        if( CharacterManager.instance != null )
        {
            CharacterManager.instance.SetEndStage();
            CharacterManager.instance.SetMainCharacterControll(false);
        }

        // Only the camera manager that matches the free camera setting gets its joystick reset,
        // here and in the give up and continue handlers.
        if( GlobalUtil.GetUseFreeCamera() == true )
        {
            if (MainCameraManager.instance != null)
            {
                MainCameraManager.instance.JoysticReset();
            }
        }
        else
        {
            if (CameraManager.instance != null)
            {
                CameraManager.instance.JoysticReset();
            }
        }
        CommonMethod.MonsterPause(true);
		// The result is stored before the Finish flag and events, so listeners can read
		// GetStageResult while handling GameFinish. The Finish flag also stops Update from ticking
		// from the next frame on.
		SetStageResult(result_);
		status.SetStatus((int)InGameStatus.Finish, true);
		CreateEventFinish();
		// Any open exit confirmation is closed because the stage has ended.
		CreateEventCloseDecisionExit();
		in_game.GameFinish(result_);
    }

    public void InstantiateUI(params UIComponent[] arr_ui_)
    {
        // If the UI root object is missing, no component is created.
        GameObject uiRegistry = GameObject.Find("UI_InGame/UI");
        if (uiRegistry == null)
        {
            return;
        }

        GameObject obj = null;
        GameObject inst = null;
        for (int i = 0; i < arr_ui_.Length; ++i)
        {
            // A prefab that fails to load is skipped and the remaining components are still
            // created.
            obj = RENNOTIA.AssetBundleManager.instance.Load(dic_ui[arr_ui_[i]], false, false) as GameObject;
            if (obj == null)
            {
                continue;
            }

			inst = GameObject.Instantiate(obj) as GameObject;

			// Setting transform.parent keeps the world position by default, which changes the
			// local position. The prefab's own local offset is saved here and restored after
			// parenting, and the scale is forced to 1.
			Vector3 prefabLocalPosition = inst.transform.localPosition;
			inst.transform.parent = uiRegistry.transform;
			inst.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			inst.transform.localPosition = prefabLocalPosition;
        }
    }

	public void SetStageResult(StageResult result_)
	{
		stage_result = result_;
	}

	public StageResult	GetStageResult()
	{
		return stage_result;
	}

    public void SetScore(int score_)
    {
        // A repeated value is ignored, so the SetScore event fires only when the score really
        // changes.
        if (score == score_)
        {
            return;
        }
        score = score_;

        // The new score is passed as the parameter of the registered event.
        EventManager.instance.CreateEventRegister(
            (int)EventManager.Event.InGame,
            (int)InGameManager.InGameEvent.SetScore,
            EventManager.eEventDisseminate.None).event_param.param = score;
    }

    public int GetScore()
    {
        return score;
    }

    public void SetPlayTime(float play_time_)
    {
        play_time = play_time_;
    }

    public float GetPlayTime()
    {
        return play_time;
    }

    public float GetPauseTime()
    {
        // Scaled time subtracted from unscaled time. For example, 10 seconds in total with 3 of
        // them at timeScale 0 gives 10 minus 7, which is 3 seconds.
        return play_total_time - play_time;
    }

    public void SetLimitTime(float limit_time_)
    {
        limit_time = limit_time_;
    }

    public float GetLimitTime()
    {
        return limit_time;
    }

    public void SetVictoryAction()
    {
        // Without a current character or its PlayerUnitController2 nothing happens, including the
        // move to EndPoint.
        GameObject go = CharacterManager.instance.GetCurrentCharacter();
        if (go == null)
        {
            return;
        }

        PlayerUnitController2 cc = go.GetComponent<PlayerUnitController2>();
        if (cc == null)
        {
            return;
        }

        cc.ShowVictoryAction();

        // The character takes the local position and rotation of an object named EndPoint when the
        // scene has one.
        GameObject ep = GameObject.Find("EndPoint");
        if (ep != null)
        {
            go.transform.localPosition = ep.transform.localPosition;
            go.transform.localRotation = ep.transform.localRotation;
        }

        // In story stages the swap character is hidden so that only the victorious character stays
        // visible.
        if (stage_type == E_StageEventType.STORY)
        {
            GameObject sc = CharacterManager.instance.GetSwapCharacter();
            if (sc != null)
            {
                sc.SetActive(false);
            }

        }
    }

    protected void ResetTimeScale()
    {
        if( GlobalUtil.GetUseFreeCamera() == true )
        {
            // Turns off the highlight zoom on whichever camera manager is in use and sets time
            // back to normal speed.
            MainCameraManager.instance.HighlightZoom(false);
        }
        else
        {
            CameraManager.instance.HighlightZoom(false);
        }

        Time.timeScale = 1.0f;
    }

    protected void CalculateTime()
    {
        // Unscaled delta times timeScale adds scaled time. For example, a 0.02 second frame at
        // timeScale 0.5 adds 0.01 to play_time and 0.02 to play_total_time.
        play_time += Time.unscaledDeltaTime * Time.timeScale;
        play_total_time += Time.unscaledDeltaTime;

        // Mode types other than these three leave remained_time unchanged.
        switch (mode_type)
        {
            case eStageModeType.SealStone:
            case eStageModeType.TimeAttack:
                // For example, a limit of 60 with 45.5 seconds played leaves 14.5.
                remained_time = limit_time - play_time;
                break;
            case eStageModeType.Normal:
                remained_time = play_time;
                break;
        }
    }

	public void CheckGameState()
	{
		// The clock running past the limit ends the stage. In SealStone mode that counts as a
		// success and in TimeAttack mode as a failure. In Normal mode remained_time is elapsed
		// time and never negative, so nothing ends here.
		if(remained_time < 0.0f)
		{
			switch (mode_type)
			{
                case eStageModeType.SealStone:
					GameFinish(StageResult.Success);
					break;
                case eStageModeType.TimeAttack:
					GameFinish(StageResult.Fail);
					break;
			}
		}	
	}

    protected void ShowTime()
    {
        // Every stage type gets a timer event each frame. Way of asceticism (only in SealStone
        // mode) and guild stages also show a countdown popup for the last seconds.
        switch (stage_type)
        {
            case E_StageEventType.WAYOFASCETICISM:
                // A popup opens once per whole second while between 1 and 6 seconds remain. For
                // example, 5.7 gives count 5, later frames at 5.x are skipped, 4.9 gives 4, and so
                // on through 1. Below 1 second no popup opens.
                if (mode_type == eStageModeType.SealStone &&
                    remained_time < 6.0f &&
                    remained_time >= 1.0f &&
                    count != (int)remained_time)
                {
                    count = (int)remained_time;
                    CreateEventSetCount(count);
                }
                // In this branch the count popup is raised before the timer event; the guild
                // branch raises them in the opposite order.
                CreateEventSetTimer(remained_time);
                break;
            case E_StageEventType.ORDEAL:
                CreateEventSetTimer(remained_time);
                break;
            case E_StageEventType.GUILD:
                CreateEventSetTimer(remained_time);
                if (remained_time < 6.0f &&
                    remained_time >= 1.0f &&
                    count != (int)remained_time)
                {
                    count = (int)remained_time;
                    CreateEventSetCount(count);
                }
                break;
            default:
                CreateEventSetTimer(remained_time);
                break;
        }
    }

    protected void RegisterState()
    {
        // Each state registered here is a predicate that EventManager calls when the state is
        // queried. Most read a flag in status, so changing a flag through status.SetStatus changes
        // the answer right away without any new registration.
        EventManager.instance.CreateEventState(
            typeof(InGameManager).GetHashCode(),
            (int)InGameManager.InGameState.Default,
            0,
            delegate ()
            {
                // The Default state always holds, which is why the Game and INIT aliases can be
                // used as an unconditional state.
                return true;
            });
        EventManager.instance.CreateEventState(
            typeof(InGameManager).GetHashCode(),
            (int)InGameManager.InGameState.Started,
            0,
            delegate ()
            {
                return status.GetStatus((int)InGameStatus.Started);
            });
        EventManager.instance.CreateEventState(
            typeof(InGameManager).GetHashCode(),
            (int)InGameManager.InGameState.Pause,
            0,
            delegate ()
            {
                return status.GetStatus((int)InGameStatus.Pause);
            });
        EventManager.instance.CreateEventState(
            typeof(InGameManager).GetHashCode(),
            (int)InGameManager.InGameState.SwapAvailable,
            0,
            delegate ()
            {
                return status.GetStatus((int)InGameStatus.SwapAvailable);
            }); 
        EventManager.instance.CreateEventState(
            typeof(InGameManager).GetHashCode(),
            (int)InGameManager.InGameState.Finish,
            0,
            delegate ()
            {
                return status.GetStatus((int)InGameStatus.Finish);
            });
		EventManager.instance.CreateEventState(
			typeof(InGameManager).GetHashCode(),
			(int)InGameManager.InGameState.OpendStageResultInfoUI,
			0,
			delegate ()
		{
			return status.GetStatus((int)InGameStatus.OpendStageResultInfoUI);
		});
    }

    protected void RegisterStatus()
    {
        // Clears all five flags that RegisterState reads.
        status.SetStatus((int)InGameStatus.Started, false);
        status.SetStatus((int)InGameStatus.Pause, false);
        status.SetStatus((int)InGameStatus.SwapAvailable, false);
        status.SetStatus((int)InGameStatus.Finish, false);
        status.SetStatus((int)InGameStatus.OpendStageResultInfoUI, false);
    }

    protected void RegisterEvent()
    {
        // Each InGame event id gets its own event object that belongs to this game object, with
        // the handler registered under the InGameManager type hash. Most handlers only forward to
        // in_game.
        EventManager.EventObject p_event_obj = EventManager.instance.CreateEventObject((int)EventManager.Event.InGame, (int)InGameManager.InGameEvent.StageFinish, this.gameObject);
        p_event_obj.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, EventStageFinish, true);

        p_event_obj = EventManager.instance.CreateEventObject((int)EventManager.Event.InGame, (int)InGameManager.InGameEvent.PlayerDie, this.gameObject);
        p_event_obj.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, EventPlayerDie, true);

        p_event_obj = EventManager.instance.CreateEventObject((int)EventManager.Event.InGame, (int)InGameManager.InGameEvent.PlayerKiller, this.gameObject);
        p_event_obj.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, EventPlayerKiller, true);

        p_event_obj = EventManager.instance.CreateEventObject((int)EventManager.Event.InGame, (int)InGameManager.InGameEvent.PlayerBeHit, this.gameObject);
        p_event_obj.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, EventPlayerBeHit, true);

        p_event_obj = EventManager.instance.CreateEventObject((int)EventManager.Event.InGame, (int)InGameManager.InGameEvent.MonsterDie, this.gameObject);
        p_event_obj.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, EventMonsterDie, true);

        p_event_obj = EventManager.instance.CreateEventObject((int)EventManager.Event.InGame, (int)InGameManager.InGameEvent.RegisterSpawnInfo, this.gameObject);
        p_event_obj.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, EventRegisterSpawnInfo, true);

        p_event_obj = EventManager.instance.CreateEventObject((int)EventManager.Event.InGame, (int)InGameManager.InGameEvent.RegisterSpawnInfoFinish, this.gameObject);
        p_event_obj.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, EventRegisterSpawnInfoFinish, true);

        p_event_obj = EventManager.instance.CreateEventObject((int)EventManager.Event.InGame, (int)InGameManager.InGameEvent.ClickedButtonGiveUp, this.gameObject);
        p_event_obj.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, EventClickedButtonGiveUp, true);

        p_event_obj = EventManager.instance.CreateEventObject((int)EventManager.Event.InGame, (int)InGameManager.InGameEvent.ClickedButtonRevival, this.gameObject);
        p_event_obj.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, EventClickedButtonRevival, true);

        p_event_obj = EventManager.instance.CreateEventObject((int)EventManager.Event.InGame, (int)InGameManager.InGameEvent.ClickedButtonRevivalGiveUp, this.gameObject);
        p_event_obj.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, EventClickedButtonRevivalGiveUp, true);

        p_event_obj = EventManager.instance.CreateEventObject((int)EventManager.Event.InGame, (int)InGameManager.InGameEvent.ClickedButtonExit, this.gameObject);
        p_event_obj.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, EventClickedButtonExit, true);

        p_event_obj = EventManager.instance.CreateEventObject((int)EventManager.Event.InGame, (int)InGameManager.InGameEvent.ClickedButtonLobby, this.gameObject);
        p_event_obj.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, EventClickedButtonLobby, true);

        p_event_obj = EventManager.instance.CreateEventObject((int)EventManager.Event.InGame, (int)InGameManager.InGameEvent.ClickedButtonRepeat, this.gameObject);
        p_event_obj.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, EventClickedButtonRepeat, true);

        p_event_obj = EventManager.instance.CreateEventObject((int)EventManager.Event.InGame, (int)InGameManager.InGameEvent.ClickedButtonNext, this.gameObject);
        p_event_obj.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, EventClickedButtonNext, true);

        p_event_obj = EventManager.instance.CreateEventObject((int)EventManager.Event.InGame, (int)InGameManager.InGameEvent.ClickedButtonPause, this.gameObject);
        p_event_obj.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, EventClickedButtonPause, true);

        p_event_obj = EventManager.instance.CreateEventObject((int)EventManager.Event.InGame, (int)InGameManager.InGameEvent.ClickedButtonContinue, this.gameObject);
        p_event_obj.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, EventClickedButtonContinue, true);

        p_event_obj = EventManager.instance.CreateEventObject((int)EventManager.Event.InGame, (int)InGameManager.InGameEvent.SealStoneDestroy, this.gameObject);
        p_event_obj.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, EventSealStoneDestroy, true);

    }

    public void Revival()
    {
        if (CharacterManager.instance != null)
        {
            // No revival offer is made once the stage has ended.
            if (CharacterManager.instance.GetEndStage() == true)
            {
                LogMgr.LogWarning(LogEnum.Default, "Already End Stage, Not Revival");
                return;
            }
        }

        string strContents = string.Empty;
        // The death notice text depends on the scene type; dungeon scenes get their own text and
        // every other scene gets the standard text.
        switch (GlobalUtil.GetApplicationLoaded_SceneType(null))
        {
            case E_SceneType.MAIN:
                {
                    strContents = CommonMethod.GetLocalText("IDS_System_Msg_ChaDeathNotice");
                }
                break;
            case E_SceneType.DUNGEON:
                {
                    strContents = CommonMethod.GetLocalText("IDS_System_Msg_ChaDeathNoticeIndun");
                }
                break;
            default:
                {
                    strContents = CommonMethod.GetLocalText("IDS_System_Msg_ChaDeathNotice");
                }
                break;
        }

        int nReviveCount = revival_count + 1;
        // The next revival row is capped at 10. For example, revival_count 0 reads row 1, and
        // revival_count 12 reads row 10, so every revival from the tenth on uses the cost of row
        // 10.
        if( nReviveCount >= 10 )
        {
            nReviveCount = 10; //최대치 보정(10회 이후에는 동일한 가격)
        }

        TableDataRevival nextRevival = TableManager.instance.tableDataRevival.GetData(nReviveCount); //다음 부활(횟수+1 재화)
        // When the table has no row for that count, no popup is shown.
        if (nextRevival == null)
        {
            return;
        }

        int currWealth = (int)NetworkData.UserInfo.instance.GetGoods((WealthType)nextRevival.wealthID);
        // The player's goods of the row's wealth type are compared with the row's cost. If there
        // is enough, a two button cost popup offers the revival; otherwise a one button popup only
        // reports the shortage.
        if (currWealth >= nextRevival.value)
        {
            string title = CommonMethod.GetLocalText("IDS_System_Msg_ChaDeath");
            string tool = CommonMethod.GetLocalText("IDS_System_Msg_Revival");
            CommonMethod.CreateEventOpenPopupTwoButtonCost(title, strContents, nextRevival.value, nextRevival.wealthID, tool,
                new UICommonEvent.OnClickConfirm(this.OnClickResurrectionOK), new UICommonEvent.OnClickCancel(this.OnClickResurrectionCancel), UI_Common.CostType.WEALTH, true);
        }
        else
        {
            string title = CommonMethod.GetLocalText("IDS_System_Revival_shortage");
            string content = CommonMethod.GetLocalText("IDS_System_Msg_ChaDeath");
            string button = CommonMethod.GetLocalText("IDS_System_Button_Accept");

            // Confirming the shortage popup runs the cancel path, so it is treated as giving up
            // the revival.
            CommonMethod.CreateEventOpenTitlePopup_OneBtn(title, content, false, new UICommonEvent.OnClickConfirm(this.OnClickResurrectionCancel), null, button);
        }
    }

    public void OnClickResurrectionOK()
    {
        if (CharacterManager.instance != null)
        {
            // The stage may have ended while the popup was open, so the check is repeated before
            // the revival event is raised.
            if (CharacterManager.instance.GetEndStage() == true)
            {
                LogMgr.LogWarning(LogEnum.Default, "Already End Stage, Not Revival");
                return;
            }
        }

        // The revival is routed through the event system, so EventClickedButtonRevival and any
        // other listener of that id handle it.
        EventManager.instance.CreateEventRegister((int)EventManager.Event.InGame, (int)InGameEvent.ClickedButtonRevival, EventManager.eEventDisseminate.None);
        CommonMethod.CreateEventClosePopupTwoButtonCost();
    }

    public void OnClickResurrectionCancel()
    {
        // Cancel raises the revival give up event and closes the cost popup.
        EventManager.instance.CreateEventRegister((int)EventManager.Event.InGame, (int)InGameEvent.ClickedButtonRevivalGiveUp, EventManager.eEventDisseminate.None);
        CommonMethod.CreateEventClosePopupTwoButtonCost();
    }

    #endregion

	//==========================================================================//
    //=====외부 노출 함수========================================================//
	#region 외부 노출 함수 Collection
	
    public E_StageEventType GetSingleStageType
    {
        // The stage type read from the table in Awake.
        get { return stage_type; }
    }

    public void CreateEventRefresh()
    {
        // A refresh event with no parameter. Pause and continue raise it right after changing the
        // Pause flag, so listeners can update from the new state.
        EventManager.instance.CreateEventRegister(
            (int)EventManager.Event.InGame,
            (int)InGameManager.InGameEvent.GameRefresh,
            EventManager.eEventDisseminate.None);

    }

    public void CreateEventInitialize()
    {
        EventManager.instance.CreateEventRegister(
            (int)EventManager.Event.InGame,
            (int)InGameManager.InGameEvent.GameInitialize,
            EventManager.eEventDisseminate.None);
    }

    public void CreateEventStart()
    {
        EventManager.instance.CreateEventRegister(
            (int)EventManager.Event.InGame,
            (int)InGameManager.InGameEvent.GameStart,
            EventManager.eEventDisseminate.None);
    }

    public void CreateEventFinish()
    {
        EventManager.instance.CreateEventRegister(
            (int)EventManager.Event.InGame,
            (int)InGameManager.InGameEvent.GameFinish,
            EventManager.eEventDisseminate.None);
    }

	public void CreateEventOpenStageClearUI()
	{
		EventManager.instance.CreateEventRegister(
			(int)EventManager.Event.InGame,
			(int)InGameManager.InGameEvent.OpenStageClearUI,
			EventManager.eEventDisseminate.None);
	}

	public void CreateEventOpenStageDrawUI(bool exit_button_ = true)
	{
		// The flag is passed as the event parameter. Both the draw and fail screens receive it.
		EventManager.instance.CreateEventRegister(
			(int)EventManager.Event.InGame,
			(int)InGameManager.InGameEvent.OpenStageDrawUI,
			EventManager.eEventDisseminate.None).event_param.param = exit_button_;
	}

	public void CreateEventOpenStageFailUI(bool exit_button_ = true)
	{
		EventManager.instance.CreateEventRegister(
			(int)EventManager.Event.InGame,
			(int)InGameManager.InGameEvent.OpenStageFailUI,
			EventManager.eEventDisseminate.None).event_param.param = exit_button_;
	}

	public void CreateEventOpenDecisionExit()
	{
		EventManager.instance.CreateEventRegister(
			(int)EventManager.Event.InGame,
			(int)InGameManager.InGameEvent.OpenDecisionExit,
			EventManager.eEventDisseminate.None);
	}

	public void CreateEventCloseDecisionExit()
	{
		EventManager.instance.CreateEventRegister(
			(int)EventManager.Event.InGame,
			(int)InGameManager.InGameEvent.CloseDecisionExit,
			EventManager.eEventDisseminate.None);
	}

	public void CreateEventOpenDecisionRevival()
	{
		EventManager.instance.CreateEventRegister(
			(int)EventManager.Event.InGame,
			(int)InGameManager.InGameEvent.OpenDecisionRevival,
			EventManager.eEventDisseminate.None);
	}

    public void CreateEventOpenPlayCountUI()
    {
        EventManager.instance.CreateEventRegister(
            (int)EventManager.Event.InGame,
            (int)InGameManager.InGameEvent.OpenPlayCountUI,
            EventManager.eEventDisseminate.None);
    }

	public void CreateEventCloseDecisionRevival()
	{
		EventManager.instance.CreateEventRegister(
			(int)EventManager.Event.InGame,
			(int)InGameManager.InGameEvent.CloseDecisionRevival,
			EventManager.eEventDisseminate.None);
	}

	public void CreateEventCloseStageClearUI()
	{
		EventManager.instance.CreateEventRegister(
		(int)EventManager.Event.InGame,
		(int)InGameManager.InGameEvent.CloseStageClearUI,
		EventManager.eEventDisseminate.None);
	}

	public void CreateEventCloseStageDrawUI()
	{
		EventManager.instance.CreateEventRegister(
		(int)EventManager.Event.InGame,
		(int)InGameManager.InGameEvent.CloseStageDrawUI,
		EventManager.eEventDisseminate.None);
	}

	public void CreateEventCloseStageFailUI()
	{
		EventManager.instance.CreateEventRegister(
		(int)EventManager.Event.InGame,
		(int)InGameManager.InGameEvent.CloseStageFailUI,
		EventManager.eEventDisseminate.None);
	}

    public void CreateEventOpenStageResultUI(object result_)
    {
		// The flag is set before the event, so listeners that query the RESULT state during the
		// open event already see true.
		status.SetStatus((int)InGameStatus.OpendStageResultInfoUI, true);
		EventManager.instance.CreateEventRegister(
			(int)EventManager.Event.InGame,
			(int)InGameEvent.OpenStageResultUI,
			EventManager.eEventDisseminate.None).event_param.param = result_;
	}

	public void CreateEventCloseStageResultUI(object result_)
	{
		// The flag is cleared before the close event is raised, the reverse of the open path.
		status.SetStatus((int)InGameStatus.OpendStageResultInfoUI, false);
		EventManager.instance.CreateEventRegister(
			(int)EventManager.Event.InGame,
			(int)InGameEvent.CloseStageResultUI,
			EventManager.eEventDisseminate.None).event_param.param = result_;
	}

    public void CreateEventClosePlayCountUI()
    {
        EventManager.instance.CreateEventRegister(
            (int)EventManager.Event.InGame,
            (int)InGameManager.InGameEvent.ClosePlayCountUI,
            EventManager.eEventDisseminate.None);
    }

    public void CreateEventSetTimer(float time_)
    {
        // Raised once per ticking frame from ShowTime with the current remained_time as parameter.
        EventManager.instance.CreateEventRegister(
            (int)EventManager.Event.InGame,
            (int)InGameManager.InGameEvent.SetTimer,
            EventManager.eEventDisseminate.None).event_param.param = time_;
    }

    public void CreateEventSetCount(int count_)
    {
        // The countdown goes straight to a popup rather than through an InGame event.
        CommonMethod.CreateEventOpenPopupCount(count_);
    }

    void EventStageFinish(EventManager.EventParam event_param_)
    {
        // The handlers below forward the event parameter unchanged to the per-mode game object,
        // which decides what each event means for its mode.
        in_game.EventStageFinish(event_param_);
    }

    void EventPlayerDie(EventManager.EventParam event_param_)
    {
		LogMgr.Log(LogEnum.Default, "InGameManager EventPlayerDie");
        in_game.EventPlayerDie(event_param_);
    }

    void EventPlayerKiller(EventManager.EventParam event_param_)
    {
        in_game.EventPlayerKiller(event_param_);
    }

    void EventPlayerBeHit(EventManager.EventParam event_param_)
    {
        in_game.EventPlayerBeHit(event_param_);
    }

    void EventMonsterDie(EventManager.EventParam event_param_)
    {
        in_game.EventMonsterDie(event_param_);
    }

    public void EventRegisterSpawnInfo(EventManager.EventParam event_param_)
    {
        in_game.EventRegisterSpawnInfo(event_param_);
    }

    public virtual void EventRegisterSpawnInfoFinish(EventManager.EventParam event_param_)
    {
        in_game.EventRegisterSpawnInfoFinish(event_param_);
    }

	void EventClickedButtonGiveUp(EventManager.EventParam event_param_)
	{
		// Time is set back to normal speed first, since a give up can come while the game is
		// paused at timeScale 0.
		Time.timeScale = 1.0f;

		if( GlobalUtil.GetUseFreeCamera() == true )
		{
			if (MainCameraManager.instance != null)
			{
				MainCameraManager.instance.JoysticReset();
			}
		}
		else
		{
			if (CameraManager.instance != null)
			{
				CameraManager.instance.JoysticReset();
			}
		}

		// UI slot 1 is closed through SupportManager before the per-mode give up handling runs.
		SupportManager.instance.CloseUI(1);

		in_game.EventClickedButtonGiveUp(event_param_);						
	}

	void EventClickedButtonRevival(EventManager.EventParam event_param_)
	{
		in_game.EventClickedButtonRevival(event_param_);
	}

	void EventClickedButtonRevivalGiveUp(EventManager.EventParam event_param_)
	{
		in_game.EventClickedButtonRevivalGiveUp(event_param_);						
	}

	void EventClickedButtonExit(EventManager.EventParam event_param_)
	{		
		// The per-mode exit handling runs first, and then any open failure popup and open result
		// window are closed.
		in_game.EventClickedButtonExit(event_param_);

        // note. 현재 트라이 실패 팝업이 켜져 있는지 체크 
        bool bfailCheck = SupportManager.instance.GetSingleFailCheck();
        // Closes the failure popup only when SupportManager's flag says it is open, and clears
        // that flag.
        if (bfailCheck)
        {
            SupportManager.instance.CloseUI(1);
            SupportManager.instance.SetSingleFailCheck(false);
        }

        // note. 현재 결과 창이 켜져 있는지 체크
        if (SupportManager.instance.GetSingleResultIsOpen())
        {
            // Closing the result window here also sets the escape button state.
            SupportManager.instance.EscapeButtonState = true;
            SupportManager.instance.SingleResultIsOpen(false);
        }

    }

    void EventClickedButtonLobby(EventManager.EventParam event_param_)
	{
		// The lobby button uses the same per-mode handler as the exit button. Unlike exit, it does
		// not close the failure popup.
		in_game.EventClickedButtonExit(event_param_);

        // note. 현재 결과 창이 켜져 있는지 체크
        if (SupportManager.instance.GetSingleResultIsOpen())
        {
            SupportManager.instance.EscapeButtonState = true;
            SupportManager.instance.SingleResultIsOpen(false);
        }
    }

    void EventClickedButtonRepeat(EventManager.EventParam event_param_)
	{
		in_game.EventClickedButtonRepeat(event_param_);
	}

    void EventClickedButtonNext(EventManager.EventParam event_param_)
    {
        in_game.EventClickedButtonNext(event_param_);

    }

    void EventClickedButtonPause(EventManager.EventParam event_param_)
    {
        // A pause is ignored when there is no CharacterManager or the stage has already ended.
        if (CharacterManager.instance != null)
        {
            if (CharacterManager.instance.GetEndStage() == true)
            {
                return;
            }
            else
            {
                // nothing.
            }
        }
        else
        {
            return;
        }

        // The Pause flag is set and a refresh is raised before time is frozen, so listeners see
        // the paused state.
        status.SetStatus((int)InGameStatus.Pause, true);
        CreateEventRefresh();

        // With timeScale 0, play_time stops growing while Update keeps running. Coroutines that
        // wait on scaled time, such as CoroutineStageClear, also stop.
        Time.timeScale = 0.0f;

        in_game.EventClickedButtonPause(event_param_);

        // BackCheck is cleared on every pause and set only when the pause popup calls PauseBack,
        // which tells EventClickedButtonContinue where the continue came from.
        BackCheck = false;
        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.ADEVENTURE_PAUSE, new EventDelegate(PauseBack), null);
    }

    /// <summary>
    /// True when the current continue was started by the pause popup's callback rather than by a
    /// direct continue event.
    /// </summary>
    bool BackCheck;
    void PauseBack()
    {
        BackCheck = true;
        // The popup's callback resumes the game through the same continue event that a continue
        // button raises.
        EventManager.instance.CreateEventRegister((int)EventManager.Event.InGame, (int)InGameEvent.ClickedButtonContinue, EventManager.eEventDisseminate.None);
    } 

    void EventClickedButtonContinue(EventManager.EventParam event_param_)
    {
        // Undoes the pause in the reverse order: clear the flag, raise a refresh, restore
        // timeScale to 1, then let the per-mode handler run.
        status.SetStatus((int)InGameStatus.Pause, false);
        CreateEventRefresh();

        Time.timeScale = 1.0f;

        in_game.EventClickedButtonContinue(event_param_);

        if (GlobalUtil.GetUseFreeCamera() == true)
        {
            if (MainCameraManager.instance != null)
            {
                MainCameraManager.instance.JoysticReset();
            }
        }
        else
        {
            if (CameraManager.instance != null)
            {
                CameraManager.instance.JoysticReset();
            }
        }

        
        // When the continue came through PauseBack, slot 1 is not closed again here; a continue
        // from anywhere else closes it.
        if (!BackCheck)
        {
            SupportManager.instance.CloseUI(1);

        }
    }

    void EventSealStoneDestroy(EventManager.EventParam event_param_)
    {
        // The seal stone destroy event goes straight to the per-mode game object.
        in_game.EventSealStoneDestroy(event_param_);
    }

	#endregion 

	//==========================================================================//

    public IEnumerator CoroutineStageClear(CommonClass.StageResultInfo result_)
    {
        // The waits use scaled time, so a timeScale of 0 holds the sequence. The coroutine only
        // runs when a caller starts it, for example with StartCoroutine.
        yield return new WaitForSeconds(3.0f);

        // About 3 seconds after the clear the stage clear UI opens, and 1.5 seconds later the
        // victory pose is set and the clear UI gives way to the result UI.
        CreateEventOpenStageClearUI();

        yield return new WaitForSeconds(1.5f);

        SetVictoryAction();

        CreateEventCloseStageClearUI();

        // Opening the result UI sets the flag behind the RESULT state before the result text event
        // is raised.
        CreateEventOpenStageResultUI(result_);

        // The SetResultUI event carries a result parameter object that is filled with the clear
        // title and the retry and next stage button texts.
        EventManager.instance.CreateEventRegisterT<UI_InGameResultTypeB.EventParamInGameResult>(
			(int)EventManager.Event.InGame,
			(int)InGameEvent.SetResultUI,
			EventManager.eEventDisseminate.None).SetInfo(
                CommonMethod.GetLocalText("IDS_Result_UITitle_Clear"),
                CommonMethod.GetLocalText("IDS_Result_Btn_Retry"),
                CommonMethod.GetLocalText("IDS_Result_Btn_NextStage"));
    }
}
