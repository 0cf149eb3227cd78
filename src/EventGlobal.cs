/// <summary>
/// Event sub keys of the user info popup, under EventCacheKey.GLOBAL_ACTION.
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public enum EventGlobal
{
    GE_POPUP_USER_INFO_OPEN = UI_Common.CommonEvent.OpenPopup_UserInfo,
    GE_POPUP_USER_INFO_CLOSE = UI_Common.CommonEvent.ClosePopup_UserInfo,
}
