/// <summary>
/// Event main keys named eEventCategory outside EventManager (the sequence screen).
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public enum eEventCategory
{
    EVENT = 70,
}
