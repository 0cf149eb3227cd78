/// <summary>
/// Event keys named GuildWarEvent by the screens that use them.
/// As WorldMapLobby raises them, under FSMState.GuildWar (8).
/// </summary>
public enum GuildWarEvent
{
    GUILD_WAR_STATUS_CHANGED = 7,
    GUILD_WAR_USER_COMBAT_START_END = 39,
}
