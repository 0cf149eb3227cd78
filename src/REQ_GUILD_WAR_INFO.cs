/*
 * Request with no payload beyond its GUILD_WAR_INFO command.
 */
using UnityEngine;

public class REQ_GUILD_WAR_INFO : REQ_BASE
{
    public REQ_GUILD_WAR_INFO()
    {
        cmd = WebCmd.GUILD_WAR_INFO;
    }
}
