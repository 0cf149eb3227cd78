/// <summary>
/// Quest categories; NONE is zero and is the default value.
/// </summary>
public enum QuestType
{
	NONE = 0,
	DAILY = 1,
	ACHIVEMENTS = 2,
	MMO = 3,
	SCROLL = 4
}
