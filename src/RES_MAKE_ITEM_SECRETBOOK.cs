/// <summary>
/// Secret book making request under MAKE_ITEM_SECRETBOOK with the same four ID fields as the equip
/// variant; the response returns a success flag and a SecretBook.
/// </summary>
public class REQ_MAKE_ITEM_SECRETBOOK : REQ_BASE
{
    public REQ_MAKE_ITEM_SECRETBOOK()
    {
        cmd = WebCmd.MAKE_ITEM_SECRETBOOK;
    }

    public int MakeID {get; set;}
    public int MakeBaseID {get; set;}
    public long BaseID {get; set;}
    public int BaseType {get; set;}
}

public class RES_MAKE_ITEM_SECRETBOOK : RES_BASE
{
    public RES_MAKE_ITEM_SECRETBOOK()
    {
        
    }
    public bool IsSuccess {get; set;}
    public SecretBook ItemInfo{get; set;}
}
