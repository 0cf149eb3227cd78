/// <summary>
/// Event sub keys of the player character, under eEventKind.Character.
/// Numbers as InGameManager's (main EventManager.Event.InGame, sub InGameManager.InGameEvent).
/// </summary>
public enum eCharacterEvent
{
    Damage = 8,    // InGameManager.InGameEvent.PlayerBeHit
    Death = 6,    // InGameManager.InGameEvent.PlayerDie
}
