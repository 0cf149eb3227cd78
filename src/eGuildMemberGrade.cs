/// <summary>
/// Grade of a guild member, numbered as GuildPosion: member 0, manager (sub-leader) 1, master 2.
/// </summary>
public enum eGuildMemberGrade
{
	MEMBER = 0,
	MANAGER = 1,
	MASTER = 2,
}
