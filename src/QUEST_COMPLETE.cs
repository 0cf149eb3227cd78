/// <summary>
/// Completion codes for daily, weekly and monthly quests, numbered 4 to 6.
/// </summary>
public enum QUEST_COMPLETE
{
	DAILY_COMPLETE = 4,
	WEEKLY_COMPLETE = 5,
	MONTHLY_COMPLETE = 6
}
