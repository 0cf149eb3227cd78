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
        ReceptionPanel = 394,
        WaitingPanel = 395,
    }

    public enum eGuildLobbyDataState
    {
        Acquired = 387,
    }

    public static class eGuildLobbyPanelGuildReward
    {
        public const int Open = 396;
        public const int CloseButtonClicked = 397;
        public const int ParticipationButtonClicked = 398;
    }

    public static class eGuildLobbyPanelParticipation
    {
        public const int Open = 396;
        public const int CloseButtonClicked = 397;
        public const int ParticipationButtonClicked = 398;
        public const int DataFirstSetting = 399;
        public const int DataUpdated = 400;
        public const int AllSelectButtonClicked = 401;
        public const int AllLiftButtonClicked = 402;
    }

    public static class eGuildLobbyScrollItemParticipation
    {
        public const int CheckBoxClicked = 403;
    }

    public enum eGuildLobbyScrollViewReward
    {
        ScrollItemInitiatizing = 404,
    }

    public static class eGuildLobbyWarNotice
    {
        public const int Open = 396;
        public const int IntoWarCanceledClicked = 405;
        public const int IntoWarClicked = 406;
    }
}
