/// <summary>
/// Kind of a guild war setting sent to the server, numbered as GuildStrengthType: general 1,
/// tower 2, allocated soldier 3.
/// </summary>
public enum eGuildStrengthType
{
	GENERAL = 1,
	TOWER = 2,
	ALLOCATED_SOLDIER = 3,
}
