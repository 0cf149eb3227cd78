/// <summary>
/// Open condition of a single dungeon (TableDataSingleDungeon.openType), as UI_SingleDungeon_Slot
/// reads it: 1 unlocks at a level (openValue), 2 after a quest (conditionQuest).
/// </summary>
public enum OPENTYPE
{
    UNLOCK = 1,
    QUEST = 2,
}
