/// <summary>
/// Item-making request under MAKE_ITEM_EQUIP, taking a long BaseID where the cost variant takes an
/// int BaseDataID.
/// </summary>
public class REQ_MAKE_ITEM_EQUIP : REQ_BASE
{
    public REQ_MAKE_ITEM_EQUIP()
    {
        cmd = WebCmd.MAKE_ITEM_EQUIP;
    }

    public int MakeID {get; set;}
    public int MakeBaseID {get; set;}
    public long BaseID {get; set;}
    public int BaseType {get; set;}
}

/// <summary>
/// Response returning a success flag and a BaseEquipItem.
/// </summary>
public class RES_MAKE_ITEM_EQUIP : RES_BASE
{
    public RES_MAKE_ITEM_EQUIP()
    {
        
    }
    public bool IsSuccess {get; set;}
    public BaseEquipItem ItemInfo{get; set;}
}
