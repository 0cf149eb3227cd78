/// <summary>
/// Base item kinds (BaseItem.Type) that are currencies rather than items: gold and cross, which a
/// direct-get popup leaves out. They sit outside the ProductType numbers.
/// </summary>
public enum BaseItemType
{
	GOLD = 100,
	CROSS = 101,
}
