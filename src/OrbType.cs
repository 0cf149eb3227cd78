/// <summary>
/// Orb kinds 1 to 8 lie between NONE and MAX; MAX (9) equals the number of members before it, so it
/// can size an array indexed by OrbType.
/// </summary>
public enum OrbType
{
	NONE = 0,
	GOLD = 1,
	EXP = 2,
	HP = 3,
	MP = 4,
	SHINMU = 5,
	SKILL_A = 6,
	SKILL_B = 7,
	SKILL_C = 8,
	MAX = 9
}
