/// <summary>
/// Event keys named GuildWarEvent by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum GuildWarEvent
{
    GUILD_WAR_STATUS_CHANGED = 543,
    GUILD_WAR_USER_COMBAT_START_END = 544,
}
