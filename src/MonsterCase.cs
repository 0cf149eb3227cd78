/// <summary>
/// Kind of a stage monster (TableDataStageMonsters.monster_type) as SpawnManager reads it: 2 a
/// boss (3 is a seal stone).
/// </summary>
public enum MonsterCase
{
    BOSS = 2,
}
