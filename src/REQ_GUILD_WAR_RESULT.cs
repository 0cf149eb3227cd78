/// <summary>
/// Request with no payload whose only setting is the GUILD_WAR_RESULT command.
/// </summary>
public class REQ_GUILD_WAR_RESULT : REQ_BASE
{
    public REQ_GUILD_WAR_RESULT()
    {
        cmd = WebCmd.GUILD_WAR_RESULT;
    }


}
