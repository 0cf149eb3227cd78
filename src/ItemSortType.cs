/// <summary>
/// Sort keys for item lists; NONE is the zero default, and the TYPE_ keys run from 6 to 14.
/// </summary>
public enum ItemSortType
{
	NONE = 0,
	ID = 1,
	BASIC = 2,
	GRADE = 3,
	LEVEL = 4,
	AMOUNT = 5,
	TYPE_HEAD = 6,
	TYPE_ARMOR = 7,
	TYPE_HANDS = 8,
	TYPE_BOOTS = 9,
	TYPE_WEAPON = 10,
	TYPE_NECKLACE = 11,
	TYPE_RING = 12,
	TYPE_CLOAK = 13,
	TYPE_QUEST_SCROLL = 14
}
