/// <summary>
/// Combo step given to UnitData.GetDamage for a hit: NORMAL is the first normal attack step.
/// GetDamage takes an int, so these are int constants.
/// </summary>
public static class E_DamageType
{
	public const int NORMAL = 1;
}
