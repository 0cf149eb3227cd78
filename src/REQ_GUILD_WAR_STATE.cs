/// <summary>
/// Request with no payload whose only setting is the GUILD_WAR_STATE command.
/// </summary>
public class REQ_GUILD_WAR_STATE : REQ_BASE
{
    public REQ_GUILD_WAR_STATE()
    {
        cmd = WebCmd.GUILD_WAR_STATE;
    }
}
