/// <summary>
/// Quest repeat categories 0 to 9, with NONE as the zero default.
/// </summary>
public enum QuestRepeatType
{
	NONE = 0,
	EVENT = 1,
	MISSION_MAIN = 2,
	MISSION_SUB = 3,
	SCROLL_SINGLE = 4,
	SCROLL_PARTY = 5,
	CASTLE = 6,
	CLASS_CHANGE = 7,
	RENEWAL = 8,
	TUTORIAL = 9
}
