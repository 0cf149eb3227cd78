/// <summary>
/// Difficulty of a day dungeon (way of asceticism) stage; the selected difficulty runs from 1.
/// </summary>
public enum DAYDUNGEON_LEVEL
{
	DAYDUNGEON_LEVEL1 = 1,
	DAYDUNGEON_LEVEL2 = 2,
	DAYDUNGEON_LEVEL3 = 3,
	DAYDUNGEON_LEVEL4 = 4,
}
