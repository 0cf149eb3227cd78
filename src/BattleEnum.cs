/// <summary>
/// Event keys named BattleEnum by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum BattleEnum
{
    DAMAGED_BY_ENEMY_BASIC_ATTACK_SUCCEED = 595,
    DAMAGED_BY_ENEMY_BASIC_ATTACK_SUCCEED_IN_AUTO_MODE = 596,
}
