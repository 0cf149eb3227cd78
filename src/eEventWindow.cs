/// <summary>
/// Event sub keys under eEventType.WINDOW.
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public enum eEventWindow
{
    GUILD_MANAGER = 48,    // UI_GuildManager.GuildEvent.ClickedIconInSelectGuildIconPanel, which the guild screen hears
}
