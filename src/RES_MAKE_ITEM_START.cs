/// <summary>
/// Start-making request with a special flag, make ID and base ID; its response returns success plus
/// an equipment item and a SecretBook, both null until assigned.
/// </summary>
public class REQ_MAKE_ITEM_START : REQ_BASE
{
    public REQ_MAKE_ITEM_START()
    {
        cmd = WebCmd.MAKE_ITEM_START;
    }

    public bool IsSpecial {get; set;}
    public int MakeID {get; set;}
    public long BaseID {get; set;}
}

public class RES_MAKE_ITEM_START : RES_BASE
{
    public RES_MAKE_ITEM_START()
    {

    }
    
    public bool IsSuccess {get; set;}
    public BaseEquipItem ItemInfo{get; set;}
    public SecretBook BookItem{get; set;}
}
