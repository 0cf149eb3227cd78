/// <summary>
/// Event main keys named eEventKind by the player states.
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public enum eEventKind
{
    Character = 2038,
}
