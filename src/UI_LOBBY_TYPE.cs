/// <summary>
/// Three lobby kinds numbered zero to two, PRIVATE being the default.
/// </summary>
public enum UI_LOBBY_TYPE : int
{
	PRIVATE,
	GUILD,
	MMO
}
