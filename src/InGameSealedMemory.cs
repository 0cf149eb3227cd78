/*
 * Runs the sealed-memory stage mode on top of InGameBase, driven by InGameManager and
 * EventManager. Initialize builds the UI, sets the time limit and a starting score of 3, then
 * opens a stage-start popup whose callback activates the character and starts the game. GameUpdate
 * then lowers the score as play time passes each grade threshold. Finishing sends a finish packet
 * whose reply is handled by PacketResultSealedMemory, and revival goes through a resurrection
 * packet. The inherited isSendPacket_StageRestart flag blocks further Repeat or Next requests once
 * a restart has been sent.
 */
using UnityEngine;

public class InGameSealedMemory : InGameBase
{
	public InGameSealedMemory(InGameManager ingamemanager_) : base(ingamemanager_) { }

	public override void Initialize()
	{
		// Cleared on every Initialize so that a freshly loaded stage accepts one Repeat or Next
		// request.
		isSendPacket_StageRestart = false;

		ingamemanager.InstantiateUI(
			InGameManager.UIComponent.UserInfo,
			InGameManager.UIComponent.Pause,
			InGameManager.UIComponent.DecisionExit,
			InGameManager.UIComponent.DecisionRevival,
			InGameManager.UIComponent.StageSuccess,
			InGameManager.UIComponent.StageFail,
			InGameManager.UIComponent.Action,
			InGameManager.UIComponent.ResultTypeA,
            InGameManager.UIComponent.MonsterHP,
			InGameManager.UIComponent.Shinmu,
			InGameManager.UIComponent.CutScene,
			InGameManager.UIComponent.StageInfoTypeA,
			InGameManager.UIComponent.PlayCount
			);

		// Exactly one of the two monster info panels is added, chosen by the stage mode type.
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

		// The limit is the grade-3 threshold from the sealed stage table, and the score starts at
		// 3. CheckScore only ever sets 2 or 1, so the 3 holds while play time stays within
		// clear_grade_03.
		ingamemanager.SetLimitTime(TableManager.instance.tableDataStageResultSeal.GetData(Main.stageId).clear_grade_03);
		ingamemanager.SetScore(3);

		(EventManager.instance.CreateEventRegisterT<UI_InGame.EventParamUIIngamePlayAlpha>(
			EventManager.eGroupIndex.InGameUI,
			(byte)EventManager.EventTypeIngameUI.SetLocalPlayerAlpha,
			EventManager.eEventDisseminate.None)).SetInfo(true, 0.1f);

		// The stage event row supplies the up and down theme text keys, which are localized with
		// GetLocalText for both the themes event and the start popup.
		var stageEventInfo = TableManager.instance.stageEventBaseData.GetStageEventData(Main.stageId);

		EventManager.instance.CreateEventRegister(EventManager.eGroupIndex.InGameUI, (byte)EventManager.EventTypeIngameUI.SetThemes, EventManager.eEventDisseminate.None).event_param.param = CommonMethod.GetLocalText(stageEventInfo.ingame_uptheme);
		// The stage starts only when the stage-start popup invokes this action, which activates
		// the character first and then calls ingamemanager.GameStart.
		var Action = new System.Action(()=> {
			CharacterManager.instance.ActiveCharacter();
			ingamemanager.GameStart();
		});
		CommonMethod.CreateEventOpenPopupStageStart(CommonMethod.GetLocalText(stageEventInfo.ingame_uptheme), CommonMethod.GetLocalText(stageEventInfo.ingame_downtheme), Action);
	}

	public override void GameStart()
	{
		// After base.GameStart, SetLocalPlayerAlpha is sent with (false, 0.5f), following the
		// (true, 0.1f) sent during Initialize.
		base.GameStart();
		(EventManager.instance.CreateEventRegisterT<UI_InGame.EventParamUIIngamePlayAlpha>(
		   EventManager.eGroupIndex.InGameUI,
		   (byte)EventManager.EventTypeIngameUI.SetLocalPlayerAlpha,
		   EventManager.eEventDisseminate.None)).SetInfo(false, 0.5f);
	}

	/// <summary>
	/// Empty override: pausing runs no mode-specific code here.
	/// </summary>
	public override void GamePause()
	{
	}

	public override void GameFinish(StageResult result_)
	{
		// Reports the run to the server: start token, stage id, play and pause times, kill count,
		// and the StageResult's numeric value as the clear flag. Times and kill count are narrowed
		// to ushort, so each field holds at most 65535.
		MMO.CSPACKET_SINGLE_DUNGEON_MEMORY_FINISH_INFO reqData = new MMO.CSPACKET_SINGLE_DUNGEON_MEMORY_FINISH_INFO();
		reqData.nStartTocken = SingleDungeonData.instance.dungeonStartTocken;
		reqData.nStageID = (uint)Main.stageId;
		reqData.nStageClearTime = (ushort)ingamemanager.GetPlayTime();
		reqData.nIsStageClear = (byte)result_;
		reqData.nStagePauseTime = (ushort)ingamemanager.GetPauseTime();
		reqData.nMonsterKillCount = (ushort)CharacterManager.instance.GetMonsterKillCount();
		WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Game_Finish_Memory(MMO.WorldMap_CM_Protocol.CM_GAME_FINISH_MEMORY, reqData));
		// The reply arrives under the SM_GAME_FINISH_MEMORY name and is passed to
		// PacketResultSealedMemory.
		PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GAME_FINISH_MEMORY.ToString(), PacketResultSealedMemory);
	}

	public override void GameUpdate()
	{
		// The score is re-evaluated from the current play time on every update call.
		CheckScore();
	}

	/// <summary>
	/// Grades play time against the stage's two thresholds. With clear_grade_03 = 60 and
	/// clear_grade_02 = 120, 45 s sets nothing and keeps the 3 from Initialize, 90 s sets 2, and
	/// 150 s sets 1.
	/// </summary>
	public override void CheckScore()
	{
		var data = TableManager.instance.tableDataStageResultSeal.GetData(Main.stageId);

		// The int cast drops any fraction, so 60.9 counts as 60 and still sits at grade 3 when
		// clear_grade_03 is 60.
		int clearTime = (int)ingamemanager.GetPlayTime();

		if (clearTime > data.clear_grade_03 && clearTime <= data.clear_grade_02)
		{
			ingamemanager.SetScore(2);
		}
		else if (clearTime > data.clear_grade_02)
		{
			ingamemanager.SetScore(1);
		}
	}

	public override void EventStageFinish(EventManager.EventParam param_)
	{
		// Base handling runs first, then the manager finishes the stage as a success.
		base.EventStageFinish(param_);
		ingamemanager.GameFinish(StageResult.Success);
	}

	public override void EventPlayerDie(EventManager.EventParam param_)
	{
		// Only a UnitData payload is handled; anything else returns without action.
		UnitData unitData = (param_.param) as UnitData;
		if (unitData == null)
		{
			return;
		}

		// The local player is recognised by a unit name that contains the account nickname. For
		// that player the revival countdown is hidden and the manager's Revival is called.
		if (unitData.unitName.Contains(NetworkData.UserInfo.instance.data.NickName))
		{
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
		// Giving up finishes through the manager with Draw rather than Fail, then closes the exit
		// decision popup.
		base.EventClickedButtonGiveUp(param_);
		ingamemanager.GameFinish(StageResult.Draw);
		ingamemanager.CreateEventCloseDecisionExit();
	}

	public override void EventClickedButtonRevival(EventManager.EventParam param_)
	{
		// The revive happens on the server's reply: the resurrection request is sent here, and
		// PacketResultRevival performs the revive when the answer arrives.
		WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Dungeon_Resurrection(MMO.WorldMap_CM_Protocol.CM_DUNGEON_RESURRECTION));
		PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_DUNGEON_RESURRECTION.ToString(), PacketResultRevival);
	}

	public override void EventClickedButtonRevivalGiveUp(EventManager.EventParam param_)
	{
		base.EventClickedButtonRevivalGiveUp(param_);
		// Declining revival calls this class's GameFinish directly, so the finish packet is sent
		// with the Fail value.
		GameFinish(StageResult.Fail);
	}

	public override void EventClickedButtonExit(EventManager.EventParam param_)
	{
		// Returns to the SealedMemory scene. CoroutineFailExitInGame also ends here by passing
		// null, which this override never reads.
		CommonMethod.LoadLevel("SealedMemory", true);
	}

	public override void EventClickedButtonPause(EventManager.EventParam param_)
	{
		base.EventClickedButtonPause(param_);

		// The countdown is hidden while the exit decision popup is open; Continue shows it again.
		EventManager.instance.CreateEventRegister(EventManager.eGroupIndex.InGameCharacter, (byte)EventManager.EventTypeCharacter.RegisetShowRevivalCountDown, EventManager.eEventDisseminate.None).event_param.param = false;

		ingamemanager.CreateEventOpenDecisionExit();
	}

	public override void EventClickedButtonContinue(EventManager.EventParam param_)
	{
		// The countdown returns only when no cutscene is active; when there is no StageManager it
		// is shown anyway.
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

	public override void EventClickedButtonRepeat(EventManager.EventParam param_ )
	{
		// Prevents a second start request. Once a start succeeds the flag stays true until the
		// next Initialize, and because GameStart's result is stored, a false return leaves the
		// button usable for another try.
		if (isSendPacket_StageRestart)
		{
			LogMgr.LogWarning(LogEnum.Default, "이미 시작한다고 패킷 보냄.");
			return;
		}
		var stageEventInfo = TableManager.instance.stageEventBaseData.GetStageEventData(Main.stageId);
		isSendPacket_StageRestart = UI_StageReady.GameStart(UI_StageReady.table_data, stageEventInfo, Main.stageId);
	}

	public override void EventClickedButtonNext(EventManager.EventParam param_)
	{
		if (isSendPacket_StageRestart)
		{
			LogMgr.LogWarning(LogEnum.Default, "이미 시작한다고 패킷 보냄.");
			return;
		}
		var stageEventInfo = TableManager.instance.stageEventBaseData.GetStageEventData(Main.stageId);
		var tableData = TableManager.instance.tableDataStageResultSeal.GetData(Main.stageId);
		// A next_stage of 0 marks the last stage, so the player gets the NextFail tooltip instead
		// of a start.
		if (tableData.next_stage != 0)
		{
			// The selected stage id is set before the start call, which receives that same id.
			SealedMemoryData.selected_stage_id = tableData.next_stage;
			isSendPacket_StageRestart = UI_StageReady.GameStart(UI_StageReady.table_data, stageEventInfo, SealedMemoryData.selected_stage_id);
		}
		else
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_NextFail"));
		}
	}

	private void PacketResultRevival(object result_)
	{
		var result = result_ as MMO.Receive_Dungeon_Resurrection;
		if (result == null)
		{
			return;
		}
		// The server's nFinalCrystalGreen is passed to SetGoods as the crystal value. The
		// character then revives, the countdown is shown and the revival popup closes.
		NetworkData.UserInfo.instance.SetGoods(WealthType.Crystal, result.sInfo.nFinalCrystalGreen);
		CharacterManager.instance.Revival();
		EventManager.instance.CreateEventRegister(EventManager.eGroupIndex.InGameCharacter, (byte)EventManager.EventTypeCharacter.RegisetShowRevivalCountDown, EventManager.eEventDisseminate.None).event_param.param = true;
		ingamemanager.CreateEventCloseDecisionRevival();
	}

	private void PacketResultFailExitInGame(object param_)
	{
		// Only the minimum and maximum play-time results start the forced exit; any other value is
		// ignored.
		switch ((Ref_CmdResult)param_)
		{
			case Ref_CmdResult.STAGE_MIN_PLAY_TIME:
			case Ref_CmdResult.STAGE_MAX_PLAY_TIME:
				ingamemanager.StartCoroutine(CoroutineFailExitInGame());
				break;
		}
	}

	/// <summary>
	/// Locks the player out, resets the joystick on whichever camera manager is in use, pauses
	/// monsters, and after 3 seconds leaves through EventClickedButtonExit. The null checks let it
	/// run when a manager is absent.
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

	private void PacketResultSealedMemory(object result_)
	{
		var result = result_ as MMO.Receive_Game_Finish_Memory;
		if (result == null)
		{
			return;
		}
		EventManager.instance.CreateEventRegister(EventManager.eGroupIndex.InGameCharacter, (byte)EventManager.EventTypeCharacter.RegisetShowRevivalCountDown, EventManager.eEventDisseminate.None).event_param.param = false;

		// Success or failure follows the manager's stored stage result, not a field of the reply.
		if (ingamemanager.GetStageResult() == StageResult.Success)
		{
			SealedMemoryData.Update(result);
			CommonClass.StageResultInfo resultInfo = new CommonClass.StageResultInfo(result);
			// At most one notice is raised. Stat points take precedence, and skill points are
			// noticed only when no stat points were rewarded.
			if(result.sInfo.nCharacterRewardStatPoint > 0)
			{
				SupportManager.instance.SetNoticeStatPoint(true);
			}
			else if(result.sInfo.nCharacterRewardSkillPoint > 0)
			{
				SupportManager.instance.SetNoticeSkillPoint(true);
			}
			if (UI_Shinmu.instance != null)
			{
				UI_Shinmu.instance.EndReleaseEffect();
			}
			// CancelInvoke stops any pending DeactivateDemonForm call on CharacterManager before
			// the clear sequence starts.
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
