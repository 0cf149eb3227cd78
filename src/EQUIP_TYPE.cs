/// <summary>
/// Costume slots of a character, numbered as the equipment kinds (ItemKind): head, armor, cloak
/// and the right-hand weapon. MAX sizes the costume and costume-show arrays (4 entries, as the
/// packets carry them).
/// </summary>
public enum EQUIP_TYPE
{
	HEAD = 0,
	ARMOR = 1,
	CLOAK = 2,
	RHAND = 3,
	MAX = 4,
}
