/// <summary>
/// Request carrying a token ID under the INVENTORY_INFO command.
/// </summary>
public class REQ_INVENTORY_INFO : REQ_BASE
{
    public string TokenID;
    public REQ_INVENTORY_INFO()
    {
        cmd = WebCmd.INVENTORY_INFO;
    }

}
