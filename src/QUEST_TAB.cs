/// <summary>
/// Quest tabs 0 to 11; each group tab is its base tab plus 4, for example WEEKLY is 2 and
/// WEEKLY_GROUP is 6.
/// </summary>
public enum QUEST_TAB
{
	NONE = 0,
	DAILY = 1,
	WEEKLY = 2,
	MONTHLY = 3,
	ACHIEVEMENTS = 4,
	DAILY_GROUP = 5,
	WEEKLY_GROUP = 6,
	MONTHLY_GROUP = 7,
	MAIN = 8,
	SUB = 9,
	NOT_ACCEPTED = 10,
	SCROLL = 11
}
