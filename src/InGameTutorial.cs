/*
 * Runs the tutorial stage mode on InGameBase with a lighter setup than the server-backed modes.
 * Initialize only builds the UI, with no pause button, time limit, score reset or start popup.
 * Several timing and event hooks are left empty. Revival happens locally without a packet, and
 * finishing sends nothing. PacketResultStageResult applies a story-stage result to player and
 * dungeon data, then plays the clear sequence or opens the fail UI.
 */
using UnityEngine;

public class InGameTutorial : InGameBase
{
	public InGameTutorial(InGameManager ingamemanager_) : base(ingamemanager_) { }

	public override void Initialize()
	{

		ingamemanager.InstantiateUI(
			InGameManager.UIComponent.UserInfo,
			InGameManager.UIComponent.DecisionExit,
			InGameManager.UIComponent.StageSuccess,
			InGameManager.UIComponent.DecisionRevival,
			InGameManager.UIComponent.StageFail,
			InGameManager.UIComponent.Action,
			InGameManager.UIComponent.ResultTypeA,
            InGameManager.UIComponent.MonsterHP,
			InGameManager.UIComponent.Shinmu,
			InGameManager.UIComponent.CutScene
			);

		// As in the other modes, exactly one monster info panel is added, chosen by the mode type.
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
	}

	public override void GameStart()
	{
		base.GameStart();

		(EventManager.instance.CreateEventRegisterT<UI_InGame.EventParamUIIngamePlayAlpha>(
		   EventManager.eGroupIndex.InGameUI,
		   (byte)EventManager.EventTypeIngameUI.SetLocalPlayerAlpha,
		   EventManager.eEventDisseminate.None)).SetInfo(false, 0.5f);
	}

	public override void GamePause()
	{
	}

	/// <summary>
	/// Empty, so finishing the tutorial sends no finish packet, including when RevivalGiveUp calls
	/// it.
	/// </summary>
	public override void GameFinish(StageResult result_)
	{
	}

	/// <summary>
	/// CalculateTime and ShowTime have empty bodies, so this mode adds no timing or time display of
	/// its own.
	/// </summary>
	public override void CalculateTime()
	{
	}

	public override void CheckGameState()
	{
		// State checks are delegated straight to the manager.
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
	/// Same grading as the sealed mode, but read from the general stage table's clear_grade_3 and
	/// clear_grade_2. With thresholds 30 and 60, a 45 s play time sets 2 and 61 s sets 1, while 30
	/// s or less sets nothing.
	/// </summary>
	public override void CheckScore()
	{
		var data = TableManager.instance.tableDataStageResult.GetData(Main.stageId);

		int clearTime = (int)ingamemanager.GetPlayTime();

		if (clearTime > data.clear_grade_3 && clearTime <= data.clear_grade_2)
		{
			ingamemanager.SetScore(2);
		}
		else if (clearTime > data.clear_grade_2)
		{
			ingamemanager.SetScore(1);
		}
	}

	/// <summary>
	/// Empty: this mode takes no action on stage finish, player death, hits, monster deaths or
	/// spawn info.
	/// </summary>
	public override void EventStageFinish(EventManager.EventParam param_)
	{
	}

	public override void EventPlayerDie(EventManager.EventParam param_)
	{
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
		ingamemanager.GameFinish(StageResult.Draw);
		ingamemanager.CreateEventCloseDecisionExit();
	}

	public override void EventClickedButtonRevival(EventManager.EventParam param_)
	{
		// Revives immediately with no resurrection packet or cost, shows the countdown and closes
		// the revival popup.
		CharacterManager.instance.Revival();
		EventManager.instance.CreateEventRegister(EventManager.eGroupIndex.InGameCharacter, (byte)EventManager.EventTypeCharacter.RegisetShowRevivalCountDown, EventManager.eEventDisseminate.None).event_param.param = true;
		ingamemanager.CreateEventCloseDecisionRevival();
	}

	public override void EventClickedButtonRevivalGiveUp(EventManager.EventParam param_)
	{
		base.EventClickedButtonRevivalGiveUp(param_);
		GameFinish(StageResult.Fail);
	}

	public override void EventClickedButtonExit(EventManager.EventParam param_)
	{
		// Leaves to the StageSelectTemp4 scene.
		CommonMethod.LoadLevel("StageSelectTemp4", true);
	}

	public override void EventClickedButtonPause(EventManager.EventParam param_)
	{
		base.EventClickedButtonPause(param_);

		EventManager.instance.CreateEventRegister(EventManager.eGroupIndex.InGameCharacter, (byte)EventManager.EventTypeCharacter.RegisetShowRevivalCountDown, EventManager.eEventDisseminate.None).event_param.param = false;

		ingamemanager.CreateEventOpenDecisionExit();
	}

	public override void EventClickedButtonContinue(EventManager.EventParam param_)
	{
		// Unlike the other modes, the countdown is shown again without checking for an active
		// cutscene.
		EventManager.instance.CreateEventRegister(EventManager.eGroupIndex.InGameCharacter, (byte)EventManager.EventTypeCharacter.RegisetShowRevivalCountDown, EventManager.eEventDisseminate.None).event_param.param = true;
		ingamemanager.CreateEventCloseDecisionExit();
		base.EventClickedButtonContinue(param_);
	}

	private void PacketResultStageResult(object result_)
	{
		var result = result_ as RES_STORY_STAGE_RESULT;
		if (result == null)
		{
			return;
		}
		EventManager.instance.CreateEventRegister(EventManager.eGroupIndex.InGameCharacter, (byte)EventManager.EventTypeCharacter.RegisetShowRevivalCountDown, EventManager.eEventDisseminate.None).event_param.param = false;

		// The outcome follows the manager's stored result. On success, gold, stage progress and
		// the next stage id are copied from the reply.
		if (ingamemanager.GetStageResult() == StageResult.Success)
		{
			CommonClass.StageResultInfo resultInfo = new CommonClass.StageResultInfo();
			resultInfo.SetData(result);
			NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, result.Gold);
			SingleDungeonData.instance.clearStageInfo = result.CurrentStage;
			SingleDungeonData.instance.PlayStage = result.PlayStage;
			SingleDungeonData.instance.PlayStageDic = result.PlayStageDic;
			SingleDungeonData.instance.nextStageId = result.NextStage;
			// Each reward item is added only when present; either one may be null.
			if(result.RewardEquipItem != null)
			{
				GameItem.instance.AddNewItem(result.RewardEquipItem);
			}
			if(result.RewardItem != null)
			{
				GameItem.instance.AddNewItem(result.RewardItem);
			}
			if (UI_Shinmu.instance != null )
			{
				UI_Shinmu.instance.EndReleaseEffect();
			}
			CharacterManager.instance.CancelInvoke("DeactivateDemonForm");
			ingamemanager.StartCoroutine(ingamemanager.CoroutineStageClear(resultInfo));
		}
		else
		{
			ingamemanager.CreateEventOpenStageFailUI(true);
		}
		// Both outcomes clear team status and unlock guild chat.
		SingleDungeonData.instance.ClearTeamStatus();
		TcpManager.guildChatLock = false;
	}
}
