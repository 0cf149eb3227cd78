/// <summary>
/// Event keys named UI_HEROINFO_EVENT by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public static class UI_HEROINFO_EVENT
{
    public const int EVENT_THIRDWEAPON_OPEN_PANEL = 548;
    public const int EVENT_THIRDWEAPON_CLOSE_PANEL = 549;
}
