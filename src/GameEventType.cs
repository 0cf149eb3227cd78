/// <summary>
/// Event keys named GameEventType by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum GameEventType
{
    UnityInformation = 554,
}
