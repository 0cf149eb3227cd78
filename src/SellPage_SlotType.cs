/// <summary>
/// Sell page slot kinds 0 to 3, with ITEM_PARTS as the default.
/// </summary>
public enum SellPage_SlotType
{
	ITEM_PARTS = 0,
	ITEM_GRADE = 1,
	ITEM_SALE = 2,
	ITEM_EXP = 3
}
