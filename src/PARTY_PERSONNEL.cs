/// <summary>
/// Party headcount state NONE, BELOW or FULL, where zero means NONE.
/// </summary>
public enum PARTY_PERSONNEL
{
	NONE = 0,
	BELOW = 1,
	FULL = 2
}
