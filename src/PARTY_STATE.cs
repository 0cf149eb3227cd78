/// <summary>
/// Party search states, where NONE and NONE_HALFWAY are the distinct values 0 and 1.
/// </summary>
public enum PARTY_STATE
{
	NONE = 0,
	NONE_HALFWAY = 1,
	SEARCHING = 2,
	PAUSE = 3
}
