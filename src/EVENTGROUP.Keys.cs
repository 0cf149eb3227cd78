/// <summary>
/// Event keys named EVENTGROUP by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public static class EVENTGROUP
{
    public const int UI_HEROINFO_MANAGER = 407;
}
