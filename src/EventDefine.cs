/// <summary>
/// Event keys of the unit, buff icon and skill scripts.
/// Numbers as in EventManager.Keys.cs; eCategory.UI and its events are InGameManager.InGameEvent's (main 11).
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
        UI = 11,
    }

    public enum eEvent_Game
    {
        BUFFICON_REGISTER = 26,
        BUFFICON_UNREGISTER = 27,
    }

    public enum eEvent_UI
    {
        BATTLE_POWER_UPDATED = 30,
        SETTING_ON_BATTLE_PLAYER_UI = 24,
        SETTING_ON_BATTLE_PLAYER_UI_AI = 25,
        SWITCH_MONSTERINFO = 10,
    }
}
