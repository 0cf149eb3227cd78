/// <summary>
/// Index of a default (bare) part in PlayerParts' part arrays, which are twice the four part
/// slots long: the defaults sit after the ItemKind slots, in the same order.
/// </summary>
public enum ePARTS_INDEX
{
	DEFAULT_HEAD = 4,
	DEFAULT_ARMOR = 5,
	DEFAULT_CLOAK = 6,
	DEFAULT_WEAPON = 7,
}
