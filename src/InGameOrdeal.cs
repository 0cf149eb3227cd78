/*
 * Runs a tower-of-ordeal stage on top of InGameBase. Initialize builds the UI, takes the time
 * limit from the stage's trial table row and opens a start popup, and gameplay begins only from
 * that popup's callback. Stage end comes in through event handlers: the finish event gives
 * Success, the local player's death gives Fail and give-up gives Draw, each passed to
 * ingamemanager.GameFinish. This class's GameFinish override sends the endless-finish packet and
 * registers PacketResultExitTowerOfOrdeal for the reply. On success the reply is stored and the
 * Clear coroutine fills the result screen with floor labels, while Repeat and Next share
 * isSendPacket_StageRestart to block a second start request.
 */
using System.Collections;
using System.Collections.Generic;
using MMO;
using UnityEngine;

public class InGameOrdeal : InGameBase
{
	public InGameOrdeal(InGameManager ingamemanager_) : base(ingamemanager_)
	{
	}

	public override void Initialize()
	{
		// Cleared at the start of every stage so the Repeat and Next buttons can send one start
		// request again.
		isSendPacket_StageRestart = false;
		ingamemanager.InstantiateUI(new InGameManager.UIComponent[] {
			InGameManager.UIComponent.UserInfo,
			InGameManager.UIComponent.Pause,
			InGameManager.UIComponent.DecisionExit,
			InGameManager.UIComponent.StageSuccess,
			InGameManager.UIComponent.StageFail,
			InGameManager.UIComponent.StageInfoTypeB,
			InGameManager.UIComponent.Action,
			InGameManager.UIComponent.ResultTypeB,
			InGameManager.UIComponent.MonsterHP,
			InGameManager.UIComponent.Shinmu,
			InGameManager.UIComponent.CutScene,
			InGameManager.UIComponent.PlayCount
		});

		// SealStone mode gets the seal stone panel; every other mode type gets the switch-monster
		// panel instead.
		if (ingamemanager.mode_type == eStageModeType.SealStone)
		{
			ingamemanager.InstantiateUI(
				InGameManager.UIComponent.SealStoneInfo
			);
		}
		else
		{
			ingamemanager.InstantiateUI(InGameManager.UIComponent.SwitchMonsterInfo);
		}

		TableDataStageResultTrial tableStageResultTrial = TableManager.instance.tableDataStageResultTrial.GetData(Main.stageId);

		// When the stage has no trial row the limit falls back to 180; otherwise the row's
		// TypeValue is used as the limit time.
		ingamemanager.SetLimitTime(tableStageResultTrial != null ? tableStageResultTrial.TypeValue : 180);
		ingamemanager.SetScore(0);

		// Sends a Set_Alpha event with true and 0.1f before the start popup; GameStart later sends
		// false and 0.5f for the same canvas.
		UI_InGame.EventParamUIIngamePlayAlpha _alpha = (UI_InGame.EventParamUIIngamePlayAlpha)EventManager.instance.CreateEventRegister<UI_InGame.EventParamUIIngamePlayAlpha>(
			EventManager.eEventType.InGame_Play_AlphaCanvas, (int)UI_InGame.eEventSubType.Set_Alpha, EventManager.eEventDisseminate.None
		).event_param;
		_alpha.SetInfo(true, 0.1f);
		StageEventInfo _stage_event_info = TableManager.instance.stageEventBaseData.GetStageEventData(Main.stageId);
		string _suptheme = CommonMethod.GetLocalText(_stage_event_info.ingame_uptheme);
		TableDataStageResultTrial _trial = TableManager.instance.tableDataStageResultTrial.GetData(Main.stageId);
		// The floor value is prefixed to the localized up-theme text, so floor 12 with theme text
		// "X" gives "12X"; the combined string feeds both the info text and the start popup.
		_suptheme = _trial.Floor + _suptheme;

		// The stage info is hidden first, then its text is set to the down-theme text, a space and
		// the floor-prefixed up-theme text.
		EventManager.instance.CreateEventRegister(EventManager.eEventType.InGame_Play_Info, (int)UI_InGame.eEventSubType.Set_Game_StageInfo_Info_Visible, EventManager.eEventDisseminate.None).event_param.param = false;
		EventManager.instance.CreateEventRegister(EventManager.eEventType.InGame_Play_Info, (int)UI_InGame.eEventSubType.Set_Game_StageInfo_Info, EventManager.eEventDisseminate.None).event_param.param = CommonMethod.GetLocalText(_stage_event_info.ingame_downtheme) + " " + _suptheme;

		// Characters are activated and the game is started only inside this callback, so nothing
		// runs until the popup hands control back.
		CommonMethod.CreateEventOpenPopupStageStart(_suptheme, CommonMethod.GetLocalText(_stage_event_info.ingame_downtheme), delegate
		{
			CharacterManager.instance.ActiveCharacter();
			ingamemanager.GameStart();

			return;
		});
	}

	public override void GameStart()
	{
		// The base start runs before the canvas alpha event is sent.
		base.GameStart();

		UI_InGame.EventParamUIIngamePlayAlpha _alpha = (UI_InGame.EventParamUIIngamePlayAlpha)EventManager.instance.CreateEventRegister<UI_InGame.EventParamUIIngamePlayAlpha>(
			EventManager.eEventType.InGame_Play_AlphaCanvas, (int)UI_InGame.eEventSubType.Set_Alpha, EventManager.eEventDisseminate.None
		).event_param;
		_alpha.SetInfo(false, 0.5f);
	}

	public override void CalculateTime()
	{
	}

	public override void CheckGameState()
	{
		// Defers entirely to the manager's check; this mode adds no end condition of its own
		// beyond the events handled below.
		ingamemanager.CheckGameState();
	}

	public override void ShowTime()
	{
	}

	public override void GameUpdate()
	{
		base.GameUpdate();
	}

	public override void GamePause()
	{
	}

	/// <summary>
	/// Play time, pause time and kill count are cast to ushort, so values above 65535 wrap around;
	/// the result enum is cast to a byte for nIsStageClear.
	/// </summary>
	public override void GameFinish(StageResult result_)
	{
		CSPACKET_SINGLE_DUNGEON_ENDLESS_FINISH_INFO info = new CSPACKET_SINGLE_DUNGEON_ENDLESS_FINISH_INFO();
		info.nStartTocken = SingleDungeonData.instance.dungeonStartTocken;
		info.nStageID = (uint)Main.stageId;
		info.nStageClearTime = (ushort)(ingamemanager.GetPlayTime());
		info.nIsStageClear = (byte)result_;
		info.nStagePauseTime = (ushort)(ingamemanager.GetPauseTime());
		info.nMonsterKillCount = (ushort)(CharacterManager.instance.GetMonsterKillCount());

		WorldMap_PacketManager.instance.SendPacket(new Request_Game_Finish_Endless(WorldMap_CM_Protocol.CM_GAME_FINISH_ENDLESS, info));
		// The server's answer to this request is routed to PacketResultExitTowerOfOrdeal.
		PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GAME_FINISH_ENDLESS.ToString(), PacketResultExitTowerOfOrdeal);
	}

	public override void CheckScore()
	{
	}

	public override void EventStageFinish(EventManager.EventParam param_)
	{
		base.EventStageFinish(param_);
		// Any stage-finish event counts as a success in this mode.
		ingamemanager.GameFinish(StageResult.Success);
	}

	public override void EventPlayerDie(EventManager.EventParam param_)
	{
		UnitData _data = param_.param as UnitData;
		if (null == _data)
		{
			return;
		}

		// Matching is by substring, so a unit name "Bob" or "Bobby" both count as the local player
		// "Bob"; deaths of units whose names don't contain the nickname are ignored.
		if (_data.unitName.Contains(NetworkData.UserInfo.instance.data.NickName))
		{
			ingamemanager.GameFinish(StageResult.Fail);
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
		// Giving up is reported as a Draw, and the exit dialog is closed afterwards.
		ingamemanager.GameFinish(StageResult.Draw);
		ingamemanager.CreateEventCloseDecisionExit();
	}

	public override void EventClickedButtonRevival(EventManager.EventParam param_)
	{
	}

	public override void EventClickedButtonExit(EventManager.EventParam param_)
	{
		// Returns to the tower scene; the same path ends CoroutineFailExitInGame.
		CommonMethod.LoadLevel(Level.Scene_Inside.TowerOfOrdeal.ToString(), true);
	}

	public override void EventClickedButtonPause(EventManager.EventParam param_)
	{
		base.EventClickedButtonPause(param_);

		// Hides the pause-visible status while the exit dialog is open; Continue turns it back on.
		EventManager.instance.CreateEventRegister(EventManager.eEventType.Game_Pause_AC_Visible, (int)EventManager.eEventSubType1.Game_Pause_AC_Visible_Status, EventManager.eEventDisseminate.None).event_param.param = false;
		ingamemanager.CreateEventOpenDecisionExit();
	}

	public override void EventClickedButtonContinue(EventManager.EventParam param_)
	{
		// The status is shown again only when no cutscene is active; without a StageManager it is
		// treated as no cutscene.
		bool _is_cut_scene_continue = true;
		if (StageManager.instance != null)
			_is_cut_scene_continue = !StageManager.instance.activate_cutscene;
		
		if (_is_cut_scene_continue)
			EventManager.instance.CreateEventRegister(EventManager.eEventType.Game_Pause_AC_Visible, (int)EventManager.eEventSubType1.Game_Pause_AC_Visible_Status, EventManager.eEventDisseminate.None).event_param.param = true;
		ingamemanager.CreateEventCloseDecisionExit();
		// The base handler runs last, after the exit dialog has been closed.
		base.EventClickedButtonContinue(param_);
	}

	public override void EventClickedButtonRepeat(EventManager.EventParam param_)
	{
		// Blocks a second start request once one has been sent from this stage.
		if (isSendPacket_StageRestart)
		{
			LogMgr.LogWarning(LogEnum.Default, "이미 시작한다고 패킷 보냄.");
			return;
		}

		// Retries the floor that was last started; the flag turns true only when OrdealStart
		// reports the request as sent.
		isSendPacket_StageRestart = UI_TowerOfOrdealManager.OrdealStart(UI_TowerOfOrdealData.GetStartingFloorInfo());
	}

	public override void EventClickedButtonNext(EventManager.EventParam param_)
	{
		if (isSendPacket_StageRestart)
		{
			LogMgr.LogWarning(LogEnum.Default, "이미 시작한다고 패킷 보냄.");
			return;
		}

		// A NextStage of 0 means there is no next floor, so only a tooltip is shown.
		int _nextfloor = UI_TowerOfOrdealData.GetStartingFloorInfo().table_data.NextStage;
		if (_nextfloor == 0)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_NextFail"));
			return;
		}

		// The next stage id is looked up in the local floor table; a missing entry shows a tooltip
		// with the id.
		FloorInfo tableinfo = UI_TowerOfOrdealData.GetFloorInfo(_nextfloor);   //! 로컬 테이블 정보
		if (tableinfo == null)
		{
			CommonMethod.CreateEventOpenTooltip("해당 스테이지가 존재하지 않습니다.[ID : " + _nextfloor + " ]");
			return;
		}

		isSendPacket_StageRestart = UI_TowerOfOrdealManager.OrdealStart(tableinfo);
		if (isSendPacket_StageRestart)
		{
			// The starting floor is replaced only after a sent request, so Repeat and the Clear
			// labels keep referring to the floor actually attempted.
			UI_TowerOfOrdealData.SetStartingFloorInfo(tableinfo);
		}
	}

	/// <summary>
	/// Only the minimum and maximum play-time result codes trigger the delayed exit; any other code
	/// does nothing here.
	/// </summary>
	private void PacketResultFailExitInGame(object param_)
	{
		switch ((Ref_CmdResult)param_)
		{
			case Ref_CmdResult.STAGE_MIN_PLAY_TIME:
			case Ref_CmdResult.STAGE_MAX_PLAY_TIME:
				ingamemanager.StartCoroutine(CoroutineFailExitInGame());
				break;
		}
	}

	/// <summary>
	/// Ends the stage locally: it stops character control, resets the joystick of whichever camera
	/// is in use and pauses monsters, then after 3 seconds goes back to the tower scene.
	/// </summary>
	private IEnumerator CoroutineFailExitInGame()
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

	private void PacketResultExitTowerOfOrdeal(object param_)
	{
		// Replies of any other type are ignored.
		Receive_Game_Finish_Endless packet_ = param_ as Receive_Game_Finish_Endless;
		if (null == packet_)
		{
			return;
		}

		EventManager.instance.CreateEventRegister(EventManager.eEventType.Game_Pause_AC_Visible, (int)EventManager.eEventSubType1.Game_Pause_AC_Visible_Status, EventManager.eEventDisseminate.None).event_param.param = false;
		// Team status is cleared and the guild chat lock released whatever the outcome.
		SingleDungeonData.instance.ClearTeamStatus();

		TcpManager.guildChatLock = false;

		// The outcome is read from the manager's stored result, not from the packet.
		if(ingamemanager.GetStageResult() == StageResult.Success)
		{
			UI_TowerOfOrdealData.SetData(packet_);
			CommonClass.StageResultInfo _stage_result = new CommonClass.StageResultInfo(packet_);
			if (UI_Shinmu.instance != null) {
				UI_Shinmu.instance.EndReleaseEffect();
			}
			// Cancels a pending Invoke named DeactivateDemonForm on the CharacterManager before
			// the clear sequence.
			CharacterManager.instance.CancelInvoke("DeactivateDemonForm");
			ingamemanager.StartCoroutine(Clear(_stage_result));
		}
		else
		{
			ingamemanager.CreateEventOpenStageFailUI(true);
		}
	}

	/// <summary>
	/// Waits for the manager's clear sequence, then sets the result texts. _next stays empty when
	/// NextStage is 0 or the floor lookup fails, so a top floor shows the next-floor text with an
	/// empty floor value.
	/// </summary>
	IEnumerator Clear(CommonClass.StageResultInfo result_)
	{
		yield return ingamemanager.CoroutineStageClear(result_);

		string _curr = string.Empty;
		string _next = string.Empty;

		// This is the floor just played, because EventClickedButtonNext updates it only after a
		// sent request.
		TableDataStageResultTrial _stage_result_trial = UI_TowerOfOrdealData.GetStartingFloorInfo().table_data;   //! 현재 층 시작한 정보
		_curr = _stage_result_trial.Floor.ToString();

		int _next_stage_id = _stage_result_trial.NextStage;
		if (_next_stage_id != 0)
		{
			FloorInfo next_floor = UI_TowerOfOrdealData.GetFloorInfo(_next_stage_id);   //! 로컬 테이블 정보
			if (next_floor != null)
			{
				_next = next_floor.table_data.Floor.ToString();	
			}
		}

		((UI_InGameResultTypeB.EventParamInGameResult)EventManager.instance.CreateEventRegisterT<UI_InGameResultTypeB.EventParamInGameResult>(
			EventManager.eEventType.InGame_Result_TypeB, (int)UI_InGameResultTypeB.eEventSubType.SetInfo_NextFloor, EventManager.eEventDisseminate.None
			)).SetInfo(
				CommonMethod.GetLocalText("IDS_Result_Ordeal_Clear", new string[]{_curr})
				, CommonMethod.GetLocalText("IDS_Result_Ordeal_Retry", new string[] { _curr })
				, CommonMethod.GetLocalText("IDS_Result_Ordeal_NextStage", new string[] { _next })
				);
	}
}
