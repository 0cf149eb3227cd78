/// <summary>
/// Stat reset states NONE, IMPROVE_STAT and RESET, where zero is NONE.
/// </summary>
public enum RESET_STAT_STATE
{
	NONE = 0,
	IMPROVE_STAT = 1,
	RESET = 2
}
