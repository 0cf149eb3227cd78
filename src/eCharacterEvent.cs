/// <summary>
/// Event sub keys of the player character, under eEventKind.Character.
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public enum eCharacterEvent
{
    Damage = 2039,
    Death = 2040,
}
