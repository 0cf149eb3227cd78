/// <summary>
/// Combo step given to UnitData.GetDamage for a hit taken in a stance: DEFFENCE is no attack
/// step, so the single attack table adds no combo bonus.
/// </summary>
public enum eHitAttribute
{
	DEFFENCE = 0,
}
