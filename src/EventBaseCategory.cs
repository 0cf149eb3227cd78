/// <summary>
/// Event main keys named EventBaseCategory by the store screens (passed without a cast).
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public static class EventBaseCategory
{
    public const int InGameUI = 12;    // with EventSubType.UI_STORE: the store's buy event, EventManager.UIType.Store
}
