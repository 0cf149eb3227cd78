/// <summary>
/// Event main keys named EventCacheKey by the user info popup.
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public enum EventCacheKey
{
    GLOBAL_ACTION = EventManager.EventType.TOOLTIP,    // the user info popup's main key, as CommonMethod raises it
}
