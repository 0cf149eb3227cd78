/// <summary>
/// Attend-roll-info request whose constructor sets cmd after the base constructor runs.
/// </summary>
public class REQ_ATTEND_ROLL_INFO : REQ_BASE
{
    public REQ_ATTEND_ROLL_INFO() : base()
    {
        cmd = WebCmd.REQUEST_ATTEND_ROLL_INFO;
    }
}
