/// <summary>
/// Event keys named UI_WINDOW_LIST by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum UI_WINDOW_LIST
{
    // The guild panels' open and close: the UI_Common.EventTooltip ids of the same names, which CommonMethod sends.
    OPEN_GUILD_ATTENDANCE = (int)UI_Common.EventTooltip.OPEN_GUILD_ATTENDANCE,
    CLOSE_GUILD_ATTENDANCE = (int)UI_Common.EventTooltip.CLOSE_GUILD_ATTENDANCE,
    OPEN_GUILD_INFO = (int)UI_Common.EventTooltip.OPEN_GUILD_INFO,
    CLOSE_GUILD_INFO = (int)UI_Common.EventTooltip.CLOSE_GUILD_INFO,
    OPEN_USER_INFO_DETAIL = (int)UI_Common.EventTooltip.OPEN_POPUP_USERINFO_DETAIL,
    CLOSE_USER_INFO_DETAIL = (int)UI_Common.EventTooltip.CLOSE_POPUP_USERINFO_DETAIL,
}
