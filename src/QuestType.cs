/// <summary>
/// Quest categories; NONE is zero and is the default value.
/// </summary>
public enum QuestType
{
	NONE = 0,
	DAILY = 1,
	ACHIVEMENTS = 2,
	MMO = 3,
	SCROLL = 4,
	PARTY = 5,
	CHRONOSGATE = 6,
	WORLD = 7,
	GUILD = 8,
	// The first real kind: callers skip a type below it (NONE).
	NORMAL = DAILY
}
