/// <summary>
/// Event keys named UISubId by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum UISubId
{
    COMMON = 547,
}
