/// <summary>
/// Stage start kinds 0 to 3, with NONE as the zero default.
/// </summary>
public enum StageStartType
{
	NONE = 0,
	STORYSTAGE = 1,
	HEROCOMBAT = 2,
	DAILYDUNGEON = 3
}
