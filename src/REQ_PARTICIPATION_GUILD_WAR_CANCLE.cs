/*
 * Request with no payload beyond the PARTICIPATION_GUILD_WAR_CANCLE command.
 */
using UnityEngine;

public class REQ_PARTICIPATION_GUILD_WAR_CANCLE : REQ_BASE
{
    public REQ_PARTICIPATION_GUILD_WAR_CANCLE()
    {
        cmd = WebCmd.PARTICIPATION_GUILD_WAR_CANCLE;
    }
}
