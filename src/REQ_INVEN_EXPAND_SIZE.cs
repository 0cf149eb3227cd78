/// <summary>
/// Request under INVEN_EXPAND_SIZE carrying a single ExpandSize value.
/// </summary>
public class REQ_INVEN_EXPAND_SIZE : REQ_BASE
{
    public REQ_INVEN_EXPAND_SIZE()
    {
        cmd = WebCmd.INVEN_EXPAND_SIZE;
    }

    public int ExpandSize { get; set; }
}
