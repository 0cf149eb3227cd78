/// <summary>
/// Item kinds and currencies the market rows compare against.
/// </summary>
public static class CommonEnums
{
	/// <summary>
	/// Item kind as GameItem.GetItemType_ProductType gives it, with the numbers of ProductType:
	/// equipment, consumables (upgrade item table), materials and skill books (secret book table).
	/// </summary>
	public enum eITEM_PRODUCTTYPE
	{
		EQUIP = 1,
		MATERIAL = 2,
		USE = 3,
		SKILL_BOOK = 7,
	}

	/// <summary>
	/// The two gem currencies, as wealth table keys (WealthType.Crystal and WealthType.Cash).
	/// </summary>
	public enum ePRODUCT_TYPE
	{
		GEMA = 50000002,
		INVEST_GEMA = 50000010,
	}
}
