/// <summary>
/// Event keys named EventSubscriber by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum EventSubscriber
{
    OPEN_GUILDINFO = 510,
    GUILD_WAR_INFO = 545,
    GUILD_TOWER_INFO = 546,
}
