namespace MMO
{
    /// <summary>
    /// Message kinds of the server. PC_BATTLE_STATE_TYPE is the message a player in battle gets
    /// (WorldMap_PC_Controller.BattleStateMessage: 1 cannot move, 2 cannot use); entering a
    /// dungeon from a popup is refused with 2, as UI_SingleDungeon_Slot does.
    /// </summary>
    public static class Message
    {
        public enum PC_BATTLE_STATE_TYPE
        {
            BATTLE_STATE_POPUP_DUNGEON = 2,
        }
    }
}
