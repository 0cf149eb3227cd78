/// <summary>
/// How a raid dungeon's boss appears (the boss raid table's nBossAppearCondition); NONE (0) means
/// no appear condition, so no appear tooltip is shown.
/// </summary>
public enum BOSS_APPEAR_TYPE
{
	NONE = 0,
}
