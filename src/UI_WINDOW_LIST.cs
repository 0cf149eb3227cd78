/// <summary>
/// Event keys named UI_WINDOW_LIST by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum UI_WINDOW_LIST
{
    OPEN_GUILD_ATTENDANCE = 508,
    CLOSE_GUILD_ATTENDANCE = 509,
    OPEN_GUILD_INFO = 510,
    CLOSE_GUILD_INFO = 511,
    OPEN_USER_INFO_DETAIL = 512,
    CLOSE_USER_INFO_DETAIL = 513,
}
