/// <summary>
/// Event keys named WorldinfoEventType by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum WorldinfoEventType
{
    POST_DELETE = 213,
    POST_LIST = 211,
    POST_READ = 212,
    POST_SEND_MESSAGE = 214,
    POST_RECEIVE = 210,
    MAIN_BLUEARROW_REFRESH = 457,
    SHOW_CHAR_NAME_CHANGE_POPUP = 458,
    UPDATE_BATTLE_PORWER = 459,
}
