namespace FrameWork.Event
{
    /// <summary>
    /// Event keys of the guild war stage: the main key is the in-game one (EventManager.Event.InGame)
    /// and the sub keys are the InGameManager.InGameEvent ids its handlers listen to.
    /// </summary>
    public static class Component_EventHandler
    {
        public static class EVENT_MODULE
        {
            public const int GW = EventManager.Event.InGame;
        }

        public const int E_GW_EVENT_MONSTER_CLR = 9;    // InGameManager.InGameEvent.MonsterDie
        public const int E_GW_EVENT_REGISTER_SPAWN_INFO = 11;    // InGameManager.InGameEvent.RegisterSpawnInfo
        public const int E_GW_EVENT_SEND_REGISTER_SPAWN_INFO = 12;    // InGameManager.InGameEvent.RegisterSpawnInfoFinish
        public const int E_UI_EVENT_INGAME_SWITCH_MONSTER_INFO = 10;    // InGameManager.InGameEvent.UI_REFRESH_MONSTER_HP_BAR (MonsterHit)
    }
}
