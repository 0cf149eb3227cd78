/*
 * Response with the war start and end times and the current GuildWarState.
 */
using System;

[System.Serializable]
public class RES_GUILD_WAR_STATE : RES_BASE
{
    public RES_GUILD_WAR_STATE()
    { }

    public DateTime StartTime;
    public DateTime EndTime;
    public GuildWarState Status;
}
