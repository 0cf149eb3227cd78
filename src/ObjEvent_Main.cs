/// <summary>
/// Event keys named ObjEvent_Main by the screens that use them.
/// Numbers as InGameManager.InGameEvent's (main 11).
/// </summary>
public enum ObjEvent_Main
{
    SetSwapButtonVisible = 21,
    SetCurrentUnitInfoData = 23,
    SetSwapButtonActive = 22,
    SetProfile = 28,
    StartSwapMotion_UI = 20,
}
