/// <summary>
/// Shop kinds NONE, NORMAL and PACKAGE, with NONE as the zero default.
/// </summary>
public enum ShopType
{
	NONE = 0,
	NORMAL = 1,
	PACKAGE = 2
}
