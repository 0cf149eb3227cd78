/// <summary>
/// Event keys named UnLockNotice_EventId by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum UnLockNotice_EventId
{
    UnLockEvent_Close = 502,
    UnLockEvent_Open = 503,
    UnLockNotice_Open_AreaName = 504,
    UnLockNotice_Close_LoadingSceneClose = 505,
    UnLockNotice_Open_FieldName = 506,
    UnLockNotice_Move_FieldSetting = 507,
}
