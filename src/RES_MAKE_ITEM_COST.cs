/*
 * Item-making request carrying make, base and type IDs under MAKE_ITEM_COST; the response returns
 * a success flag and a BaseItem.
 */
using UnityEngine;

public class REQ_MAKE_ITEM_COST : REQ_BASE
{
    public REQ_MAKE_ITEM_COST()
    {
        cmd = WebCmd.MAKE_ITEM_COST;
    }

    public int MakeID {get; set;}
    public int MakeBaseID {get; set;}
    public int BaseDataID {get; set;}
    public int BaseType {get; set;}
}

public class RES_MAKE_ITEM_COST : RES_BASE
{
    public RES_MAKE_ITEM_COST()
    {
        
    }
    public bool IsSuccess {get; set;}
    public BaseItem ItemInfo{get; set;}
}
