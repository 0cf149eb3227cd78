/*
 * Stage list request that sets the STAGELIST command and carries a token string.
 */
using LitJson;

public class REQ_STAGELIST : REQ_BASE
{
    public REQ_STAGELIST()
    {
        cmd = WebCmd.STAGELIST;
    }

	public string token;
}
