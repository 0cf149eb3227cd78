/// <summary>
/// Result item kinds; NONE is -1, so MAX, at 2, counts only NORMAL and ADD.
/// </summary>
public enum DUNGEON_RESULT_ITEM_TYPE
{
	NONE = -1,
	NORMAL = 0,
	ADD = 1,
	MAX = 2,
}
