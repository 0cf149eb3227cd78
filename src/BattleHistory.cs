/// <summary>
/// Event sub keys of the battle history, sent by the player states under main key 11.
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public class BattleHistory
{
    public enum TYPE
    {
        CHAIN_NUM_UP = 2059,
    }
}
