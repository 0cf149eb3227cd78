/// <summary>
/// Event keys of the unit, buff icon and skill scripts.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public static class EventDefine
{
    public static class EventTypes
    {
        public const int ui = 16;
    }

    public enum UIEvent
    {
        AutoDebuff = 25,
        Debuff = 56,
    }

    public enum eCategory
    {
        UI = 16,
    }

    public enum eEvent_Game
    {
        BUFFICON_REGISTER = 27,
        BUFFICON_UNREGISTER = 28,
    }

    public enum eEvent_UI
    {
        BATTLE_POWER_UPDATED = 26,
        SETTING_ON_BATTLE_PLAYER_UI = 273,
        SETTING_ON_BATTLE_PLAYER_UI_AI = 274,
        SWITCH_MONSTERINFO = 287,
    }
}
