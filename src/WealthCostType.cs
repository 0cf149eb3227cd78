/// <summary>
/// Two extension cost codes with explicit values 51000001 and 51000002.
/// </summary>
public enum WealthCostType
{
	INVENTORY_EXTEND = 51000001,
	STORAGE_EXTEND = 51000002
}
