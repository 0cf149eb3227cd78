/// <summary>
/// Event keys named UIWindowType by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum UIWindowType
{
    EVENTBOARD = 550,
}
