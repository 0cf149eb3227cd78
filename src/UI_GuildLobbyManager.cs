/*
 * Drives the guild-war lobby screen through a shared EventManager, keyed by this type's hash.
 * Start registers one predicate per GuildLobbyState, then binds button events and a once-a-second
 * timer to handlers, then fires Refresh and SetPanelDevelopmentTarget. Most handlers send a
 * WorldMap packet and register a callback for the matching SM_ protocol name. The callback updates
 * the private status flags or guild_result_info and fires Refresh so listening panels redraw. The
 * state predicates read both GuildData and status, so EventManager.UpdateState is called before
 * any handler reads a state right after new server data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MMO;

public class UI_GuildLobbyManager : MonoBehaviour
{
    /// <summary>
    /// Event ids within EventType.GUILDWARLOBBY, shared with the panel and scroll-item classes that
    /// raise or listen for them.
    /// </summary>
    public enum GuildLobbyEvent
    {
        Initialize,
        Refresh,
        ClickedGuildWarButton,
        ClickedGuildWarCancelButton,
        SetResultPanel,
        ClickedResultPanelCloseButton,
        ClickedOpenParticipationButton,
        SetParticipationPanel,
        UpdateParticipationPanel,
        ClickedParticipationPanelAllSelectButton,
        ClickedParticipationAllLiftButton,
        ClickedParticipationPanelCloseButton,
        ClickedParticipationButton,
        ClickedScrollItemCheckBox,
        SetPanelDevelopmentTarget,
        ClickedDevelopmentTargetScrollItem
    }

    /// <summary>
    /// Each value is the id of one predicate registered in CreateEventState. The values up to
    /// Battle follow the war phase in GuildData, NotAnyOpend through RewardOpend follow the status
    /// field, and the rest follow war phase or guild rank.
    /// </summary>
    public enum GuildLobbyState
    {
        Default,
        First,
        Recruitment,
        Waiting,
        Battle,

        // Panel State
        NotAnyOpend,

        ParticipationOpened,
        RewardOpend,

        WarNoticeOpened,

        HasAuthority
    }

    /// <summary>
    /// Bit flags held in status. Opening a panel assigns one flag outright, while closing clears
    /// only its own bit.
    /// </summary>
    [System.Flags]
    public enum GuildLobbyStatus
    {
        ParticipationPanelOpened = 0x01,
        RewardPanelOpend = 0x02,
    }

    /// <summary>
    /// Set by the first instance to reach Awake and never cleared in this class.
    /// </summary>
    public static UI_GuildLobbyManager instance;

    /// <summary>
    /// Last war result received, stored before Refresh fires. CreateEventSetResultPanel sends it as
    /// the event's parameter.
    /// </summary>
    public RES_GuildWarResultDataContainer guild_result_info;

    /// <summary>
    /// NotAnyOpend holds only when status is 0, and ParticipationOpened or RewardOpend holds only
    /// when status equals that single flag exactly. Example: status 0x01, then closing
    /// participation gives 0x01 &amp; ~0x01 = 0, so NotAnyOpend becomes true.
    /// </summary>
    private GuildLobbyStatus status;

    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }

        // Runs whether or not this object became the singleton.
        StartCoroutine(InitGuildData());
    }

    void Start()
    {
        // State predicates must exist before ResterEvent binds handlers to those states and before
        // the Refresh below is dispatched.
        CreateEventState();
        ResterEvent();
        CreateEventRefresh();
        CreateEventSetPanelDevelopmentTarget();

        StartCoroutine("LoadSoundManager");

        // Turns participation off in the shortcut UI whenever the lobby starts.
        UI_Shortcut_MMO.instance.SetParticipation(false);
    }

    /// <summary>
    /// Releases the lobby events, the second-timer event object and every state registered under
    /// this type's hash, so predicates that close over this object are not kept after it is
    /// destroyed.
    /// </summary>
    void OnDestroy()
    {
        EventManager.instance.ReleaseEventObject((int)EventType.GUILDWARLOBBY);
        EventManager.instance.ReleaseEventObject((int)EventType.TIMER, (int)TimerEvent.SecondTimerEvent);
        EventManager.instance.ReleaseEventState(typeof(UI_GuildLobbyManager).GetHashCode());
    }

    void CreateEventState()
    {
        // Default always evaluates true, so handlers bound to it run whatever else holds.
        EventManager.instance.CreateEventState(typeof(UI_GuildLobbyManager).GetHashCode(), (int)GuildLobbyState.Default, 0, delegate () { return true; });
        // First means the player is in a guild that has a war count of 0.
        EventManager.instance.CreateEventState(typeof(UI_GuildLobbyManager).GetHashCode(), (int)GuildLobbyState.First, 0, delegate () { return GuildData.IsGuild() && (GuildData.GetWarCount() == 0); });
        EventManager.instance.CreateEventState(typeof(UI_GuildLobbyManager).GetHashCode(), (int)GuildLobbyState.Recruitment, 0, delegate () { return GuildData.IsGuild() && (GuildData.GuildWarState() == GuildWarState.RECRUITMENT); });
        EventManager.instance.CreateEventState(typeof(UI_GuildLobbyManager).GetHashCode(), (int)GuildLobbyState.Waiting, 0, delegate () { return GuildData.IsGuild() && (GuildData.GuildWarState() == GuildWarState.WAITING); });
        // MAINTENANCE counts as Battle, so the war button routes to the participation-info request
        // during maintenance too.
        EventManager.instance.CreateEventState(typeof(UI_GuildLobbyManager).GetHashCode(), (int)GuildLobbyState.Battle, 0, delegate () { return GuildData.IsGuild() && (GuildData.GuildWarState() == GuildWarState.BATTLE || GuildData.GuildWarState() == GuildWarState.MAINTENANCE); });

        EventManager.instance.CreateEventState(typeof(UI_GuildLobbyManager).GetHashCode(), (int)GuildLobbyState.NotAnyOpend, 0, delegate () { return status == 0; });
        EventManager.instance.CreateEventState(typeof(UI_GuildLobbyManager).GetHashCode(), (int)GuildLobbyState.ParticipationOpened, 0, delegate () { return status == GuildLobbyStatus.ParticipationPanelOpened; });
        EventManager.instance.CreateEventState(typeof(UI_GuildLobbyManager).GetHashCode(), (int)GuildLobbyState.RewardOpend, 0, delegate () { return status == GuildLobbyStatus.RewardPanelOpend; });

        // Covers WAITING, MAINTENANCE and BATTLE, but not RECRUITMENT.
        EventManager.instance.CreateEventState(typeof(UI_GuildLobbyManager).GetHashCode(), (int)GuildLobbyState.WarNoticeOpened, 0, delegate () { return GuildData.IsGuild() && (GuildData.GuildWarState() == GuildWarState.WAITING || GuildData.GuildWarState() == GuildWarState.MAINTENANCE || GuildData.GuildWarState() == GuildWarState.BATTLE); });
        // Holds for a guild leader or a sub-leader.
        EventManager.instance.CreateEventState(typeof(UI_GuildLobbyManager).GetHashCode(), (int)GuildLobbyState.HasAuthority, 0, delegate () { return GuildData.IsGuild() && (GuildData.IsGuildLeader() || GuildData.IsGuildSubLeader()); });
    }

    void ResterEvent()
    {
        EventManager.EventObject event_object;

        event_object = EventManager.instance.CreateEventObject((int)EventType.GUILDWARLOBBY, (int)GuildLobbyEvent.Refresh, gameObject);
        // Refresh has two handlers, keyed on NotAnyOpend and on the same key prefixed with "!".
        // Chat starts through the first and stops through the second, so it follows whether any
        // panel is open.
        event_object.SetEventFunc(typeof(UI_GuildLobbyManager).GetHashCode(), ((int)GuildLobbyState.NotAnyOpend).ToString(),           EventClickedRefreshChatOn);
        event_object.SetEventFunc(typeof(UI_GuildLobbyManager).GetHashCode(), "!" + ((int)GuildLobbyState.NotAnyOpend).ToString(), EventClickedRefreshChatOff);

        event_object = EventManager.instance.CreateEventObject((int)EventType.GUILDWARLOBBY, (int)GuildLobbyEvent.ClickedGuildWarButton, gameObject);
        event_object.SetEventFunc(typeof(UI_GuildLobbyManager).GetHashCode(), (int)GuildLobbyState.Default, EventClickedGuildWarButton, true);

        event_object = EventManager.instance.CreateEventObject((int)EventType.GUILDWARLOBBY, (int)GuildLobbyEvent.ClickedGuildWarCancelButton, gameObject);
        event_object.SetEventFunc(typeof(UI_GuildLobbyManager).GetHashCode(), (int)GuildLobbyState.Default, EventClickedGuildWarCancelButton, true);

        event_object = EventManager.instance.CreateEventObject((int)EventType.GUILDWARLOBBY, (int)GuildLobbyEvent.ClickedResultPanelCloseButton, gameObject);
        event_object.SetEventFunc(typeof(UI_GuildLobbyManager).GetHashCode(), (int)GuildLobbyState.Default, EventClickedResultPanelCloseButton, true);

        event_object = EventManager.instance.CreateEventObject((int)EventType.GUILDWARLOBBY, (int)GuildLobbyEvent.ClickedOpenParticipationButton, gameObject);
        event_object.SetEventFunc(typeof(UI_GuildLobbyManager).GetHashCode(), (int)GuildLobbyState.Default, EventClickedOpenParticipationButton, true);

        event_object = EventManager.instance.CreateEventObject((int)EventType.GUILDWARLOBBY, (int)GuildLobbyEvent.ClickedParticipationPanelCloseButton, gameObject);
        event_object.SetEventFunc(typeof(UI_GuildLobbyManager).GetHashCode(), (int)GuildLobbyState.Default, EventClickedParticipationPanelCloseButton, true);

        event_object = EventManager.instance.CreateEventObject((int)EventType.GUILDWARLOBBY, (int)GuildLobbyEvent.ClickedParticipationButton, gameObject);
        event_object.SetEventFunc(typeof(UI_GuildLobbyManager).GetHashCode(), (int)GuildLobbyState.Default, EventClickedParticipationButton, true);

        event_object = EventManager.instance.CreateEventObject((int)EventType.GUILDWARLOBBY, (int)GuildLobbyEvent.ClickedParticipationPanelAllSelectButton, gameObject);
        event_object.SetEventFunc(typeof(UI_GuildLobbyManager).GetHashCode(), (int)GuildLobbyState.Default, EventClickedParticipationPanelAllSelectButton, true);

        event_object = EventManager.instance.CreateEventObject((int)EventType.GUILDWARLOBBY, (int)GuildLobbyEvent.ClickedParticipationAllLiftButton, gameObject);
        event_object.SetEventFunc(typeof(UI_GuildLobbyManager).GetHashCode(), (int)GuildLobbyState.Default, EventClickedParticipationAllLiftButton, true);

        event_object = EventManager.instance.CreateEventObject((int)EventType.GUILDWARLOBBY, (int)GuildLobbyEvent.ClickedScrollItemCheckBox, gameObject);
        event_object.SetEventFunc(typeof(UI_GuildLobbyManager).GetHashCode(), (int)GuildLobbyState.Default, EventClickedScrollItemCheckBox, true);

        event_object = EventManager.instance.CreateEventObject((int)EventType.GUILDWARLOBBY, (int)GuildLobbyEvent.ClickedDevelopmentTargetScrollItem, gameObject);
        event_object.SetEventFunc(typeof(UI_GuildLobbyManager).GetHashCode(), (int)GuildLobbyState.Default, EventClickedDevelopmentTargetScrollItem, true);

        // Each second tick asks the server for war status and fires Refresh when
        // SM_GUILD_WAR_STATUS answers, so the lobby tracks phase changes while it stays open.
        event_object = EventManager.instance.CreateEventObject((int)EventType.TIMER, (int)TimerEvent.SecondTimerEvent, gameObject);
        event_object.SetEventFunc(typeof(UI_GuildLobbyManager).GetHashCode(), (int)GuildLobbyState.Default, (EventManager.EventParam param_) =>
        {
            if (WorldMap_PacketManager.instance)
            {
                WorldMap_PacketManager.instance.SendPacket(new Request_Guild_War_Status(MMO.WorldMap_CM_Protocol.CM_GUILD_WAR_STATUS));
                PacketProcessResult.RegisterCallBack((MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_STATUS).ToString(), delegate (object result_)
                {
                    CreateEventRefresh();
                });
            }
        }, true);
    }

    void CreateEventInitialize()
    {
        EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)EventType.GUILDWARLOBBY, (int)GuildLobbyEvent.Initialize, EventManager.eEventDisseminate.None);
    }

    /// <summary>
    /// Dispatches Refresh with no parameter. Most handlers end with this call so listeners re-read
    /// GuildData and the state predicates.
    /// </summary>
    void CreateEventRefresh()
    {
        EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)EventType.GUILDWARLOBBY, (int)GuildLobbyEvent.Refresh, EventManager.eEventDisseminate.None);
    }

    void CreateEventSetResultPanel()
    {
        // The event carries guild_result_info as its param, whatever value it holds at the moment
        // of the call.
        EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)EventType.GUILDWARLOBBY, (int)GuildLobbyEvent.SetResultPanel, EventManager.eEventDisseminate.None).event_param.param = guild_result_info;
    }

    void CreateEventSetParticipationPanel()
    {
        EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)EventType.GUILDWARLOBBY, (int)GuildLobbyEvent.SetParticipationPanel, EventManager.eEventDisseminate.None);
    }

    void CreateEventUpdateParticipationPanel()
    {
        EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)EventType.GUILDWARLOBBY, (int)GuildLobbyEvent.UpdateParticipationPanel, EventManager.eEventDisseminate.None);
    }

    void CreateEventSetPanelDevelopmentTarget()
    {
        EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)EventType.GUILDWARLOBBY, (int)GuildLobbyEvent.SetPanelDevelopmentTarget, EventManager.eEventDisseminate.None);
    }



    void EventClickedRefreshChatOn(EventManager.EventParam param_)
    {
        if (UI_Chatting.instance)
        {
            // Chat is started with the active scene's name.
            UI_Chatting.instance.StartChat_UI(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }

    void EventClickedRefreshChatOff(EventManager.EventParam param_)
    {
        if (UI_Chatting.instance)
        {
            UI_Chatting.instance.StopChat_UI();
        }
    }

    /// <summary>
    /// Requests fresh guild info first. PacketResultClickedGuildWarButton then decides between the
    /// setting scene, a tooltip or the result panel.
    /// </summary>
    void EventClickedGuildWarButton(EventManager.EventParam param_)
    {
        if (WorldMap_PacketManager.instance)
        {
            WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Info(MMO.WorldMap_CM_Protocol.CM_GUILD_INFO));
            PacketProcessResult.RegisterCallBack((MMO.WorldMap_SM_Protocol.SM_GUILD_INFO).ToString(), new EventFunction(PacketResultClickedGuildWarButton));
        }
    }

    void EventClickedResultPanelCloseButton(EventManager.EventParam param_)
    {
        // Clears only the reward bit, so any other set bit survives.
        status &= ~GuildLobbyStatus.RewardPanelOpend;
        CreateEventRefresh();
    }

    void EventClickedOpenParticipationButton(EventManager.EventParam param_)
    {
        // Assigns the flag outright rather than OR-ing it, which replaces a RewardPanelOpend value
        // with participation alone.
        status = GuildLobbyStatus.ParticipationPanelOpened;
        // The panel is set up before Refresh is dispatched.
        CreateEventSetParticipationPanel();
        CreateEventRefresh();
    }

    void EventClickedParticipationPanelCloseButton(EventManager.EventParam param_)
    {
        status &= ~GuildLobbyStatus.ParticipationPanelOpened;
        CreateEventRefresh();
    }

    void EventClickedParticipationButton(EventManager.EventParam param_)
    {
        if (WorldMap_PacketManager.instance)
        {
            // GuildData holds the member ids currently selected for entry. The checkbox and
            // select-all handlers below edit this list.
            List<long> participation_list = GuildData.GetEnterWarMembers();
            List<ulong> list = new List<ulong>();

            for (int i = 0; i < participation_list.Count; ++i)
            {
                // Each id is cast from long to ulong for the request, so values are reinterpreted
                // rather than range-checked.
                list.Add((ulong)participation_list[i]);
            }

            // 길드전 참여 패킷 추가
            WorldMap_PacketManager.instance.SendPacket(new Request_Guild_War_Participation(MMO.WorldMap_CM_Protocol.CM_GUILD_WAR_PARTICIPATION, list));
            // Closes the panel and refreshes right after sending, without registering a callback
            // or waiting for a reply.
            MMOPacketResultClickedGuildParticipation(null);
        }
    }

    void EventClickedGuildWarCancelButton(EventManager.EventParam param_)
    {
        if (WorldMap_PacketManager.instance)
        {
            // Refresh fires only after SM_GUILD_WAR_CANCEL arrives.
            WorldMap_PacketManager.instance.SendPacket(new Request_Guild_War_Cancel(MMO.WorldMap_CM_Protocol.CM_GUILD_WAR_CANCEL));
            PacketProcessResult.RegisterCallBack((MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_CANCEL).ToString(), new EventFunction(MMO_PacketResultClickedGuildWarCancelButton));
        }
    }

    void EventClickedParticipationPanelAllSelectButton(EventManager.EventParam param_)
    {
        // GuildData chooses the members itself. This class then only redraws the panel through
        // UpdateParticipationPanel.
        GuildData.AutoSelectEnterWarMembers();

        CreateEventUpdateParticipationPanel();
    }

    void EventClickedParticipationAllLiftButton(EventManager.EventParam param_)
    {
        GuildData.SetClearEnterWarMembers();

        CreateEventUpdateParticipationPanel();
    }

    void EventClickedScrollItemCheckBox(EventManager.EventParam param_)
    {
        // The param is read as a string. Anything else reaches GuildData.SetEnterWar as null.
        GuildData.SetEnterWar(param_.param as string);

        CreateEventUpdateParticipationPanel();
    }

    /// <summary>
    /// Raised by UI_GuildLobbyPanelDevelopmentTargetItem after it stores the clicked mercenary in
    /// GuildData, and opens strength management only when the shortcut instance exists.
    /// </summary>
    void EventClickedDevelopmentTargetScrollItem(EventManager.EventParam param_)
    {
        if(UI_Shortcut_MMO.instance != null)
        {
            UI_Shortcut_MMO.instance.OnClickGuildStrengthManagement();
        }
    }

    /// <summary>
    /// Accepts either a ready RES_GuildInfoDataContainer or a raw Receive_Guild_Info, which it
    /// wraps. Any other result ends the method with no reply shown.
    /// </summary>
    void PacketResultClickedGuildWarButton(object result_)
    {
        RES_GuildInfoDataContainer guild_info = result_ as RES_GuildInfoDataContainer;

        if(guild_info == null)
        {
            Receive_Guild_Info receive_guild_info = result_ as Receive_Guild_Info;

            if(receive_guild_info == null)
            {
                return;
            }

            guild_info = new RES_GuildInfoDataContainer(receive_guild_info);
        }

        // GuildData may have changed with this response, so the predicates are re-evaluated before
        // Battle and First are read.
        EventManager.instance.UpdateState();

        // Battle is tested first, so a guild at war count 0 that is already in battle still goes
        // to the participation info.
        if (EventManager.instance.GetEventState(typeof(UI_GuildLobbyManager).GetHashCode(), (int)GuildLobbyState.Battle))
        {
            if (WorldMap_PacketManager.instance)
            {
                 WorldMap_PacketManager.instance.SendPacket(new Request_Guild_War_Participation_Info(MMO.WorldMap_CM_Protocol.CM_GUILD_WAR_PARTICIPATION_INFO));
                PacketProcessResult.RegisterCallBack((MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_PARTICIPATION_INFO).ToString(), new EventFunction(MMOPacketResultGuildWarInfo));
            }
        }
        else if (EventManager.instance.GetEventState(typeof(UI_GuildLobbyManager).GetHashCode(), (int)GuildLobbyState.First))
        {
            // First case: the player gets a tooltip and the guild-war helper instead of a server
            // request.
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_GuildWar_Msg_NoAuthNoRecord"));
            CommonMethod.CallHelper(HelperType.GUILDWAR);
        }
        else
        {
            // Any state other than Battle or First takes this branch, including when
            // GuildData.IsGuild is false. The result reply opens the reward panel.
            if (WorldMap_PacketManager.instance)
            {
                 WorldMap_PacketManager.instance.SendPacket(new Request_Guild_War_Result(MMO.WorldMap_CM_Protocol.CM_GUILD_WAR_RESULT));
                PacketProcessResult.RegisterCallBack((MMO.WorldMap_SM_Protocol.SM_GUILD_WAR_RESULT).ToString(), new EventFunction(MMO_PacketResultGuildResult));
            }
        }
    }

    /// <summary>
    /// Public guild-info handler for the participation button, with the same payload checks and
    /// UpdateState as the war button. Battle denies access. Otherwise only a guild leader, not a
    /// sub-leader, triggers ClickedOpenParticipationButton, and any other member gets a notice
    /// tooltip.
    /// </summary>
    public void PacketResultClickedGuildWarParicipationButton(object result_)
    {
        RES_GuildInfoDataContainer guild_info = result_ as RES_GuildInfoDataContainer;

        if (guild_info == null)
        {
            Receive_Guild_Info receive_guild_info = result_ as Receive_Guild_Info;

            if (receive_guild_info == null)
            {
                return;
            }

            guild_info = new RES_GuildInfoDataContainer(receive_guild_info);
        }

        EventManager.instance.UpdateState();

        if (EventManager.instance.GetEventState(typeof(UI_GuildLobbyManager).GetHashCode(), (int)GuildLobbyState.Battle))
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_GuildWar_Msg_AccessDenied"));
        }
        else
        {
            if(GuildData.IsGuildLeader())
            {
                // Goes through the event system rather than a direct call, so
                // EventClickedOpenParticipationButton sets the status and opens the panel.
                EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)EventType.GUILDWARLOBBY, (int)GuildLobbyEvent.ClickedOpenParticipationButton, EventManager.eEventDisseminate.None);
            }
            else
            {
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_Raid_Notic_04"));
            }
        }
    }

    /// <summary>
    /// Container-typed twin of the cancel callback. The request registers only the MMO_ variant.
    /// </summary>
    void PacketResultClickedGuildWarCancelButton(object result_)
    {
        CreateEventRefresh();
    }

    void MMO_PacketResultClickedGuildWarCancelButton(object result_)
    {
        CreateEventRefresh();
    }

    /// <summary>
    /// Takes an already-built result container. The result request registers
    /// MMO_PacketResultGuildResult, which builds the container from Receive_Guild_War_Result first.
    /// </summary>
    void PacketResultGuildResult(object param_)
    {
        RES_GuildWarResultDataContainer war_result_data_container = param_ as RES_GuildWarResultDataContainer;

        if (war_result_data_container == null)
        {

            return;
        }

        guild_result_info = war_result_data_container;
        // Assigning RewardPanelOpend outright makes RewardOpend true and clears any participation
        // flag in the same step.
        status = GuildLobbyStatus.RewardPanelOpend;

        CreateEventRefresh();
    }

    void MMO_PacketResultGuildResult(object param_)
    {
        Receive_Guild_War_Result war_result_data = param_ as Receive_Guild_War_Result;

        if (war_result_data == null)
        {

            return;
        }

        RES_GuildWarResultDataContainer war_result_data_container = new RES_GuildWarResultDataContainer(war_result_data);

        guild_result_info = war_result_data_container;
        // Same effect as in PacketResultGuildResult: the result is stored, the reward panel is
        // marked open alone and Refresh redraws.
        status = GuildLobbyStatus.RewardPanelOpend;

        CreateEventRefresh();
    }

    void PacketResultClickedGuildParticipation(object param_)
    {
        status &= ~GuildLobbyStatus.ParticipationPanelOpened;
        CreateEventRefresh();
    }

    /// <summary>
    /// Called directly by EventClickedParticipationButton with a null argument, which is ignored.
    /// </summary>
    void MMOPacketResultClickedGuildParticipation(object param_)
    {
        status &= ~GuildLobbyStatus.ParticipationPanelOpened;
        CreateEventRefresh();
    }

    /// <summary>
    /// Container-typed twin of MMOPacketResultGuildWarInfo.
    /// </summary>
    void PacketResultGuildWarInfo(object param_)
    {
        RES_GuildWarParticipationInfoDataContainer war_data = param_ as RES_GuildWarParticipationInfoDataContainer;

        if (war_data == null)
        {
            return;
        }

        if (UI_GuildWarData.Initialize(war_data, true))
        {
            CommonMethod.LoadLevel("GuildSetting", false);
        }
    }

    void MMOPacketResultGuildWarInfo(object param_)
    {
        MMO.Receive_Guild_War_Participation_Info war_data = param_ as MMO.Receive_Guild_War_Participation_Info;

        if (war_data == null)
        {
            return;
        }

        // The scene loads only if UI_GuildWarData accepts the data, so a false return leaves the
        // player in the lobby.
        if (UI_GuildWarData.Initialize(new RES_GuildWarParticipationInfoDataContainer(war_data), true))
        {
            CommonMethod.LoadLevel("GuildSetting", false);
        }
    }

    /// <summary>
    /// Creates the sound manager from its prefab when none exists, then waits one frame before
    /// playing the lobby BGM. The wait lets the new object set SoundManager.instance.
    /// </summary>
    IEnumerator LoadSoundManager()
    {
        if (SoundManager.instance == null)
        {
            Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/ETC/SoundManager", false, false));
        }

        yield return null;

        SoundManager.instance.PlayConnection(SoundDefine.ConnectionName.BGM_GuildLobby, true, false);
    }

    /// <summary>
    /// Loads guild info when the lobby opens. A guild member gets a Refresh. A player without a
    /// guild gets a second request for their member-approval info, and if that reply shows them in
    /// a guild the coroutine restarts to fetch guild info again.
    /// </summary>
    IEnumerator InitGuildData()
    {
        yield return WorldMap_PacketManager.instance != null && !WorldMap_PacketManager.instance.packetProcessLock;

        if (WorldMap_PacketManager.instance)
        {
            WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Info(MMO.WorldMap_CM_Protocol.CM_GUILD_INFO));
            PacketProcessResult.RegisterCallBack((MMO.WorldMap_SM_Protocol.SM_GUILD_INFO).ToString(), delegate(object result_)
            {
                // IsGuild is read inside the callback, after the guild-info reply has arrived.
                if (GuildData.IsGuild())
                {
                    CreateEventRefresh();
                }
                else
                {
                    if (WorldMap_PacketManager.instance)
                    {
                        WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Member_Approval_Myinfo(MMO.WorldMap_CM_Protocol.CM_GUILD_MEMBER_APPROVAL_MYINFO));
                        PacketProcessResult.RegisterCallBack((MMO.WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL_MYINFO).ToString(), delegate (object result_member_)
                        {
                            if (GuildData.IsGuild())
                            {
                                // A restart runs the whole sequence again from the guild-info
                                // request, and it ends in Refresh once IsGuild holds.
                                StartCoroutine(InitGuildData());
                            }
                        });
                    }
                }
            });
        }
    }
}
