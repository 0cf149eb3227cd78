/// <summary>
/// Event sub keys named eUIID: the screen a fade-out event is for.
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public enum eUIID
{
    MARKET = 2051,
}
