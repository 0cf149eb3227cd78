/// <summary>
/// Event main keys named EVENT_TYPE outside EventManager: scene change, time effect and world buff results, item update results.
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public enum EVENT_TYPE
{
    EVENT_SCENE_CHANGE = 2053,
    TIME_EFFECT_RESULT = 2054,
    WORLDBUFF_RESULT = 2055,
    RESULT_ITEM_UPDATE = EventManager.EventType.ET_OUTGAME, // the restore box's buy-back: the key the restore list listens on (OE_REMOVE_RESTORE_ITEM)
}
