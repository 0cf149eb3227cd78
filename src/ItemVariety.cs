/// <summary>
/// Item variety codes 0 to 3, with NONE as the zero default.
/// </summary>
public enum ItemVariety
{
	NONE = 0,
	NORMAL = 1,
	LEVLE = 2,
	SELL = 3
}
