/// <summary>
/// Request under UNPACKAGE_GACHA carrying an open type and an item ID.
/// </summary>
public class REQ_UNPACKAGE_GACHA : REQ_BASE
{
    public REQ_UNPACKAGE_GACHA()
    {
        cmd = WebCmd.UNPACKAGE_GACHA;
    }

    public int OpenType { get; set; }
    public long ItemID { get; set; }
}
