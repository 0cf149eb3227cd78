/// <summary>
/// Event keys named TimerEvent by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum TimerEvent
{
    SecondTimerEvent = 551,
}
