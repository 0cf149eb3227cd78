/*
 * Turns a guild info packet or an opponent guild packet into entity objects. Guild info fills the
 * guild record, your own member record, sub-leader ids, members, war units and war settings.
 * Opponent info fills only the guild record and members, and every other field keeps its empty
 * initial value.
 */
using System.Collections.Generic;
using MMO;

public class RES_GuildInfoDataContainer : RES_BASEEntity
{
	public RES_GuildEntity guildEntity = new RES_GuildEntity();

	public RES_GuildMemberEntity guildMemberEntity = new RES_GuildMemberEntity();

	public List<long> subLeaderUserIdx = new List<long>();

	public List<RES_GuildMemberEntity> guildMemberList = new List<RES_GuildMemberEntity>();

	public List<RES_GuildWarUnitEntity> guildWarUnitList = new List<RES_GuildWarUnitEntity>();

	public List<RES_GuildWarSettingEntity> guildWarSettingList = new List<RES_GuildWarSettingEntity>();

	public RES_GuildInfoDataContainer()
	{
	}

	public RES_GuildInfoDataContainer(Receive_Guild_Info info_)
	{
		guildEntity = new RES_GuildEntity(info_.m_GuildInfo);
		guildMemberEntity = new RES_GuildMemberEntity(info_.m_MyInfo);
		// The unchecked ulong-to-long cast wraps large ids: 2^63 becomes long.MinValue.
		subLeaderUserIdx = info_.m_listSubLeaders.ConvertAll((ulong x) => (long)x);
		guildMemberList = info_.m_listMembers.ConvertAll((CSPACKET_Guild_Member_Info x) => new RES_GuildMemberEntity(x));
		guildWarUnitList = info_.m_listGuildWarUnit.ConvertAll((CSPACKET_Guild_War_Unit x) => new RES_GuildWarUnitEntity(x));
		guildWarSettingList = info_.m_listGuildWarSetting.ConvertAll((CSPACKET_Guild_War_Setting x) => new RES_GuildWarSettingEntity(x));
	}

	public RES_GuildInfoDataContainer(Receive_Guild_Opponent_Info info_)
	{
		guildEntity = new RES_GuildEntity(info_.m_GuildDetailInfo);
		guildMemberList = info_.m_listMembers.ConvertAll((CSPACKET_Guild_Member_Info x) => new RES_GuildMemberEntity(x));
	}
}
