/// <summary>
/// Range type of a monster attack or skill (the skill table's rangeType): 0 short, 1 long.
/// </summary>
public enum e_MonsterAttackRange
{
	SHORT_RANGE = 0,
	LONG_RANGE = 1,
}
