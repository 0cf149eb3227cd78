/// <summary>
/// Event main keys of the in-game popups; COMMON is the in-game key (EventManager.Event.InGame).
/// </summary>
public enum eHashStringTableCategory
{
    COMMON = EventManager.Event.InGame,
}
