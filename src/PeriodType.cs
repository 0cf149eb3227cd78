/// <summary>
/// Period kinds NONE, DAILY and SEASON, with NONE as the zero default.
/// </summary>
public enum PeriodType
{
	NONE = 0,
	DAILY = 1,
	SEASON = 2
}
