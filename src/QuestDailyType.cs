/// <summary>
/// Daily quest kinds with gaps, so the values 2 to 4 and 9 to 12 name no member.
/// </summary>
public enum QuestDailyType
{
	ADVENTURE = 1,
	MUTU = 5,
	STONE = 6,
	PERFORM = 7,
	INFERNO = 8,
	CHARACTER_LEVEL = 13
}
