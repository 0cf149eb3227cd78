/*
 * Guild war participation state: the war state code, history, matching info and one battle info
 * container each for the player's guild and the opponent. The initializers create the history and
 * matching entities, and Initialize then fills them. Both battle containers are built from the
 * packet's My and Dest fields.
 */
using MMO;

public class RES_GuildWarParticipationInfoDataContainer
{
    public RES_GuildWarHistoryEntity guildWarHistoryEntity = new RES_GuildWarHistoryEntity();
    public RES_GuildWarMatchingInfoEntity guildWarMatchingInfoEntity = new RES_GuildWarMatchingInfoEntity();

    public int guildWarState;

    public RES_GuildWarBattleInfoDataContainer guildWarBattleInfoDataContainer;
    public RES_GuildWarBattleInfoDataContainer opponetGuildWarBattleInfoDataContainer;

    public RES_GuildWarParticipationInfoDataContainer(Receive_Guild_War_Participation_Info info_)
    {
        guildWarState = (int)info_.m_nGuildWarState;
        guildWarHistoryEntity.Initialize(info_.m_GuildWarHistory);
        guildWarMatchingInfoEntity.Initialize(info_.m_GuildWarMatchingInfo);

        guildWarBattleInfoDataContainer = new RES_GuildWarBattleInfoDataContainer(info_.m_MyGuildInfo, info_.m_listMyGuildMembers, info_.m_listMyGuildWarUnit, info_.m_listMyGuildWarSetting, info_.m_nMyMaxBattleCnt);
        opponetGuildWarBattleInfoDataContainer = new RES_GuildWarBattleInfoDataContainer(info_.m_DestGuildInfo, info_.m_listDestGuildMembers, info_.m_listDestGuildWarUnit, info_.m_listDestGuildWarSetting, info_.m_nDestMaxBattleCnt);
    }
}
