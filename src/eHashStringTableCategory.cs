/// <summary>
/// Event main keys of the in-game result and pause screens.
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public enum eHashStringTableCategory
{
    COMMON = 547,
}
