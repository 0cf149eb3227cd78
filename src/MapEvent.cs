/// <summary>
/// Event keys named MapEvent by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public static class MapEvent
{
    public enum eEventGroup
    {
        // The common UI's events go under the group that CommonMethod sends them in (EventType.TOOLTIP).
        UI = EventManager.EventType.TOOLTIP,
    }
}
