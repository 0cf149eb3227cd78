/// <summary>
/// Event keys named EventSubscriber by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum EventSubscriber
{
    OPEN_GUILDINFO = 5,    // the guild screen (EventManager.eEventLocalObject.GuildManager); sub key 0 opens it
    GUILD_WAR_INFO = EventType.GUILDWARLOBBY,    // the guild lobby's events (UI_GuildLobbyManager): sub key 2 is its war button (GuildLobbyEvent.ClickedGuildWarButton)
    GUILD_TOWER_INFO = (int)EventManager.eEventIndexer.UI3_GuildStrengthManagementPanel,    // the guild strength panel (UI_GuildStrengthManagementManager): sub key 0 opens it (GuildStrengthEvent.Open)
}
