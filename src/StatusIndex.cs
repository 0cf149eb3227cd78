/// <summary>
/// The first four values match MainStatusType, and 4 to 6 add further entries.
/// </summary>
public enum StatusIndex
{
	STRENGTH = 0,
	DEXTERITY = 1,
	INTELLIGENCE = 2,
	VITAL = 3,
	MAX_ATTACK_DAMAGE = 4,
	MAX_CRITICAL_DAMAGE = 5,
	LVUP_INCREASE_POINT = 6
}
