/// <summary>
/// Content tutorial ids (TutorialManager.ContentDungeonTutorialStart): the callers pass 200 the
/// stage, 201 the way of asceticism, 204 PvE; the sealed memory dungeon takes 202, next free.
/// </summary>
public enum TUTORIAL_CONTENT_TYPE
{
    DUNGEON_SEALMEMORY = 202,
}
