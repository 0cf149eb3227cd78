/// <summary>
/// Sub keys under EVENT_TYPE.RESULT_ITEM_UPDATE; GET_ITEM_RESTORE is raised when a repaired item
/// comes back, with its unique id as param (the restore list's key: ET_OUTGAME, OE_REMOVE_RESTORE_ITEM).
/// </summary>
public enum ITEM_UPDATE_TYPE
{
    GET_ITEM_RESTORE = (int)EventManager.OutGameEvent.OE_REMOVE_RESTORE_ITEM,
}
