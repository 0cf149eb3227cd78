/// <summary>
/// Party mode AUTO or MANUAL; AUTO is zero and so is the default.
/// </summary>
public enum PARTY_TYPE
{
	AUTO = 0,
	MANUAL = 1
}
