/*
 * Battle start data for a guild war: war units and settings for both the player's guild and the
 * opposing one, plus the opponent's CharacterStatus. Each list is converted with ConvertAll from
 * the packet's My or Dest list, so list order follows the packet.
 */
using System.Collections.Generic;
using MMO;

public class RES_GuildWarBattleStartDataContainer
{
    public List<RES_GuildWarUnitEntity> guildWarUnitList = new List<RES_GuildWarUnitEntity>();
    public List<RES_GuildWarSettingEntity> guildWarSettingList = new List<RES_GuildWarSettingEntity>();

    public List<RES_GuildWarUnitEntity> opponentGuildWarUnitList = new List<RES_GuildWarUnitEntity>();
    public List<RES_GuildWarSettingEntity> opponentGuildWarSettingList = new List<RES_GuildWarSettingEntity>();

    public CharacterStatus opponentStatus;

    public RES_GuildWarBattleStartDataContainer(Receive_Guild_War_Battle_Start war_battle_start_)
    {
        guildWarUnitList = war_battle_start_.m_listMyGuildWarUnit.ConvertAll<RES_GuildWarUnitEntity>(x => new RES_GuildWarUnitEntity(x));
        guildWarSettingList = war_battle_start_.m_listMyGuildWarSetting.ConvertAll<RES_GuildWarSettingEntity>(x => new RES_GuildWarSettingEntity(x));

        // The Dest lists feed the opponent fields; swapping them with the My lists would show the
        // player's own layout as the enemy's.
        opponentGuildWarUnitList = war_battle_start_.m_listDestGuildWarUnit.ConvertAll<RES_GuildWarUnitEntity>(x => new RES_GuildWarUnitEntity(x));
        opponentGuildWarSettingList = war_battle_start_.m_listDestGuildWarSetting.ConvertAll<RES_GuildWarSettingEntity>(x => new RES_GuildWarSettingEntity(x));

        opponentStatus = new CharacterStatus(war_battle_start_.m_destInfo);
    }
}
