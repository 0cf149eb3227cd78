/*
 * Request under PARTICIPATION_GUILD_WAR carrying a list of entry member strings.
 */
using System.Collections.Generic;

public class REQ_PARTICIPATION_GUILD_WAR : REQ_BASE
{
    public REQ_PARTICIPATION_GUILD_WAR()
    {
        cmd = WebCmd.PARTICIPATION_GUILD_WAR;
    }
    public List<string> EntryMember { get; set; }
}
