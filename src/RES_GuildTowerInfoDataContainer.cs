/*
 * Guild tower snapshot converted from Receive_Guild_Tower_Info: a grow target, war units, war
 * settings and a unit injection entry. The field initializers create empty objects first. The
 * constructor then replaces the target and injection entries and appends to the two lists.
 */
using System.Collections.Generic;
using MMO;

public class RES_GuildTowerInfoDataContainer : RES_BASEEntity
{
    public RES_GuildGrowTargetEntity guildGrowTargetEntity = new RES_GuildGrowTargetEntity();
    public List<RES_GuildWarUnitEntity> guildWarUnitList = new List<RES_GuildWarUnitEntity>();
    public List<RES_GuildWarSettingEntity> guildWarSettingList = new List<RES_GuildWarSettingEntity>();
    public RES_CharacterInjectionEntity characterInjectionEntity = new RES_CharacterInjectionEntity();

    public RES_GuildTowerInfoDataContainer(Receive_Guild_Tower_Info tower_info_)
    {
        guildGrowTargetEntity = new RES_GuildGrowTargetEntity(tower_info_.m_GuildGrowTarget);

        // Appends to the list made by the field initializer, so units keep packet order.
        for(int i = 0; i < tower_info_.m_listGuildWarUnit.Count; i++)
        {
            guildWarUnitList.Add(new RES_GuildWarUnitEntity(tower_info_.m_listGuildWarUnit[i]));
        }

        for (int i = 0; i < tower_info_.m_listGuildWarSetting.Count; i++)
        {
            guildWarSettingList.Add(new RES_GuildWarSettingEntity(tower_info_.m_listGuildWarSetting[i]));
        }

        characterInjectionEntity = new RES_CharacterInjectionEntity(tower_info_.m_GuildUnitInjection);
    }

}
