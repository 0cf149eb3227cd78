/// <summary>
/// State ids of UI_GuildManager's event state tree (see UI_GuildManager.CreateEventState) under
/// the names its panels use in SetEventFunc: 1 my-guild panel, 9 select-icon panel open,
/// 11 guild search panel, 16 bookmark (enjoy) search panel.
/// </summary>
public enum eEventUIGuildManager
{
	REFRESH_ALL_GUILD = 1,
	SELECTED_ICON = 9,
	REFRESH_GULID_SEARCH = 11,
	REFRESH_ENJOY_SEARCH = 16,
}
