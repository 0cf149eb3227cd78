/// <summary>
/// Shop index sources NONE, TABLE and EVENT, where NONE is zero.
/// </summary>
public enum ShopIndexType
{
	NONE = 0,
	TABLE = 1,
	EVENT = 2
}
