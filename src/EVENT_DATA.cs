/// <summary>
/// Event keys named EVENT_DATA by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public static class EVENT_DATA
{
    public enum E_EVENT_MAIN
    {
        INGAME = 194,
    }

    public enum E_EVENT_SUB
    {
        INGAME = 194,
    }
}
