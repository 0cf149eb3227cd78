/// <summary>
/// Event keys named COMMAND by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum COMMAND
{
    NONE = 0,
}
