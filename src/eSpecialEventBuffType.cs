/// <summary>
/// Special event buffs (rows of the world buff special table, by buff id) that show the shop event
/// notice: the lotto and the party buff.
/// </summary>
public enum eSpecialEventBuffType
{
	Lotto = 1,
	Party = 2,
}
