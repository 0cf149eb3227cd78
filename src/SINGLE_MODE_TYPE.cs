/// <summary>
/// Single-play modes 0 to 5, with NONE as the zero default.
/// </summary>
public enum SINGLE_MODE_TYPE
{
	NONE = 0,
	ADEVENTURE = 1,
	SEALSTONE = 2,
	PERFORM = 3,
	INFERNO = 4,
	MUTU = 5
}
