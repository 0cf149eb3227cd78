/// <summary>
/// Event main keys named eEventKind by the player states.
/// Numbers as InGameManager's (main EventManager.Event.InGame, sub InGameManager.InGameEvent).
/// </summary>
public enum eEventKind
{
    Character = 11,    // EventManager.Event.InGame
}
