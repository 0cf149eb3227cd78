/// <summary>
/// Event keys of the guild and guild lobby screens (main keys by screen, sub keys by action).
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public static class UI_Const
{
    public enum eGuildState
    {
        GuildInfoPopup = 382,
        GuildManagement = 2,    // GuildEvent.Refresh, which the guild screen (UI_GuildManager) names
        GuildJoinList = 58,    // GuildEvent.SetGuildTypeInSearchOption, which the guild screen (UI_GuildManager) names
        GuildInfo = 49,    // GuildEvent.SetGuildType, which the guild screen (UI_GuildManager) names
        GuildData = 386,
    }

    public enum eGuildDataState
    {
        Acquired = 0,    // the guild screen's root state (always), which the guild screen (UI_GuildManager) names
    }

    public enum eGuildInfo
    {
        AllocationChanged = 50,    // GuildEvent.ClickedCheckBoxGuildType, which the guild screen (UI_GuildManager) names
    }

    public enum eGuildJoinList
    {
        OperationClicked = 59,    // GuildEvent.ClickedCheckBoxGuildTypeInSearchOption, which the guild screen (UI_GuildManager) names
    }

    public enum eGuildManagement
    {
        ManagementChanged = 35,    // GuildEvent.ClickedManagementListTypeButton, which the guild screen (UI_GuildManager) names
    }

    public enum eGuildManagementState
    {
        GuildMember = 5,    // the member list state, which the guild screen (UI_GuildManager) names
        JoinApplicant = 6,    // the applicant list state, which the guild screen (UI_GuildManager) names
    }

    public enum eGuildTab
    {
        TabButtonClicked = 393,
    }

    public enum eGuildLobbyManagerState
    {
        ReceptionPanel = (int)UI_GuildLobbyManager.GuildLobbyEvent.Refresh,    // the guild lobby's refresh, which its panels name
        WaitingPanel = 395,
    }

    public enum eGuildLobbyDataState
    {
        Acquired = (int)UI_GuildLobbyManager.GuildLobbyState.Default,    // the guild lobby's root state (always), which its panels name
    }

    public static class eGuildLobbyPanelGuildReward
    {
        public const int Open = (int)UI_GuildLobbyManager.GuildLobbyState.RewardOpend;    // which the guild lobby (UI_GuildLobbyManager) names
        public const int CloseButtonClicked = (int)UI_GuildLobbyManager.GuildLobbyEvent.ClickedResultPanelCloseButton;    // which the guild lobby (UI_GuildLobbyManager) names
        public const int ParticipationButtonClicked = (int)UI_GuildLobbyManager.GuildLobbyEvent.ClickedOpenParticipationButton;    // which the guild lobby (UI_GuildLobbyManager) names
    }

    public static class eGuildLobbyPanelParticipation
    {
        public const int Open = (int)UI_GuildLobbyManager.GuildLobbyState.ParticipationOpened;    // which the guild lobby (UI_GuildLobbyManager) names
        public const int CloseButtonClicked = (int)UI_GuildLobbyManager.GuildLobbyEvent.ClickedParticipationPanelCloseButton;    // which the guild lobby (UI_GuildLobbyManager) names
        public const int ParticipationButtonClicked = (int)UI_GuildLobbyManager.GuildLobbyEvent.ClickedParticipationButton;    // which the guild lobby (UI_GuildLobbyManager) names
        public const int DataFirstSetting = (int)UI_GuildLobbyManager.GuildLobbyEvent.SetParticipationPanel;    // which the guild lobby (UI_GuildLobbyManager) names
        public const int DataUpdated = (int)UI_GuildLobbyManager.GuildLobbyEvent.UpdateParticipationPanel;    // which the guild lobby (UI_GuildLobbyManager) names
        public const int AllSelectButtonClicked = (int)UI_GuildLobbyManager.GuildLobbyEvent.ClickedParticipationPanelAllSelectButton;    // which the guild lobby (UI_GuildLobbyManager) names
        public const int AllLiftButtonClicked = (int)UI_GuildLobbyManager.GuildLobbyEvent.ClickedParticipationAllLiftButton;    // which the guild lobby (UI_GuildLobbyManager) names
    }

    public static class eGuildLobbyScrollItemParticipation
    {
        public const int CheckBoxClicked = (int)UI_GuildLobbyManager.GuildLobbyEvent.ClickedScrollItemCheckBox;    // which the guild lobby (UI_GuildLobbyManager) names
    }

    public enum eGuildLobbyScrollViewReward
    {
        ScrollItemInitiatizing = 404,
    }

    public static class eGuildLobbyWarNotice
    {
        public const int Open = (int)UI_GuildLobbyManager.GuildLobbyState.WarNoticeOpened;    // which the guild lobby (UI_GuildLobbyManager) names
        public const int IntoWarCanceledClicked = (int)UI_GuildLobbyManager.GuildLobbyEvent.ClickedGuildWarCancelButton;    // which the guild lobby (UI_GuildLobbyManager) names
        public const int IntoWarClicked = (int)UI_GuildLobbyManager.GuildLobbyEvent.ClickedGuildWarButton;    // which the guild lobby (UI_GuildLobbyManager) names
    }
}
