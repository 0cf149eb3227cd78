/*
 * Runs the guild-war battle mode. A rule container, chosen in Initialize, tracks spawns, kills and
 * destroyed towers or generals. Start dims the UI, shows the opponent's nickname in a start popup,
 * and counts down 5 to 1 before calling the manager's GameStart. Monster deaths and spawn
 * registrations are forwarded to the container, and a player death can end the stage. GameFinish
 * reports score and destructions to the server, and the reply grants rewards and opens either the
 * clear or the fail UI. Exiting asks the server for participation info and then loads either the
 * guild-setting scene or the guild lobby.
 */
using MMO;
using System;
using System.Collections;
using UnityEngine;

public class InGameGuildWar : InGameBase
{
    public enum GuildWarRule { first, second, third };
    /// <summary>
    /// Pairs a spawn with its kind. EventRegisterSpawnInfo unboxes the event parameter as this
    /// struct, so senders must pass exactly this type.
    /// </summary>
    public struct StrRegisterSpawnInfo
    {
        public GW_MON_TYPE type;
        public Spawn_Info spawn_info;

        public StrRegisterSpawnInfo(GW_MON_TYPE type_, Spawn_Info spawn_info_)
        {
            type = type_;
            spawn_info = spawn_info_;
        }
    }
    public enum GW_MON_TYPE
    {
        monster,
        tower,
        boss,
        player
    }

    /// <summary>
    /// Always starts as third, so Initialize picks ThirdRuleDataContainer unless this initializer
    /// changes.
    /// </summary>
    private GuildWarRule guild_war_rule = GuildWarRule.third;
    private RuleDataContainer rule_data_container;

    public InGameGuildWar(InGameManager ingamemanager_) : base(ingamemanager_)
    {
    }

    public override void Initialize()
    {
        ingamemanager.InstantiateUI(InGameManager.UIComponent.UserInfo,
            InGameManager.UIComponent.StageInfoTypeA,
            InGameManager.UIComponent.Pause,
            InGameManager.UIComponent.DecisionExit,
            InGameManager.UIComponent.MyTeamStatus,
            InGameManager.UIComponent.StageSuccess,
            InGameManager.UIComponent.ResultGuildWar,
            InGameManager.UIComponent.StageFail,
            InGameManager.UIComponent.Action,
            InGameManager.UIComponent.MonsterHP,
            InGameManager.UIComponent.Shinmu
            );

        // Each container gets this instance. Clear is called before any event is forwarded, so a
        // container starts empty for each stage.
        switch (guild_war_rule)
        {
            case GuildWarRule.first: rule_data_container = new FirstRuleDataContainer(this); break;
            case GuildWarRule.second: rule_data_container = new SecondRuleDataContainer(this); break;
            case GuildWarRule.third: rule_data_container = new ThirdRuleDataContainer(this); break;
        }

        rule_data_container.Clear();

        // A fixed 180-second limit with score 0, and the play-time display is hidden.
        ingamemanager.SetLimitTime(180);
        ingamemanager.SetScore(0);
        EventManager.instance.CreateEventRegister(UI_InGame.emitter, UI_InGame.event_type.visible_play_time, EventManager.eEventDisseminate.None).event_param.param = false;
    }
    public override void Start()
    {
        StageEventInfo _cur = TableManager.instance.stageEventBaseData.GetStageEventData(Main.stageId);
        // The opponent chosen in the guild-war UI supplies the popup title.
        var _uptheme = UI_GuildWarData.GetClickedMember().nick_name;
        EventManager.instance.CreateEventRegisterT<UI_InGame.EventParamUIIngamePlayAlpha>(
            UI_InGame.emitter
            , UI_InGame.event_type.alpha
            , EventManager.eEventDisseminate.None
        ).SetInfo(true, 0.1f);
        EventManager.instance.CreateEventRegister(
            UI_InGame.emitter
            , UI_InGame.event_type.stage_info
            , EventManager.eEventDisseminate.None
        ).event_param.param = CommonMethod.GetLocalText(_cur.themeTitle);

        ingamemanager.StartCoroutine(CoroutineStart(_uptheme, CommonMethod.GetLocalText(_cur.ingame_downtheme)));
    }
    public override void GameStart()
    {
        // Guild-war characters are activated here, after the countdown, not in Start.
        CharacterManager.instance.ActiveCharacter_GuildWar();
        if (CameraManager.instance != null)
            CameraManager.instance.LookAtAvatarT();

        base.GameStart();

        EventManager.instance.CreateEventRegisterT<UI_InGame.EventParamUIIngamePlayAlpha>(
            UI_InGame.emitter
            , UI_InGame.event_type.alpha
            , EventManager.eEventDisseminate.None
        ).SetInfo(false, 0.5f);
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
        base.GameUpdate();
    }
    public override void GamePause()
    {
        base.GamePause();
    }
    /// <summary>
    /// The clear flag is derived from score: any score above 0 sends 0 (success), and 0 sends 1
    /// (fail). The reply is handled in MMO_PacketResultGuildWarResult. Nothing is sent if the
    /// packet manager is absent.
    /// </summary>
    public override void GameFinish(StageResult result_)
    {
        base.GameFinish(result_);
        CharacterManager.instance.StopCharacters_PVE();

        if (WorldMap_PacketManager.instance)
        {
            WorldMap_PacketManager.instance.SendPacket(new Request_Guild_War_Battle_Result(
                WorldMap_CM_Protocol.CM_GUILD_WAR_BATTLE_RESULT,
                UI_GuildWarData.GetClickedMember().nick_name,
                (uint)ingamemanager.GetScore(),
                (uint)rule_data_container.GetDestroyedTowers(),
                (uint)rule_data_container.GetDestroyedGenerals().Count,
                (ingamemanager.GetScore() > 0 ? (UInt16)0 : (UInt16)1) //clear flag 0 : 성공 , 1 : 실패
                ));

            PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GUILD_WAR_BATTLE_RESULT.ToString(), MMO_PacketResultGuildWarResult);
        }
    }

    /// <summary>
    /// Requests guild info, then locks packet processing before loading the guild lobby scene from
    /// the reply.
    /// </summary>
    void GoToGuildLobby()
    {
        if (WorldMap_PacketManager.instance)
        {
            WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Info(
                WorldMap_CM_Protocol.CM_GUILD_INFO));
            PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GUILD_INFO.ToString(), (object result_) =>
            {
                if (WorldMap_PacketManager.instance != null)
                {
                    WorldMap_PacketManager.instance.PacketProcessLock(true);
                }

                CommonMethod.LoadLevel("Level_GuildLobby_A", false);
            });
        }
    }

    public override void EventPlayerDie(EventManager.EventParam param_)
    {
        LogMgr.Log(LogEnum.Default, "InGameGuildWar EventPlayerDie");
        var _killed_player = param_.param as UnitData;
        if (_killed_player == null)
        {
            LogMgr.Log(LogEnum.Default, "InGameGuildWar EventPlayerDie, _killed_player : null");
            return;
        }
        LogMgr.Log(LogEnum.Default, "InGameGuildWar EventPlayerDie, _killed_player.unitName : " + _killed_player.unitName + ", NetworkData.UserInfo.instance.data.NickName : " + NetworkData.UserInfo.instance.data.NickName + ", killed_player.unitId : " + _killed_player.unitId + ", NetworkData.UserInfo.instance.data.LeaderCharater : " + NetworkData.UserInfo.instance.data.LeaderCharater);

        // Losing requires both the user's nickname and the leader character ID to match exactly. A
        // different character of the same user does not end the stage.
        if (_killed_player.unitName == NetworkData.UserInfo.instance.data.NickName
            && _killed_player.unitId == NetworkData.UserInfo.instance.data.LeaderCharater)
        {
            ingamemanager.GameFinish(StageResult.Fail);
        }

        LogMgr.Log(LogEnum.Default, "InGameGuildWar EventPlayerDie, UI_GuildWarData.GetClickedMember().nick_name : " + UI_GuildWarData.GetClickedMember().nick_name);
        // Checked independently of the fail check above. A dead unit whose name contains the
        // opponent's nickname is removed through StageManager as a monster kill.
        if (_killed_player.unitName.Contains(UI_GuildWarData.GetClickedMember().nick_name))
        {
            StageManager.instance.KillMonster(_killed_player.gameObject);
        }
    }

    public override void EventPlayerBeHit(EventManager.EventParam param_)
    {
        // Forwards the hit event parameter unchanged to the UI action handler.
        EventManager.instance.CreateEventRegister(
            UI_InGame.emitter
            , UI_InGame.event_type.action
            , EventManager.eEventDisseminate.None
        ).event_param = param_;
    }

    public override void EventMonsterDie(EventManager.EventParam param_)
    {
        // A parameter that is not a GameObject reaches the container as null through the as cast.
        rule_data_container.RegisterKilledMonster(param_.param as GameObject);
    }
    public override void EventRegisterSpawnInfo(EventManager.EventParam param_)
    {
        rule_data_container.RegisterSwpawnInfo((StrRegisterSpawnInfo)param_.param);
    }
    public override void EventRegisterSpawnInfoFinish(EventManager.EventParam event_param_)    // 이벤트를 입력한 컨텐츠에서만 동작하는 함수.
    {
        rule_data_container.CheckScore();
    }

    public override void EventClickedButtonGiveUp(EventManager.EventParam param_)
    {
        base.EventClickedButtonGiveUp(param_);
        ingamemanager.GameFinish(StageResult.Draw);
        ingamemanager.CreateEventCloseDecisionExit();
    }

    public override void EventClickedButtonExit(EventManager.EventParam param_)
    {
        base.EventClickedButtonExit(param_);
        if (WorldMap_PacketManager.instance)
        {
            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Guild_War_Participation_Info(MMO.WorldMap_CM_Protocol.CM_GUILD_WAR_PARTICIPATION_INFO));
            PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_PARTICIPATION_INFO.ToString(), MMORecGuildwarInfo, MMOPacketRecvFailGuildwarInfo);
        }
    }
    public override void EventClickedButtonPause(EventManager.EventParam param_)
    {
        EventManager.instance.CreateEventRegister(
            UI_InGame.emitter
            , UI_InGame.event_type.lock_input
            , EventManager.eEventDisseminate.None
        ).event_param.param = false;
        ingamemanager.CreateEventOpenDecisionExit();
        base.EventClickedButtonPause(param_);
    }
    public override void EventClickedButtonContinue(EventManager.EventParam param_)
    {
        EventManager.instance.CreateEventRegister(
            UI_InGame.emitter
            , UI_InGame.event_type.lock_input
            , EventManager.eEventDisseminate.None
        ).event_param.param = true;
        ingamemanager.CreateEventCloseDecisionExit();
        base.EventClickedButtonContinue(param_);
    }

    void MMO_PacketResultGuildWarResult(object result_)
    {
        var result = result_ as Receive_Guild_War_Battle_Result;
        if (result == null)
            return;

        EventManager.instance.CreateEventRegister(
            UI_InGame.emitter
            , UI_InGame.event_type.lock_input
            , EventManager.eEventDisseminate.None
        ).event_param.param = false;

        // Each reward is added only when positive, so zero or missing rewards leave the goods
        // unchanged.
        if (result.m_rewardInfo.nMemberGold > 0)
        {// 골드 획득
            NetworkData.UserInfo.instance.AddGoods(WealthType.Gold, (long)result.m_rewardInfo.nMemberGold);
        }

        if (result.m_rewardInfo.mMemberContribution > 0)
        {// 길드 기여도 획득
            NetworkData.UserInfo.instance.AddGoods(WealthType.guild_Contribution, (long)result.m_rewardInfo.mMemberContribution);
        }

        if (result.m_rewardInfo.nMemberGuildPoint>0)
        {// 길드포인트 획득
            NetworkData.UserInfo.instance.AddGoods(WealthType.GuildPoint, (long)result.m_rewardInfo.nMemberGuildPoint);
        }

        // The container is closed before the UI shows the result.
        rule_data_container.GuildWarExit();

        // Clear or fail follows the server's star count, not the local score.
        if (result.m_nStar > 0)
        {
            CommonClass.StageResultInfo _temp = new CommonClass.StageResultInfo(result);
            ingamemanager.StartCoroutine(CoroutineStageClear(_temp));
        }
        else
        {
            ingamemanager.CreateEventOpenStageFailUI(true);
        }
    }

    /// <summary>
    /// Guild-war states 5 and 7 send the player to GuildSetting. Null data or any other state goes
    /// to the guild lobby.
    /// </summary>
    public void RecGuildwarInfo(object param)
    {
        var _data = param as RES_GuildWarParticipationInfoDataContainer;
        UI_GuildWarData.Initialize(_data, false);

        if (_data != null && (_data.guildWarState == 5 || _data.guildWarState == 7))
        {
            CommonMethod.LoadLevel("GuildSetting", false);
        }
        else
        {
            GoToGuildLobby();
        }
    }

    /// <summary>
    /// Only ENDED_GUILDWAR is handled, by going to the lobby. Other failure codes leave the player
    /// in place.
    /// </summary>
    public void PacketRecvFailGuildwarInfo(object param)
    {
        Ref_CmdResult _temp = (Ref_CmdResult)param;
        if (_temp == Ref_CmdResult.ENDED_GUILDWAR) // 예외처리
        {
            GoToGuildLobby();
        }
    }

    /// <summary>
    /// Same routing as RecGuildwarInfo, but from the MMO packet. The packet is wrapped in a RES
    /// container before UI_GuildWarData is initialized.
    /// </summary>
    public void MMORecGuildwarInfo(object param)
    {
        var _data = param as MMO.Receive_Guild_War_Participation_Info;
        UI_GuildWarData.Initialize(new RES_GuildWarParticipationInfoDataContainer(_data), false);

        if (_data != null && (_data.m_nGuildWarState == 5 || _data.m_nGuildWarState == 7))
        {
            CommonMethod.LoadLevel("GuildSetting", false);
        }
        else
        {
            GoToGuildLobby();
        }
    }

    /// <summary>
    /// The failure callback registered by EventClickedButtonExit. It routes only ENDED_GUILDWAR to
    /// the lobby.
    /// </summary>
    public void MMOPacketRecvFailGuildwarInfo(object param)
    {
        Ref_CmdResult _temp = (Ref_CmdResult)param;
        if (_temp == Ref_CmdResult.ENDED_GUILDWAR) // 예외처리
        {
            GoToGuildLobby();
        }
    }

    IEnumerator CoroutineStart(string uptheme_, string downtheme_)
    {
        yield return null; // 암것도 안켜진 '담' 프레임이 한 frame 있어서 늘림
        yield return null;
        // Set by the popup callback. The loop below polls it once per frame until the popup is
        // confirmed.
        bool _stage_start = false;
        CommonMethod.CreateEventOpenPopupStageStart(uptheme_, CommonMethod.GetLocalText(downtheme_), () => { _stage_start = true; });
        while (_stage_start != true)
            yield return null;

        WaitForSeconds delay = new WaitForSeconds(0.8f);

        int _count = 5;

        // Post-decrement shows 5, 4, 3, 2, 1 with 0.8 seconds after each, about 4 seconds in
        // total, before the game starts.
        while (_count > 0)
        {
            CommonMethod.CreateEventOpenPopupCount(_count--);

            yield return delay;
        }

        ingamemanager.GameStart();
    }
    /// <summary>
    /// Shows the clear banner for 1.5 seconds, then replaces it with the result UI.
    /// </summary>
    public IEnumerator CoroutineStageClear(CommonClass.StageResultInfo result_)
    {
        ingamemanager.CreateEventOpenStageClearUI();
        yield return new WaitForSeconds(1.5f);
        ingamemanager.CreateEventCloseStageClearUI();
        ingamemanager.CreateEventOpenStageResultUI(result_);
    }
}
