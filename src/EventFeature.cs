/// <summary>
/// Event main keys of the mail and notice screens.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public static class EventFeature
{
    public const int UI_Mail = EventManager.EventType.TOOLTIP;    // as WorldMapLobby raises the mail replies: (3, 210-214)
    public const int UI_Platform_Notice = EventManager.eEvent.NOTICE;    // the red dots' (NoticeManager)
}
