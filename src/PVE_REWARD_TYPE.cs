/// <summary>
/// Internal reward periods, from LEVEL_UP (0) through SEASON (3).
/// </summary>
internal enum PVE_REWARD_TYPE
{
	LEVEL_UP = 0,
	DAY = 1,
	WEEK = 2,
	SEASON = 3
}
