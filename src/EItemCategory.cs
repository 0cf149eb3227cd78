/// <summary>
/// Kind of a quest grade reward entry, numbered as E_ITEM_TYPE, which the reward slots read:
/// currency (wealth) 0, purchase item 1, whose id is converted to a base item code.
/// </summary>
public enum EItemCategory
{
	CURRENCY = 0,
	PURCHASE = 1,
}
