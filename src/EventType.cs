/// <summary>
/// Event keys named EventType by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public static class EventType
{
    // The two screens that name it (the guild info and guild attendance panels, with UI_WINDOW_LIST) hear the
    // events CommonMethod sends them under the tooltip key (CreateEventOpenGuildInfo, CreateEventOpenGuildAttendance).
    public const int UI = EventManager.EventType.TOOLTIP;
    public const int BATTLE = 594;
    public const int CID_OpenPopup_UIGuildWar = 603;
    public const int GUILDWARLOBBY = 604;
    public const int TIMER = 605;
    public const int RES_SHOP_LOAD = 12;    // the store's events: EventManager.UIType.Store
}
