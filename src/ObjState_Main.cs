/// <summary>
/// Event keys named ObjState_Main by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum ObjState_Main
{
    GameObject = 597,
}
