/// <summary>
/// Explicit int codes for system post categories, with NONE as zero; values 23 to 34 and 36 have no
/// member, so casting them gives an unnamed enum value.
/// </summary>
public enum SystemPostType : int
{
	NONE = 0,
	REPEAT_DAILY_QUEST = 1,
	REPEAT_WEEKLY_QUEST = 2,
	REPEAT_MONTHLY_QUEST = 3,
	ACHIEVE_QUEST = 4,
	SCROLL_QUEST = 5,
	NEW_USER_ROLL = 6,
	NORMAR_USER_ROLL = 7,
	COMBACK_USER_ROLL = 8,
	EVENT_USER_ROLL = 9,
	RECEIVE_NOTE = 10,
	PUSH = 11,
	PACKAGE = 12,
	MONTHLY_GOODS = 13,
	LEVELUP_GOODS = 14,
	FESTIVAL = 15,
	LEVELUP_EVENT_10 = 16,
	LEVELUP_EVENT_15 = 17,
	LEVELUP_EVENT_20 = 18,
	LEVELUP_EVENT_25 = 19,
	LEVELUP_EVENT_30 = 20,
	GUILD_WITH_DRAW = 21,
	TUTORIAL_REWORD = 22,
	MISSION_PACKAGE = 35,
	GM = 37
}
