/// <summary>
/// Enums of the quest info manager. questType holds TableDataQuestMMO.questType numbers, the ids
/// of QuestTitleType: the hunting kinds that count up to a full count (1 and 2, as PathGuideManager
/// treats them), level up 30, crafting 16, the scroll quests 203/204 and a capture tutorial in the
/// tutorial block after 111.
/// </summary>
public static class InfoManagerEnum
{
    public enum questType
    {
        MISSION = (int)QuestTitleType.BATTLE,
        SYSTEM = (int)QuestTitleType.MONSTER,
        INSPECTION = (int)QuestTitleType.CRAFT_ITEM,
        LEVEL_UP = (int)QuestTitleType.LEVELUP,
        TUTORIAL_CAPTURE_AI = 112,
        REGISTER_SCROLL_IN = (int)QuestTitleType.ScrollQuestUse,
        REGISTER_SCROLL_PARTY = (int)QuestTitleType.ScrollQuestComplete,
    }
}
