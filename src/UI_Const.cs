/// <summary>
/// Event keys of the guild and guild lobby screens (main keys by screen, sub keys by action).
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public static class UI_Const
{
    public enum eGuildState
    {
        GuildInfoPopup = 382,
        GuildManagement = 383,
        GuildJoinList = 384,
        GuildInfo = 385,
        GuildData = 386,
    }

    public enum eGuildDataState
    {
        Acquired = 387,
    }

    public enum eGuildInfo
    {
        AllocationChanged = 388,
    }

    public enum eGuildJoinList
    {
        OperationClicked = 389,
    }

    public enum eGuildManagement
    {
        ManagementChanged = 390,
    }

    public enum eGuildManagementState
    {
        GuildMember = 391,
        JoinApplicant = 392,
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
