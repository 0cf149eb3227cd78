/// <summary>
/// Extra damage of one attribute, as UnitData.GetRaceDamage works it out: the attribute id and
/// the amount it adds.
/// </summary>
public class AttibuteDamage
{
    public int ID;
    public float Damage;
}
