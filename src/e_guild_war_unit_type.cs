/// <summary>
/// Kind of a guild war unit or setting entry (warUnitType, type), numbered as GuildStrengthType:
/// general 1, tower 2, mercenary 3.
/// </summary>
public enum e_guild_war_unit_type
{
	e_GUILD_WAR_UNIT_TYPE_GENERAL = 1,
	e_GUILD_WAR_UNIT_TYPE_TOWER = 2,
	e_GUILD_WAR_UNIT_TYPE_MERCENARY = 3,
}
