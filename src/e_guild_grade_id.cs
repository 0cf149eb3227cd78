/// <summary>
/// Grade of a guild member, numbered as GuildPosion: member 0, sub-leader 1, leader 2.
/// </summary>
public enum e_guild_grade_id
{
	GUILD_GRADE_MEMBER = 0,
	GUILD_GRADE_SUB_LEADER = 1,
	GUILD_GRADE_LEADER = 2,
}
