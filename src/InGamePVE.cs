/*
 * Runs a timed PVE combat stage against a rival user's data, and carries kill events in
 * PlayerKillerInfo. Initialize builds the UI and starts CoroutineStart, which waits two frames,
 * activates the PVE characters, counts down and then calls ingamemanager.GameStart. Each state
 * check asks UI_PVE_BattleScore whether the battle has ended, and FinishBattle maps WIN, DRAW and
 * LOSE to Success, Draw and Fail on ingamemanager.GameFinish; giving up forces LOSE. GameFinish
 * sends the combat-finish packet, and its reply handler attaches the kill record dicKillCount to
 * the result before CoroutineStageClear shows the outcome banner and then the result screen.
 */
using System;
using System.Collections;
using MMO;
using UnityEngine;

/// <summary>
/// Event payload naming the killer unit id and the defeated unit id for EventPlayerKiller.
/// </summary>
public class PlayerKillerInfo : EventManager.EventParam
{
    public int killer_id;
    public int die_id;

    public PlayerKillerInfo(int _killer_id, int _die_id)
    {
        killer_id = _killer_id;
        die_id = _die_id;
    }
}

public class InGamePVE : InGameBase
{
    private PVE_Battle_State cur_state_pve;
    /// <summary>
    /// The countdown starts at 3 and is decremented by CoroutineStart but never reset, so the
    /// countdown runs once per instance.
    /// </summary>
    private int cur_count = 3;
    /// <summary>
    /// Battle length in seconds, used for the default UI time, the manager's limit time and the
    /// battle timer.
    /// </summary>
    private int battle_time = 300;
    /// <summary>
    /// Maps a killer id to the ids it defeated; EventPlayerKiller keeps each defeated id in at most
    /// one list.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>> dicKillCount = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>();
    public InGamePVE(InGameManager ingamemanager_) : base(ingamemanager_)
    {
    }

    public override void Initialize()
    {
        ingamemanager.InstantiateUI(new InGameManager.UIComponent[] {
            InGameManager.UIComponent.UserInfo,
            InGameManager.UIComponent.Pause,
            InGameManager.UIComponent.DecisionExit,
            InGameManager.UIComponent.StageSuccess,
            InGameManager.UIComponent.StageDraw,
            InGameManager.UIComponent.StageFail,
            InGameManager.UIComponent.Action,
            InGameManager.UIComponent.ResultPVE,
            InGameManager.UIComponent.MonsterHP,
            InGameManager.UIComponent.CutScene,
            InGameManager.UIComponent.PVE,
            InGameManager.UIComponent.PlayCount
        });

        EventManager.instance.CreateEventRegister(EventManager.eEventType.InGame_Play_Info, (int)UI_InGame.eEventSubType.Set_Game_StageInfo_Info_Visible, EventManager.eEventDisseminate.None).event_param.param = false;
        ingamemanager.StartCoroutine(CoroutineStart());
        
        if(UI_PVE_BattleScore.instance != null)
        {
            // Sets the time shown before the countdown finishes.
            UI_PVE_BattleScore.instance.SetDefaultBattleTime(battle_time);
        }
    }

    public override void GameStart()
    {
        if (UI_PVE_BattleScore.instance != null)
        {
            // UI_PVE_BattleScore BattleTime 세팅
            UI_PVE_BattleScore.instance.SetTime(battle_time);
        }
        ingamemanager.SetLimitTime(battle_time);
        // The battle score timer and the manager's limit both start from the same battle_time.
        UI_PVE_BattleScore.instance.StartBattleTime(battle_time);
        CharacterManager.instance.PlayPVECharacter();

        CommonMethod.CreateEventControllInputLimitation(false, 0.1f);
    }

    public override void GamePause()
    {
    }

    public override void GameFinish(StageResult result_)
    {
        CSPACKET_SINGLE_DUNGEON_COMBAT_FINISH_INFO info = new CSPACKET_SINGLE_DUNGEON_COMBAT_FINISH_INFO();
        info.nStartTocken = SingleDungeonData.instance.dungeonStartTocken;
        // Battle type and rival user index come from PVE_Data, narrowed to byte and ulong for the
        // packet.
        info.nCombatType = (byte)PVE_Data.pve_battleType;
        info.nRivalUserIdx = (ulong)PVE_Data.pve_enemy_user_idx;

        info.nStageClearTime = (ushort)(ingamemanager.GetPlayTime());
        info.nIsStageClear = (byte)result_;
        info.nStagePauseTime = (ushort)(ingamemanager.GetPauseTime());

        WorldMap_PacketManager.instance.SendPacket(new Request_Game_Finish_Combat(WorldMap_CM_Protocol.CM_GAME_FINISH_COMBAT, info));
        // The server's answer is handled by PacketResultHeroCombatStageResult.
        PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GAME_FINISH_COMBAT.ToString(), PacketResultHeroCombatStageResult);
    }

    public override void CalculateTime()
    {
    }

    public override void CheckGameState()
    {
        if (UI_PVE_BattleScore.instance != null)
        {
            // The score UI decides the outcome; any state other than KEEP ends the battle through
            // FinishBattle.
            cur_state_pve = UI_PVE_BattleScore.instance.CheckEndBattle();
            if (cur_state_pve != PVE_Battle_State.KEEP)
            {
                FinishBattle(cur_state_pve);
            }
        }
    }

    public override void ShowTime()
    {
    }

    public override void GameUpdate()
    {
    }

    public override void CheckScore()
    {
    }

    public override void EventPlayerKiller(EventManager.EventParam param_)
    {
        // Events that don't carry a PlayerKillerInfo are ignored.
        PlayerKillerInfo pvp_info = param_.param as PlayerKillerInfo;
        if (null == pvp_info)
        {
            return;
        }

        // A defeated id already recorded under any killer is dropped, so each unit is credited
        // once. For example, the events (1,5), (2,5), (1,6) leave {1: [5, 6]}.
        if (null != dicKillCount)
        {
            var enumertor = dicKillCount.GetEnumerator();
            while (enumertor.MoveNext())
            {
                for (int i = 0; i < enumertor.Current.Value.Count; i++)
                {
                    if (pvp_info.die_id == enumertor.Current.Value[i])
                    {
                        return;
                    }
                }
            }
        }
        else
        {
            dicKillCount = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>();
        }

        // A killer gets its list on its first recorded kill.
        if (false == dicKillCount.ContainsKey(pvp_info.killer_id))
        {
            dicKillCount.Add(pvp_info.killer_id, new System.Collections.Generic.List<int>());
        }
        dicKillCount[pvp_info.killer_id].Add(pvp_info.die_id);
    }

    public override void EventClickedButtonExit(EventManager.EventParam param_)
    {
        // The PVE level is loaded only when the basic combat info reply arrives, not right away.
        WorldMap_PacketManager.instance.SendPacket(new Request_Basic_Info_Combat(WorldMap_CM_Protocol.CM_BASIC_INFO_COMBAT));
        PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_BASIC_INFO_COMBAT.ToString(), delegate (object result_)
        {
            CommonMethod.LoadLevel("Level_Pve_01", false);
        });
    }

    public override void EventClickedButtonPause(EventManager.EventParam param_)
    {
        base.EventClickedButtonPause(param_);

        // Hides the pause-visible status while the exit dialog is open; Continue restores it.
        EventManager.instance.CreateEventRegister(EventManager.eEventType.Game_Pause_AC_Visible, (int)EventManager.eEventSubType1.Game_Pause_AC_Visible_Status, EventManager.eEventDisseminate.None).event_param.param = false;

        ingamemanager.CreateEventOpenDecisionExit();
    }

    public override void EventClickedButtonContinue(EventManager.EventParam param_)
    {
        // The status is restored only when no cutscene is active; without a StageManager it is
        // treated as no cutscene.
        bool _is_cut_scene_continue = true;
		if (StageManager.instance != null)
			_is_cut_scene_continue = !StageManager.instance.activate_cutscene;

		if (_is_cut_scene_continue)
			EventManager.instance.CreateEventRegister(EventManager.eEventType.Game_Pause_AC_Visible, (int)EventManager.eEventSubType1.Game_Pause_AC_Visible_Status, EventManager.eEventDisseminate.None).event_param.param = true;

        ingamemanager.CreateEventCloseDecisionExit();

        base.EventClickedButtonContinue(param_);
    }

    public override void EventClickedButtonGiveUp(EventManager.EventParam param_)
    {
        base.EventClickedButtonGiveUp(param_);
        // Giving up counts as a loss and goes through FinishBattle, so the characters are stopped
        // as well.
        FinishBattle(PVE_Battle_State.LOSE);
        ingamemanager.CreateEventCloseDecisionExit();
    }


    /// <summary>
    /// The PVE characters are always stopped first; KEEP or any other state only stops them without
    /// finishing the game.
    /// </summary>
    private void FinishBattle(PVE_Battle_State _type)
    {
        if (CharacterManager.instance != null)
        {
            CharacterManager.instance.StopCharacters_PVE();
        }
        if (_type == PVE_Battle_State.WIN)
        {
            ingamemanager.GameFinish(StageResult.Success);
        }
        else if(_type == PVE_Battle_State.DRAW)
        {
            ingamemanager.GameFinish(StageResult.Draw);
        }
        else if(_type == PVE_Battle_State.LOSE)
        {
            ingamemanager.GameFinish(StageResult.Fail);
        }
    }

    /// <summary>
    /// The two null yields wait two frames before the PVE characters and their UI are set up.
    /// </summary>
    IEnumerator CoroutineStart()
    {
        //! 프레임 타이밍 문제로 인한 딜레이
        yield return null;
        yield return null;

        CharacterManager.instance.ActiveCharacter_PVE();
        CharacterManager.instance.InitUI_PVE();

        //! 스타트 카운트 다운
        WaitForSeconds _delay = new WaitForSeconds(0.8f);
        // With cur_count at 3, this shows popups 3, 2 and 1 with the matching "Voice_PVE_Count_"
        // sounds, 0.8 seconds apart, so GameStart follows about 2.4 seconds later.
        do
        {
            CommonMethod.CreateEventOpenPopupCount(cur_count);
            SoundManager.instance.PlaySFX(SoundManager.instance.Load("Voice_PVE_Count_" + cur_count), 0.0f);
            yield return _delay;
            --cur_count;
        } while (0 < cur_count);

        ingamemanager.GameStart();
        SoundManager.instance.PlaySFX(SoundManager.instance.Load("Voice_PVE_Count_Start"), 0.0f);
    }

    IEnumerator CoroutineStageClear(CommonClass.StageResultInfo result_)
    {
        // The player is set to IDLE before the 3-second pause so it stands still under the banner.
        GameObject playerObj = CharacterManager.instance.GetCurrentCharacter();
        if(playerObj != null)
        {
            PlayerUnitController2 playerCtrl = playerObj.GetComponent<PlayerUnitController2>();
            if (playerCtrl != null)
            {
                playerCtrl.stateMgr.SetState(E_PC_State.IDLE, false);
            }
        }

        yield return new WaitForSeconds(3.0f);
        // The mission-clear sound plays for every outcome; only the banner depends on the result.
        SoundManager.instance.PlayConnection(SoundDefine.ConnectionName.MISSION_CLEAR, false);
        if(ingamemanager.GetStageResult() == StageResult.Success)
        {
            ingamemanager.CreateEventOpenStageClearUI();
        }   
        else if(ingamemanager.GetStageResult() == StageResult.Draw)
        {
            ingamemanager.CreateEventOpenStageDrawUI(false);
        }
        else
        {
            ingamemanager.CreateEventOpenStageFailUI(false);
        }

        
        yield return new WaitForSeconds(1.5f);
        
        // After 1.5 seconds the positions are reset, the victory action runs on success only, the
        // banner closes and the result screen opens with the kill record.
        CharacterManager.instance.ResetCharPosition_PVE();

        if (ingamemanager.GetStageResult() == StageResult.Success)
        {
            ingamemanager.SetVictoryAction();
            ingamemanager.CreateEventCloseStageClearUI();
        }
        else if (ingamemanager.GetStageResult() == StageResult.Draw)
        {
            ingamemanager.CreateEventCloseStageDrawUI();
        }
        else
        {
            ingamemanager.CreateEventCloseStageFailUI();
        }
    
        ingamemanager.CreateEventOpenStageResultUI(result_);
    }

    IEnumerator CoroutineStageFail()
    {
        yield return new WaitForSeconds(3.0f);
        SoundManager.instance.PlayConnection(SoundDefine.ConnectionName.MISSION_FAIL, false);
        ingamemanager.CreateEventOpenStageFailUI(true);

    }

    /// <summary>
    /// Same handling as the ordeal mode: only the minimum and maximum play-time codes start the
    /// delayed exit.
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
    /// Stops the characters and resets the joystick, then after 3 seconds exits through
    /// EventClickedButtonExit, which requests combat info before reloading the PVE level.
    /// </summary>
    private IEnumerator CoroutineFailExitInGame()
    {
        if (CharacterManager.instance != null)
        {
            CharacterManager.instance.SetEndStage();
            CharacterManager.instance.SetMainCharacterControll(false);

            if(CharacterManager.instance != null)
            {
                CharacterManager.instance.StopCharacters_PVE();
            }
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

        yield return new WaitForSeconds(3.0f);

        EventClickedButtonExit(null);
    }

    private void PacketResultHeroCombatStageResult(object param_)
    {
        Receive_Game_Finish_Combat packet_ = param_ as Receive_Game_Finish_Combat;
        if (null == packet_)
        {
            return;
        }

        // The joystick of whichever camera is in use is reset before the result sequence begins.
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
        EventManager.instance.CreateEventRegister(EventManager.eEventType.Game_Pause_AC_Visible, (int)EventManager.eEventSubType1.Game_Pause_AC_Visible_Status, EventManager.eEventDisseminate.None).event_param.param = false;
        SingleDungeonData.instance.ClearTeamStatus();

        TcpManager.guildChatLock = false;

        CommonClass.StageResultInfo _stage_result = new CommonClass.StageResultInfo(packet_);
        // The dictionary is assigned by reference, so the result info sees the same kill record
        // this instance keeps updating.
        _stage_result.dicKillCount = dicKillCount;

        if(NetworkData.UserInfo.instance.playerStatusDatas != null)
        {
            // The leader option is deactivated only when player status data exists.
            NetworkData.UserInfo.instance.playerStatusDatas.Deactive_LeaderOption();
        }

        ingamemanager.StartCoroutine(CoroutineStageClear(_stage_result));
    }
}
