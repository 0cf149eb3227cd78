/// <summary>
/// Event keys named GuildFieldEvent by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum GuildFieldEvent
{
    GUILD_DONATION = 178,    // as WorldMapLobby raises the guild donation's answer: (10, 178)
}
