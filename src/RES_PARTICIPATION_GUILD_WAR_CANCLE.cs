/// <summary>
/// Response that carries only a GuildWarState.
/// </summary>
public class RES_PARTICIPATION_GUILD_WAR_CANCLE : RES_BASE
{
    public RES_PARTICIPATION_GUILD_WAR_CANCLE()
    {
    }

    public GuildWarState State { get; set; }
}
