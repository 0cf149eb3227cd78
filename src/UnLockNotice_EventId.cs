/// <summary>
/// Event keys named UnLockNotice_EventId by the screens that use them.
/// The CommonEvent ids that CommonMethod sends the unlock and area name popups (UI_Common.EventTooltip's
/// OPEN_/CLOSE_UNLOCK, OPEN_/CLOSE_POPUP_AREANAME, OPEN_POPUP_FIELDNAME, OPEN_POPUP_MOVEFIELDSETTING).
/// </summary>
public enum UnLockNotice_EventId
{
    UnLockEvent_Close = UI_Common.CommonEvent.CloseUnLock,
    UnLockEvent_Open = UI_Common.CommonEvent.OpenUnLock,
    UnLockNotice_Open_AreaName = UI_Common.CommonEvent.OpenPopup_AreaName,
    UnLockNotice_Close_LoadingSceneClose = UI_Common.CommonEvent.ClosePopup_AreaName,
    UnLockNotice_Open_FieldName = UI_Common.CommonEvent.OpenPopup_FieldName,
    UnLockNotice_Move_FieldSetting = UI_Common.CommonEvent.MoveField_Init,
}
