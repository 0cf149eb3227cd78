/// <summary>
/// Request with no fields that only sets its command to GUILD_TOWER_INFO.
/// </summary>
public class REQ_GUILD_TOWER_INFO : REQ_BASE
{
    public REQ_GUILD_TOWER_INFO()
    {
        cmd = WebCmd.GUILD_TOWER_INFO;
    }
}
