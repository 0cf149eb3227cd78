/// <summary>
/// Damage kinds numbered 0 to 6, with NONE as zero.
/// </summary>
public enum E_DAMAGE_TPYE
{
	NONE = 0,
	CRITICAL = 1,
	BLEEDING = 2,
	POSION = 3,
	ELETRIC = 4,
	FREEZE = 5,
	RACE = 6,
}
