/// <summary>
/// Event sub keys of player commands, sent by the player states under main key 11.
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public class BattleCommand
{
    public enum E_PLAYER_COMMAND
    {
        CHAIN_NUM_UP = 2059,
    }
}
