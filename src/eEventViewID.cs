/// <summary>
/// Event main keys named eEventViewID by the event board screens.
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public enum eEventViewID
{
    EventPanel = 2045,
}
