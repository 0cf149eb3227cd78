/// <summary>
/// Four kinds numbered zero to three; the trailing comma is legal C#.
/// </summary>
public enum Transcendence_Type
{
	SELECT,
	OPTION,
	GEMSOCKET,
	ENCHANT,
}
