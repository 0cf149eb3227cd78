/// <summary>
/// Request that links a new platform account, set by type and identifier.
/// </summary>
public class REQ_LINK_USER_ACCOUNT : REQ_BASE
{

    public string NewPlatformType { get; set; }
    public string NewPlatformUID { get; set; }

    public REQ_LINK_USER_ACCOUNT()
    {
        cmd = WebCmd.REQUEST_LINK_USER_ACCOUNT;
    }
}
