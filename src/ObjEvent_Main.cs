/// <summary>
/// Event keys named ObjEvent_Main by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum ObjEvent_Main
{
    SetSwapButtonVisible = 598,
    SetCurrentUnitInfoData = 599,
    SetSwapButtonActive = 600,
    SetProfile = 601,
    StartSwapMotion_UI = 602,
}
