/// <summary>
/// Event keys named ObjState_Main by the screens that use them.
/// Numbers as InGameManager.InGameEvent's (main 11).
/// </summary>
public enum ObjState_Main
{
    GameObject = 11,
}
