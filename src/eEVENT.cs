/// <summary>
/// Event keys named eEVENT by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum eEVENT
{
    Support = 612,
}
