/// <summary>
/// Grade of a member in the guild as the packets send it (grade_in_guild): the numbers of
/// GuildPosion and GuildData.GuildMemberGrade.
/// </summary>
public enum Packet_GrandInfo
{
    GRANDINFO_MEMBER = (int)GuildPosion.MEMBER,
    GRANDINFO_VICE_LEADER = (int)GuildPosion.SUBLEADER,
    GRANDINFO_LEADER = (int)GuildPosion.LEADER,
}
