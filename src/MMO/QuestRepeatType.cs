namespace MMO
{
    /// <summary>
    /// Repeat type of a scroll quest as the server numbers it (TableDataQuestScroll.repeatType):
    /// the scroll kinds of the global QuestRepeatType, 4 the single (collect) scroll and 5 the
    /// party (battle) scroll.
    /// </summary>
    public enum QuestRepeatType
    {
        TYPE_SCROLL_COLLECT = (int)global::QuestRepeatType.SCROLL_SINGLE,
        TYPE_SCROLL_BATTLE = (int)global::QuestRepeatType.SCROLL_PARTY,
    }
}
