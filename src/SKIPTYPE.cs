/// <summary>
/// Skip kinds NONE and LEVELUP; NONE is 0 and so is the default.
/// </summary>
public enum SKIPTYPE
{
	NONE = 0,
	LEVELUP = 1
}
