/// <summary>
/// Event keys named EventEnum by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum EventEnum
{
    BATTLE = 594,
}
