/// <summary>
/// Common values shared with the server. eMonsterTypeServer is the monster type of a unit's
/// status (UnitData.monster_type), the numbers of MonsterType: MST_TYPE_BOSS 1.
/// </summary>
public static class GaldeNorCommon
{
    public enum eMonsterTypeServer
    {
        MST_TYPE_BOSS = (int)MonsterType.BOSS,
    }
}
