/// <summary>
/// Shared values of the field. RANGE_TYPE is the kind of object an id belongs to, as
/// WorldMap_FieldManager.GetObjectIDType reports it (-1 for none); WorldMap_ChainArrow_Chain
/// compares the result with 0 for a player and 1 for a monster.
/// </summary>
public static class GlobalVariables
{
    public enum RANGE_TYPE
    {
        PLAYER = 0,
        MONSTER = 1,
        GADGET = 2,
        GIMMICK = 3,
    }
}
