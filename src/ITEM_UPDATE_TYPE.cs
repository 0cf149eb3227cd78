/// <summary>
/// Sub keys under EVENT_TYPE.RESULT_ITEM_UPDATE; GET_ITEM_RESTORE is raised when a repaired item
/// comes back, with its unique id as param. No other key uses this main key.
/// </summary>
public enum ITEM_UPDATE_TYPE
{
    GET_ITEM_RESTORE = 908,
}
