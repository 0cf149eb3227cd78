/// <summary>
/// Event keys named GAME_FUNCTION by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum GAME_FUNCTION
{
    GUILD = 5,    // the guild screen (EventManager.eEventLocalObject.GuildManager): only its check boxes name it
    GUILD_LOBBY = EventType.GUILDWARLOBBY,    // the guild lobby's events (UI_GuildLobbyManager), which its panels name
}
