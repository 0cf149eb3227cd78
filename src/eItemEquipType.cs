/// <summary>
/// Equip type of an equipped item (BaseEquipItem.EquipType, an int), numbered as ItemKind.
/// </summary>
public static class eItemEquipType
{
	public const int WEAPON = 3;
}
