/// <summary>
/// Status view tabs DETAIL, SUB and ATTR, numbered 0 to 2.
/// </summary>
public enum StatusInfoViewTab
{
	DETAIL = 0,
	SUB = 1,
	ATTR = 2
}
