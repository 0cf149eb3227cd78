/// <summary>
/// Base request holding the command, its cached string, platform, user id and sequence number;
/// setting cmd also updates cmdString.
/// </summary>
public class REQ_BASE
{
    protected WebCmd mCmd;
    public WebCmd cmd
    {
        get
        {
            return mCmd;
        }
        set
        {
            mCmd = value;
            cmdString = mCmd.ToString();
        }
    }
    public string cmdString;

    public string platform;
    public string userid;

    public int seq;
}
