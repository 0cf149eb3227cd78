/*
 * Runs the adventure (grow dungeon) stage mode by filling in the InGameBase hooks that
 * InGameManager drives. Initialize builds the UI, sets a time limit and a starting score of 3, and
 * opens a stage-start popup. Confirming that popup starts a coroutine, which activates characters
 * and calls back into the manager's GameStart. While the stage plays, GameUpdate lowers the score
 * as play time passes thresholds. Finishing, reviving and exiting each send a server packet and
 * register a callback that does the follow-up work once the reply arrives.
 * isSendPacket_StageRestart, reset in Initialize, keeps Repeat and Next from sending a second
 * restart once one has gone through.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class InGameAdventure : InGameBase
{
    public InGameAdventure(InGameManager ingamemanager_) : base(ingamemanager_)
    {
    }

    /// <summary>
    /// Resets the restart guard so that Repeat and Next work again after the stage reloads.
    /// </summary>
    public override void Initialize()
    {
        isSendPacket_StageRestart = false;

        ingamemanager.InstantiateUI(InGameManager.UIComponent.UserInfo,
            InGameManager.UIComponent.Pause,
            InGameManager.UIComponent.DecisionExit,
            InGameManager.UIComponent.StageSuccess,
            InGameManager.UIComponent.DecisionRevival,
            InGameManager.UIComponent.StageFail,
            InGameManager.UIComponent.Action,
            InGameManager.UIComponent.ResultTypeA,
            InGameManager.UIComponent.MonsterHP,
            InGameManager.UIComponent.Shinmu,
            InGameManager.UIComponent.CutScene,
            InGameManager.UIComponent.StageInfoTypeA,
            InGameManager.UIComponent.PlayCount
            );

        // Seal-stone stages get the seal-stone panel. Every other mode gets the switch-monster
        // panel instead.
        if (ingamemanager.mode_type == eStageModeType.SealStone)
        {
            ingamemanager.InstantiateUI(InGameManager.UIComponent.SealStoneInfo);
        }
        else
        {
            ingamemanager.InstantiateUI(InGameManager.UIComponent.SwitchMonsterInfo);
        }

        // The limit is the grade-3 threshold, which is the same value CheckScore uses as the
        // cut-off for keeping score 3.
        ingamemanager.SetLimitTime(TableManager.instance.tableDataStageResult.GetData(Main.stageId).clear_grade_3);
        ingamemanager.SetScore(3);

        // Starts the in-game UI nearly transparent (alpha 0.1) while the start popup is shown.
        // GameStart later fades it back.
        EventManager.instance.CreateEventRegisterT<UI_InGame.EventParamUIIngamePlayAlpha>(
            UI_InGame.emitter
            , UI_InGame.event_type.alpha
            , EventManager.eEventDisseminate.None
        ).SetInfo(true, 0.1f);

        StageEventInfo _cur = TableManager.instance.stageEventBaseData.GetStageEventData(Main.stageId);
        // Builds the popup title as the localized up-theme followed by "theme - stage". For
        // example, theme 2 and stage 5 give "<text> 2 - 5". The stage_info label below uses
        // themeTitle with "2-5" and no spaces.
        var _uptheme = CommonMethod.GetLocalText(_cur.ingame_uptheme);
        _uptheme += " " + _cur.themeIndex + " - " + _cur.stageIndex;
        EventManager.instance.CreateEventRegister(
            UI_InGame.emitter
            , UI_InGame.event_type.stage_info
            , EventManager.eEventDisseminate.None
        ).event_param.param = _cur.themeTitle + " " + _cur.themeIndex + "-" + _cur.stageIndex;
        // Play does not begin until the popup's callback runs. Only then is the start coroutine
        // launched on the manager, because this class is not a MonoBehaviour.
        CommonMethod.CreateEventOpenPopupStageStart(
            _uptheme
            , CommonMethod.GetLocalText(_cur.ingame_downtheme)
            , () =>
            {
                ingamemanager.StartCoroutine(CoroutineStart());
            }
        );

    }
    /// <summary>
    /// Polls once per frame until CharacterManager exists, so that ActiveCharacter never runs on a
    /// null instance. It then hands control back to the manager.
    /// </summary>
    IEnumerator CoroutineStart()
    {
        while (CharacterManager.instance == null)
            yield return null;

        CharacterManager.instance.ActiveCharacter();
        ingamemanager.GameStart();
    }
    public override void GameStart()
    {
        base.GameStart();

        // Reverses the dimming done in Initialize by sending alpha false with a 0.5 duration.
        EventManager.instance.CreateEventRegisterT<UI_InGame.EventParamUIIngamePlayAlpha>(
            UI_InGame.emitter
            , UI_InGame.event_type.alpha
            , EventManager.eEventDisseminate.None
        ).SetInfo(false, 0.5f);
    }

    public override void GamePause()
    {
    }
    /// <summary>
    /// Stops the characters, then reports play time, pause time and the result (cast to a byte)
    /// together with the dungeon start token. Any fractional seconds are dropped by the ushort
    /// casts. The outcome is handled in PacketResultStageResult when SM_GAME_FINISH_GROW arrives.
    /// </summary>
    public override void GameFinish(StageResult result_)
    {
        CharacterManager.instance.SetEndStage();
        var sendpacket = new MMO.CSPACKET_SINGLE_DUNGEON_GROW_FINISH_INFO();
        sendpacket.nStartTocken = SingleDungeonData.instance.dungeonStartTocken;
        sendpacket.nStageID = (uint)Main.stageId;
        sendpacket.nStageClearTime = (ushort)ingamemanager.GetPlayTime();
        sendpacket.nIsStageClear = (byte)result_;
        sendpacket.nStagePauseTime = (ushort)ingamemanager.GetPauseTime();

        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Game_Finish_Grow(
            MMO.WorldMap_CM_Protocol.CM_GAME_FINISH_GROW, sendpacket));

        PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GAME_FINISH_GROW.ToString(),
            new EventFunction(PacketResultStageResult));
    }

    // 성장던전 패킷
    void PacketResultStageResult(object result_)
    {
        // Replies of any other type are ignored, so none of the state below is updated for them.
        var result = result_ as MMO.Receive_Game_Finish_Grow;
        if (result == null)
            return;
        EventManager.instance.CreateEventRegister(
            UI_InGame.emitter
            , UI_InGame.event_type.lock_input
            , EventManager.eEventDisseminate.None
        ).event_param.param = false;

        // The branch follows the locally stored stage result, not the server's clear flag.
        if (ingamemanager.GetStageResult() == StageResult.Success)
        {
            StageInfo stageinfo = new StageInfo();
            stageinfo.ID = (int)result.sInfo.nStageID;
            stageinfo.ClearGrade = result.sInfo.nIsStageClearGrade;
            stageinfo.ClearTime = result.sInfo.nStageClearTime;
            // The server marks a cleared stage with 0, so IsClear is true only when nIsStageClear
            // equals 0.
            stageinfo.IsClear = (result.sInfo.nIsStageClear == 0) ? true : false;
            SingleDungeonData.instance.clearStageInfo = stageinfo;
            SingleDungeonData.instance.CurrentStage = (int)result.sInfo.nStageID;
            SingleDungeonData.instance.nextStageId = (int)result.sInfo.nNextStageID;

            CommonClass.StageResultInfo _temp = new CommonClass.StageResultInfo(result);

            NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, (long)result.sInfo.nCharacterFinalGold);
            if (UI_Shinmu.instance != null)
                UI_Shinmu.instance.EndReleaseEffect();
            // Cancels the pending demon-form deactivation before the clear sequence begins.
            CharacterManager.instance.CancelInvoke("DeactivateDemonForm");
            ingamemanager.StartCoroutine(ingamemanager.CoroutineStageClear(_temp));
        }
        else
        {
            ingamemanager.CreateEventOpenStageFailUI(true);
        }

        // These two resets run after both success and failure.
        SingleDungeonData.instance.ClearTeamStatus();
        TcpManager.guildChatLock = false;
    }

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
    /// Only ever lowers the score from the 3 set in Initialize. For example, with clear_grade_3 =
    /// 60 and clear_grade_2 = 120, a play time of 45 leaves 3, 90 gives 2, and 150 gives 1. Because
    /// it runs every update, the score settles at the band matching the current time.
    /// </summary>
    public override void CheckScore()
    {
        TableDataStageResult _temp = TableManager.instance.tableDataStageResult.GetData(Main.stageId);
        int playTime = (int)ingamemanager.GetPlayTime();
        if (playTime > _temp.clear_grade_3
            && playTime <= _temp.clear_grade_2)
        {
            ingamemanager.SetScore(2);
        }
        else if (playTime > _temp.clear_grade_2)
        {
            ingamemanager.SetScore(1);
        }
    }

    public override void EventStageFinish(EventManager.EventParam param_)
    {
        base.EventStageFinish(param_);
        ingamemanager.GameFinish(StageResult.Success);
    }
    public override void EventPlayerDie(EventManager.EventParam param_)
    {
        var _temp = param_.param as UnitData;
        if (_temp == null)
            return;
        // Matches any unit whose name contains the user's nickname, not just an exact match.
        if (_temp.unitName.Contains(NetworkData.UserInfo.instance.data.NickName))
        {
            PlayerUnitController2 playerController = _temp.gameObject.GetComponent<PlayerUnitController2>();
            if (playerController != null)
            {
                // Only a player-controlled character opens revival. An auto character's death does
                // nothing here.
                if (playerController.isAutoChar == false)
                {
                    // Sends char_input with false before the revival prompt opens.
                    // PacketResultRevival sends true after a successful revival.
                    EventManager.instance.CreateEventRegister(
                        UI_InGame.emitter
                        , UI_InGame.event_type.char_input
                        , EventManager.eEventDisseminate.None
                    ).event_param.param = false;

                    ingamemanager.Revival();

                    // 부활창 띄우는 상태일 때 죽었을 경우 캐릭터 교체 AI 끄기 / 기존 캐릭터 제어
                    if (CharacterManager.instance != null)
                    {
                        CharacterManager.instance.StopAI(CharacterManager.instance.GetSwapCharacter());
                    }
                }
            }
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
        ingamemanager.GameFinish(StageResult.Draw);
        ingamemanager.CreateEventCloseDecisionExit();
    }
    /// <summary>
    /// Only sends the request. Crystal cost, revival and closing the dialog all happen in
    /// PacketResultRevival.
    /// </summary>
    public override void EventClickedButtonRevival(EventManager.EventParam param_)
    {
        // 서버에 부활 하겠다고 물어보면...
        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Dungeon_Resurrection(
            MMO.WorldMap_CM_Protocol.CM_DUNGEON_RESURRECTION));

        PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_DUNGEON_RESURRECTION.ToString(),
            new EventFunction(PacketResultRevival));
    }
    public override void EventClickedButtonRevivalGiveUp(EventManager.EventParam param_)
    {
        base.EventClickedButtonRevivalGiveUp(param_);
        // Calls this class's own GameFinish directly with Fail rather than going through
        // ingamemanager.
        GameFinish(StageResult.Fail);
    }
    public override void EventClickedButtonExit(EventManager.EventParam param_)
    {
        // The scene loads only after the grow basic-info reply arrives. The parameter is never
        // read, so passing null, as CoroutineFailExitInGame does, works.
        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Basic_Info_Grow(
            MMO.WorldMap_CM_Protocol.CM_BASIC_INFO_GROW));
        PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_BASIC_INFO_GROW.ToString(),
        (object result_) =>
        {
            CommonMethod.LoadLevel("StageSelectTemp4", false);
        });
    }
    public override void EventClickedButtonRepeat(EventManager.EventParam param_)
    {
        // Once a restart has been accepted, further clicks only log a warning.
        if (isSendPacket_StageRestart)
        {
            LogMgr.LogWarning(LogEnum.Default, "이미 시작한다고 패킷 보냄.");
            return;
        }
        // _info is resolved now, and the callback restarts the current stage after the basic-info
        // reply arrives.
        StageEventInfo _info = TableManager.instance.stageEventBaseData.GetStageEventData(SingleDungeonData.instance.CurrentStage);
        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Basic_Info_Grow(MMO.WorldMap_CM_Protocol.CM_BASIC_INFO_GROW));
        PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_BASIC_INFO_GROW.ToString(),
        (object result_) =>
        {
            ReStartGame(_info, SingleDungeonData.instance.CurrentStage);
        });
    }
    public override void EventClickedButtonNext(EventManager.EventParam param_)
    {
        if (isSendPacket_StageRestart)
        {
            LogMgr.LogWarning(LogEnum.Default, "이미 시작한다고 패킷 보냄.");
            return;
        }

        TableDataStageResult _temp = TableManager.instance.tableDataStageResult.GetData(SingleDungeonData.instance.CurrentStage);
        // A next_stage of 0 means there is no following stage, so a tooltip is shown instead of
        // sending a packet.
        if (_temp.next_stage != 0)
        {
            StageEventInfo _info = TableManager.instance.stageEventBaseData.GetStageEventData(_temp.next_stage);
            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Basic_Info_Grow(MMO.WorldMap_CM_Protocol.CM_BASIC_INFO_GROW));
            PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_BASIC_INFO_GROW.ToString(),
            (object result_) =>
            {
                ReStartGame(_info, _temp.next_stage);
            });
        }
        else //다음 스테이지가 없는 경우
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_NextFail"));
        }
    }
    public override void EventClickedButtonPause(EventManager.EventParam param_)
    {
        base.EventClickedButtonPause(param_);
        EventManager.instance.CreateEventRegister(
            UI_InGame.emitter
            , UI_InGame.event_type.lock_input
            , EventManager.eEventDisseminate.None
        ).event_param.param = false;
        ingamemanager.CreateEventOpenDecisionExit();
    }
    /// <summary>
    /// Sends lock_input with true only when no cutscene is active. If StageManager is absent, it is
    /// sent anyway. The exit dialog is closed in both cases.
    /// </summary>
    public override void EventClickedButtonContinue(EventManager.EventParam param_)
    {
        bool _char_input = true;
        if (StageManager.instance != null)
        {
            _char_input = !StageManager.instance.activate_cutscene;
        }
        if (_char_input)
        {
            EventManager.instance.CreateEventRegister(
                UI_InGame.emitter
                , UI_InGame.event_type.lock_input
                , EventManager.eEventDisseminate.None
            ).event_param.param = true;
        }

        ingamemanager.CreateEventCloseDecisionExit();
        base.EventClickedButtonContinue(param_);
    }

    // 다시하기, 넥스트
    public void ReStartGame(StageEventInfo _info, int _stageid)
    {
        // Stores whether UI_StageReady accepted the start. A true result blocks further Repeat and
        // Next clicks until Initialize resets the flag.
        isSendPacket_StageRestart = UI_StageReady.GameStart(UI_StageReady.table_data, _info, _stageid);
    }

    //부활패킷에 대한 응답
    void PacketResultRevival(object result_)
    {
        var result = result_ as MMO.Receive_Dungeon_Resurrection;
        if (result == null)
            return;

        // Sets the green-crystal total to the server's final value after paying for revival, then
        // revives and sends char_input with true.
        NetworkData.UserInfo.instance.SetGoods(WealthType.Crystal, (long)result.sInfo.nFinalCrystalGreen);
        CharacterManager.instance.Revival();
        EventManager.instance.CreateEventRegister(
            UI_InGame.emitter
            , UI_InGame.event_type.char_input
            , EventManager.eEventDisseminate.None
        ).event_param.param = true;
        ingamemanager.CreateEventCloseDecisionRevival();
    }

    void PacketResultFailExitInGame(object param_)
    {
        // The unboxing cast throws if param is not a boxed Ref_CmdResult. Minimum and maximum
        // play-time errors both start the same exit sequence, and other codes are ignored.
        var _temp = (Ref_CmdResult)param_;
        if (_temp == Ref_CmdResult.STAGE_MIN_PLAY_TIME)
        {
            ingamemanager.StartCoroutine(CoroutineFailExitInGame());
        }
        else if (_temp == Ref_CmdResult.STAGE_MAX_PLAY_TIME)
        {
            ingamemanager.StartCoroutine(CoroutineFailExitInGame());
        }
    }

    /// <summary>
    /// Freezes play by ending the stage, removing main-character control, resetting the active
    /// camera's joystick and pausing monsters. After 3 seconds it runs the normal exit path.
    /// </summary>
    IEnumerator CoroutineFailExitInGame()
    {
        if (CharacterManager.instance != null)
        {
            CharacterManager.instance.SetEndStage();
            CharacterManager.instance.SetMainCharacterControll(false);
        }

        // PVE 컨텐츠에서 죽으면 마지막 움직인 캐릭터로 제어
        if (Main.stageType == E_StageEventType.STORY)
        {
            if (CharacterManager.instance != null)
            {
                CharacterManager.instance.StopAI(CharacterManager.instance.GetSwapCharacter());
            }
        }

        // The free-camera setting decides whether MainCameraManager or CameraManager gets the
        // joystick reset.
        if (GlobalUtil.GetUseFreeCamera()) // 자유 카메라 허용
        {
            if (MainCameraManager.instance != null)
            {
                MainCameraManager.instance.JoysticReset();
            }
        }
        else // 자유 카메라 비허용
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
}
