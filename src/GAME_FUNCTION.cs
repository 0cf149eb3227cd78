/// <summary>
/// Event keys named GAME_FUNCTION by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum GAME_FUNCTION
{
    GUILD = 455,
    GUILD_LOBBY = 456,
}
