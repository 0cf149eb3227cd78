/// <summary>
/// Quest tabs; NONE is zero, then tabs 1 to 4.
/// </summary>
public enum QUEST_TAB
{
	NONE = 0,
	DAILY = 1,
	WEEKLY = 2,
	MONTHLY = 3,
	ACHIEVEMENTS = 4
}
