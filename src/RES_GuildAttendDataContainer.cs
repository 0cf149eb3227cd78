/*
 * Wraps a guild attendance entity built from either an attendance info packet or a member
 * attendance packet.
 */
using MMO;

public class RES_GuildAttendDataContainer : RES_BASEEntity
{
	public RES_GuildAttendEntity guildAttendEntity = new RES_GuildAttendEntity();

	public RES_GuildAttendDataContainer(Receive_Guild_Attendance_Info info_)
	{
		guildAttendEntity = new RES_GuildAttendEntity(info_);
	}

	public RES_GuildAttendDataContainer(Receive_Guild_Member_Attendance info_)
	{
		guildAttendEntity = new RES_GuildAttendEntity(info_);
	}
}
