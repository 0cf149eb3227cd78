/// <summary>
/// Quest mode NONE, SINGLE or MMO, where zero means NONE.
/// </summary>
public enum QuestModeType
{
	NONE = 0,
	SINGLE = 1,
	MMO = 2
}
