/// <summary>
/// Days of the week numbered like System.DayOfWeek, from Sunday at 0, with NONE placed after
/// Saturday at 7.
/// </summary>
public enum BossInfo_Day
{
	SUN = 0,
	MON = 1,
	TUE = 2,
	WED = 3,
	THU = 4,
	FRI = 5,
	SAT = 6,
	NONE = 7,
}
