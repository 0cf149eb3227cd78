/// <summary>
/// Event main keys named EventGroup by the in-game screens; InGame is EventManager.Event.InGame.
/// </summary>
public static class EventGroup
{
    public const int InGame = EventManager.Event.InGame;
}
