/// <summary>
/// Response with a matching flag and the resulting guild war state.
/// </summary>
[System.Serializable]
public class RES_PARTICIPATION_GUILD_WAR : RES_BASE
{
    public RES_PARTICIPATION_GUILD_WAR()
    {
    }

    public bool IsMatching { get; set; }
    public GuildWarState State { get; set; }
}
