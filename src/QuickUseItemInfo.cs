/// <summary>
/// Serializable quick-use entry holding an item id, an item type and a quick-use flag.
/// </summary>
[System.Serializable]
public class QuickUseItemInfo
{
	public QuickUseItemInfo() { }
	/// <summary>
	/// Arguments go in order into ItemID, Type and QUseType.
	/// </summary>
	public QuickUseItemInfo(int _itemID, int _type, short _quseType)
	{
		ItemID = _itemID;
		Type = _type;
		QUseType = _quseType;
	}

	/// <summary>
	/// Copies all three properties; quickUse must not be null.
	/// </summary>
	public QuickUseItemInfo(QuickUseItemInfo quickUse)
	{
		ItemID = quickUse.ItemID;
		Type = quickUse.Type;
		QUseType = quickUse.QUseType;
	}

	public int ItemID { get; set; }				// 아이템 ID

	public int Type { get; set; }				// 아이템 타입

	public short QUseType { get; set; }			// 즉시사용 활성화 여부
}
