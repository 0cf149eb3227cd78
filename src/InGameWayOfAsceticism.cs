/*
 * Runs the way-of-asceticism stage mode on InGameBase. Initialize builds the type B UI, takes the
 * time limit from the selected WayOfAsceticismData row, zeroes and hides the score, and opens a
 * stage-start popup whose callback starts the game. Finishing sends a weekly finish packet handled
 * by PacketResultWayOfAsceticismResult. A local death pauses monsters until the resurrection reply
 * resumes them. Repeat and Next are guarded by the inherited isSendPacket_StageRestart flag, and
 * Next also checks for a next stage and remaining entries.
 */
using UnityEngine;

public class InGameWayOfAsceticism : InGameBase
{
	public InGameWayOfAsceticism(InGameManager ingamemanager_) : base(ingamemanager_) { }

	public override void Initialize()
	{
		// Cleared on each Initialize so the new stage accepts one Repeat or Next request.
		isSendPacket_StageRestart = false;

		ingamemanager.InstantiateUI(
			InGameManager.UIComponent.UserInfo,
			InGameManager.UIComponent.Pause,
			InGameManager.UIComponent.DecisionExit,
			InGameManager.UIComponent.DecisionRevival,
			InGameManager.UIComponent.StageSuccess,
			InGameManager.UIComponent.StageFail,
			InGameManager.UIComponent.Action,
			InGameManager.UIComponent.ResultTypeB,
            InGameManager.UIComponent.MonsterHP,
			InGameManager.UIComponent.Shinmu,
			InGameManager.UIComponent.CutScene,
			InGameManager.UIComponent.StageInfoTypeB,
			InGameManager.UIComponent.PlayCount
			);

		if (ingamemanager.mode_type == eStageModeType.SealStone)
		{
			ingamemanager.InstantiateUI(
				InGameManager.UIComponent.SealStoneInfo
			);
		}
		else
		{
			ingamemanager.InstantiateUI(
				InGameManager.UIComponent.SwitchMonsterInfo
			);
		}

		// The limit comes from the selected data row rather than a stage table. The score stays at
		// 0 because CheckScore is empty in this mode.
		ingamemanager.SetLimitTime(WayOfAsceticismData.GetSelectedTableData().LimitTime);
		ingamemanager.SetScore(0);

		// Hides the score display for this mode.
		EventManager.instance.CreateEventRegister(EventManager.eGroupIndex.InGameUI, (byte)EventManager.EventTypeIngameUI.SetActiveScore, EventManager.eEventDisseminate.None).event_param.param = false;
		(EventManager.instance.CreateEventRegisterT<UI_InGame.EventParamUIIngamePlayAlpha>(
			EventManager.eGroupIndex.InGameUI,
			(byte)EventManager.EventTypeIngameUI.SetLocalPlayerAlpha,
			EventManager.eEventDisseminate.None)).SetInfo(true, 0.1f);

		var stageEventInfo = TableManager.instance.stageEventBaseData.GetStageEventData(Main.stageId);

		// The themes event receives the down theme text here, while the popup receives both texts.
		EventManager.instance.CreateEventRegister(EventManager.eGroupIndex.InGameUI, (byte)EventManager.EventTypeIngameUI.SetThemes, EventManager.eEventDisseminate.None).event_param.param = CommonMethod.GetLocalText(stageEventInfo.ingame_downtheme);
		// The stage starts only when the popup invokes this action, which activates the character
		// and then calls ingamemanager.GameStart.
		var Action = new System.Action( ()=>{
			CharacterManager.instance.ActiveCharacter();
			ingamemanager.GameStart();
		});
		CommonMethod.CreateEventOpenPopupStageStart(CommonMethod.GetLocalText(stageEventInfo.ingame_uptheme), CommonMethod.GetLocalText(stageEventInfo.ingame_downtheme), Action);
	}

	public override void GameStart()
	{
		// After base.GameStart, SetLocalPlayerAlpha is sent with (false, 0.5f), following the
		// (true, 0.1f) sent in Initialize.
		base.GameStart();
		(EventManager.instance.CreateEventRegisterT<UI_InGame.EventParamUIIngamePlayAlpha>(
		   EventManager.eGroupIndex.InGameUI,
		   (byte)EventManager.EventTypeIngameUI.SetLocalPlayerAlpha,
		   EventManager.eEventDisseminate.None)).SetInfo(false, 0.5f);
	}

	public override void GamePause()
	{
	}

	public override void GameFinish(StageResult result_)
	{
		// Same fields as the other finish reports. Times and kill count are narrowed to ushort,
		// capping each at 65535, and the clear flag is the StageResult's numeric value.
		MMO.CSPACKET_SINGLE_DUNGEON_WEEK_FINISH_INFO reqData = new MMO.CSPACKET_SINGLE_DUNGEON_WEEK_FINISH_INFO();
		reqData.nStartTocken = SingleDungeonData.instance.dungeonStartTocken;
		reqData.nStageID = (uint)Main.stageId;
		reqData.nStageClearTime = (ushort)ingamemanager.GetPlayTime();
		reqData.nIsStageClear = (byte)result_;
		reqData.nStagePauseTime = (ushort)ingamemanager.GetPauseTime();
		reqData.nMonsterKillCount = (ushort)CharacterManager.instance.GetMonsterKillCount();
		WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Game_Finish_Week(MMO.WorldMap_CM_Protocol.CM_GAME_FINISH_WEEK, reqData));
		// The SM_GAME_FINISH_WEEK reply is routed to PacketResultWayOfAsceticismResult.
		PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GAME_FINISH_WEEK.ToString(), PacketResultWayOfAsceticismResult);
	}

	/// <summary>
	/// No mode-specific time calculation or time display runs here.
	/// </summary>
	public override void CalculateTime()
	{
	}

	public override void CheckGameState()
	{
		ingamemanager.CheckGameState();
	}

	public override void ShowTime()
	{
	}

	public override void GameUpdate()
	{
		CheckScore();
	}

	/// <summary>
	/// Left empty, so the score stays at the 0 set in Initialize even though GameUpdate calls this
	/// every update.
	/// </summary>
	public override void CheckScore()
	{
	}

	public override void EventStageFinish(EventManager.EventParam param_)
	{
		// Base handling runs first, then the manager finishes the stage as a success.
		base.EventStageFinish(param_);
		ingamemanager.GameFinish(StageResult.Success);
	}

	public override void EventPlayerDie(EventManager.EventParam param_)
	{
		UnitData unitData = (param_.param) as UnitData;
		if (unitData == null)
		{
			return;
		}

		// For the local player, matched by the nickname inside the unit name, monsters are paused
		// first, then the countdown is hidden and the manager's Revival runs. Monsters stay paused
		// until PacketResultRevival resumes them.
		if (unitData.unitName.Contains(NetworkData.UserInfo.instance.data.NickName))
		{
			CommonMethod.MonsterPause(true);
			EventManager.instance.CreateEventRegister(EventManager.eGroupIndex.InGameCharacter, (byte)EventManager.EventTypeCharacter.RegisetShowRevivalCountDown, EventManager.eEventDisseminate.None).event_param.param = false;
			ingamemanager.Revival();
		}
	}

	public override void EventPlayerBeHit(EventManager.EventParam param_)
	{
	}

	public override void EventMonsterDie(EventManager.EventParam param_)
	{
	}

	public override void EventRegisterSpawnInfo(EventManager.EventParam param_)
	{
	}

	public override void EventRegisterSpawnInfoFinish(EventManager.EventParam param_)
	{
	}

	public override void EventClickedButtonGiveUp(EventManager.EventParam param_)
	{
		base.EventClickedButtonGiveUp(param_);
		// Giving up reports Draw through the manager and closes the exit popup.
		ingamemanager.GameFinish(StageResult.Draw);
		ingamemanager.CreateEventCloseDecisionExit();
	}

	public override void EventClickedButtonRevival(EventManager.EventParam param_)
	{
		// The revive waits for the server's resurrection reply, which PacketResultRevival handles.
		WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Dungeon_Resurrection(MMO.WorldMap_CM_Protocol.CM_DUNGEON_RESURRECTION));
		PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_DUNGEON_RESURRECTION.ToString(), PacketResultRevival);
	}

	public override void EventClickedButtonRevivalGiveUp(EventManager.EventParam param_)
	{
		base.EventClickedButtonRevivalGiveUp(param_);
		// Calls this class's GameFinish directly, so the weekly finish packet is sent with Fail.
		GameFinish(StageResult.Fail);
	}

	public override void EventClickedButtonExit(EventManager.EventParam param_)
	{
		CommonMethod.LoadLevel("WayOfAsceticism", true);
	}

	public override void EventClickedButtonRepeat(EventManager.EventParam param_)
	{
		// Blocks a second start once one has succeeded; the flag resets only in Initialize.
		if (isSendPacket_StageRestart)
		{
			LogMgr.LogWarning(LogEnum.Default, "이미 시작한다고 패킷 보냄.");
			return;
		}

		isSendPacket_StageRestart = UI_WayOfAsceticismManager.StageStart(Main.stageId);	//false일 경우 다시 시도하기를 먹히도록
	}

	public override void EventClickedButtonNext(EventManager.EventParam param_)
	{
		if (isSendPacket_StageRestart)
		{
			LogMgr.LogWarning(LogEnum.Default, "이미 시작한다고 패킷 보냄.");
			return;
		}

		// The data checks take the last decimal digit of the stage id, so stageId 1003 passes 3.
		if (WayOfAsceticismData.CheckIsNextStage(Main.stageId % 10))	
		{
			// A next stage also requires remaining entries; otherwise a tooltip is shown and
			// nothing is sent.
			if (WayOfAsceticismData.CheckIsRemainEnterCount())
			{
				// The selection is advanced first, and the start call then reads the stage
				// reference id from that selection.
				WayOfAsceticismData.SetNextState(Main.stageId % 10);
				isSendPacket_StageRestart = UI_WayOfAsceticismManager.StageStart(WayOfAsceticismData.GetSelectedStageReferenceId());
			}
			else
			{
				CommonMethod.CreateEventOpenTooltip("입장 재화 또는 입장 횟수가 부족합니다");
			}
		}
		else
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_NextFail"));
		}
	}

	public override void EventClickedButtonPause(EventManager.EventParam param_)
	{
		base.EventClickedButtonPause(param_);

		EventManager.instance.CreateEventRegister(EventManager.eGroupIndex.InGameCharacter, (byte)EventManager.EventTypeCharacter.RegisetShowRevivalCountDown, EventManager.eEventDisseminate.None).event_param.param = false;

		ingamemanager.CreateEventOpenDecisionExit();
	}

	public override void EventClickedButtonContinue(EventManager.EventParam param_)
	{
		// The countdown is shown again only if no cutscene is active, or if there is no
		// StageManager.
		bool isEnableRevivalCountDown = true;
		if (StageManager.instance != null)
			isEnableRevivalCountDown = !StageManager.instance.activate_cutscene;
		
		if (isEnableRevivalCountDown)
		{
			EventManager.instance.CreateEventRegister(EventManager.eGroupIndex.InGameCharacter, (byte)EventManager.EventTypeCharacter.RegisetShowRevivalCountDown, EventManager.eEventDisseminate.None).event_param.param = true;
		}
		ingamemanager.CreateEventCloseDecisionExit();
		base.EventClickedButtonContinue(param_);
	}

	public override void EventSealStoneDestroy(EventManager.EventParam param_)
	{
		// A destroyed seal stone ends the run as a failure, with monsters paused first.
		CommonMethod.MonsterPause(true);
		ingamemanager.GameFinish(StageResult.Fail);
	}

	private void PacketResultRevival(object result_)
	{
		var result = result_ as MMO.Receive_Dungeon_Resurrection;
		if (result == null)
		{
			return;
		}
		// The reply's nFinalCrystalGreen is passed to SetGoods as the crystal value before the
		// character revives.
		NetworkData.UserInfo.instance.SetGoods(WealthType.Crystal, result.sInfo.nFinalCrystalGreen);
		CharacterManager.instance.Revival();
		EventManager.instance.CreateEventRegister(EventManager.eGroupIndex.InGameCharacter, (byte)EventManager.EventTypeCharacter.RegisetShowRevivalCountDown, EventManager.eEventDisseminate.None).event_param.param = true;
		ingamemanager.CreateEventCloseDecisionRevival();

		// Resumes the monsters paused in EventPlayerDie, after the revive and the popup close.
		CommonMethod.MonsterPause(false);
	}

	private void PacketResultFailExitInGame(object param_)
	{
		// Only the two play-time limit results trigger the forced exit; other values are ignored.
		switch ((Ref_CmdResult)param_)
		{
			case Ref_CmdResult.STAGE_MIN_PLAY_TIME:
			case Ref_CmdResult.STAGE_MAX_PLAY_TIME:
				ingamemanager.StartCoroutine(CoroutineFailExitInGame());
				break;
		}
	}

	/// <summary>
	/// Disables player control, resets the joystick on the active camera manager, pauses monsters,
	/// waits 3 seconds and then exits to the WayOfAsceticism scene.
	/// </summary>
	private System.Collections.IEnumerator CoroutineFailExitInGame()
	{
		if (CharacterManager.instance != null)
		{
			CharacterManager.instance.SetEndStage();
			CharacterManager.instance.SetMainCharacterControll(false);
		}

		if (GlobalUtil.GetUseFreeCamera())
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
		yield return new WaitForSeconds(3.0f);

		EventClickedButtonExit(null);
	}

	private void PacketResultWayOfAsceticismResult(object result_)
	{
		var result = result_ as MMO.Receive_Game_Finish_Week;
		if (result == null)
		{
			return;
		}
		EventManager.instance.CreateEventRegister(EventManager.eGroupIndex.InGameCharacter, (byte)EventManager.EventTypeCharacter.RegisetShowRevivalCountDown, EventManager.eEventDisseminate.None).event_param.param = false;

		// The outcome follows the manager's stored result. On success, WayOfAsceticismData takes
		// the reply before the result info is built from it.
		if (ingamemanager.GetStageResult() == StageResult.Success)
		{

			WayOfAsceticismData.SetData(result);

            CommonClass.StageResultInfo resultInfo = new CommonClass.StageResultInfo(result);
			if (UI_Shinmu.instance != null)
			{
				UI_Shinmu.instance.EndReleaseEffect();
			}
			// Stops any pending DeactivateDemonForm invoke before the clear sequence starts.
			CharacterManager.instance.CancelInvoke("DeactivateDemonForm");
			ingamemanager.StartCoroutine(ingamemanager.CoroutineStageClear(resultInfo));
		}
		else
		{
			ingamemanager.CreateEventOpenStageFailUI(true);
		}
		// Runs for both outcomes: team status is cleared and guild chat is unlocked.
		SingleDungeonData.instance.ClearTeamStatus();
		TcpManager.guildChatLock = false;
	}
}
