/// <summary>
/// Daily dungeon kinds, with NONE at zero followed by defence and annihilation.
/// </summary>
public enum DailyDungeonType
{
    NONE = 0,
    DEFENCE = 1,
    ANNIHILATION = 2,
}
