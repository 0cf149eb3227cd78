/// <summary>
/// Event main keys named EventGroup by the in-game screens (passed without a cast).
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public static class EventGroup
{
    public const int InGame = 194;
}
