/// <summary>
/// Event keys named EventCategory by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum EventCategory
{
    GAME = 611,
}
