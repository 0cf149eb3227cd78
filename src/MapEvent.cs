/// <summary>
/// Event keys named MapEvent by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public static class MapEvent
{
    public enum eEventGroup
    {
        UI = 16,
    }
}
