/// <summary>
/// NPC status values 0 to 5, with NONE as the zero default.
/// </summary>
public enum NPC_STATUS
{
	NONE = 0,
	QUEST_SUGGEST = 1,
	QUEST_REWARD = 2,
	SUGGEST = 3,
	WAIT = 4,
	ONGOING = 5
}
