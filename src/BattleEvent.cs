/// <summary>
/// Event keys named BattleEvent by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum BattleEvent
{
    PLAYER_HIT = 592,
    PLAYER_HIT_SIDE = 593,
}
