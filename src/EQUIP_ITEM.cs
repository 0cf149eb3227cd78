/// <summary>
/// Equipment slots of a character view.
/// </summary>
public class EQUIP_ITEM
{
	/// <summary>
	/// Slot index, the equip type of the item (ItemKind order); MAX sizes the slot array.
	/// </summary>
	public enum TYPE
	{
		HEAD = 0,
		ARMOR = 1,
		CLOAK = 2,
		WEAPON = 3,
		RING = 4,
		NECK_LACE = 5,
		PANTUFLE = 6,
		CLOVE = 7,
		MAX = 8,
	}
}
