/// <summary>
/// Event keys named EVENT_DATA by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public static class EVENT_DATA
{
    public enum E_EVENT_MAIN
    {
        INGAME = 11,
    }

    // The sub keys, grouped by their main key (E_EVENT_MAIN); a new word takes the next free number.
    public static class E_EVENT_SUB
    {
        public enum INGAME
        {
            HIT_ENEMY = 2063,
            HIT_ENEMY_AUTO = 2064,
        }
    }
}
