/*
 * One side of a guild war: summary info, member summaries, war units, war settings and the maximum
 * battle count, each converted from its packet form. RES_GuildWarParticipationInfoDataContainer
 * builds one of these for its own guild and one for the opponent.
 */
using System.Collections.Generic;
using MMO;

public class RES_GuildWarBattleInfoDataContainer
{
    public RES_GuildInfoSummaryEntity guildInfoSummaryEntity = new RES_GuildInfoSummaryEntity();
    public List<RES_GuildMemberSummaryEntity> guildMemberSummaryList = new List<RES_GuildMemberSummaryEntity>();
    public List<RES_GuildWarUnitEntity> guildWarUnitList = new List<RES_GuildWarUnitEntity>();
    public List<RES_GuildWarSettingEntity> guildWarSettingList = new List<RES_GuildWarSettingEntity>();

    public int maxBattleCnt;

    public RES_GuildWarBattleInfoDataContainer(CSPACKET_Guild_Info_Summary guild_info_, List<CSPACKET_Guild_Member_Summary> lst_merber_summary_, List<CSPACKET_Guild_War_Unit> lst_war_unit_, List<CSPACKET_Guild_War_Setting> lst_war_setting_, uint max_battle_count_)
    {
        guildInfoSummaryEntity = new RES_GuildInfoSummaryEntity(guild_info_);
        // Each ConvertAll makes a new list with one entity per packet entry, in the same order,
        // and this replaces the empty list from the initializer.
        guildMemberSummaryList = lst_merber_summary_.ConvertAll<RES_GuildMemberSummaryEntity>(x => new RES_GuildMemberSummaryEntity(x));
        guildWarUnitList = lst_war_unit_.ConvertAll<RES_GuildWarUnitEntity>(x => new RES_GuildWarUnitEntity(x));
        guildWarSettingList = lst_war_setting_.ConvertAll<RES_GuildWarSettingEntity>(x => new RES_GuildWarSettingEntity(x));

        maxBattleCnt = (int)max_battle_count_;


    }
}
