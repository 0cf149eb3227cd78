/*
 * Holds one slot of a guild's war setup, with a slot number, unit type and unit id, either zeroed
 * or copied from a CSPACKET_Guild_War_Setting packet.
 */
using System;
using Newtonsoft.Json;



[Serializable]
public class RES_GuildWarSettingEntity
{
    /// <summary>
    /// type is stored as a short, so compare through a cast, e.g. type ==
    /// (short)EWarUnitType.TOWER_UNIT_TYPE for 2.
    /// </summary>
    public enum EWarUnitType { GUARDIAN_UNIT_TYPE = 1, TOWER_UNIT_TYPE = 2, MERCENARY_UNIT_TYPE = 3 }  // as e_guild_war_unit_type

    public RES_GuildWarSettingEntity()
    {
        guildIdx = 0;
        slot = 0;
        type = 0;
        id = 0;
        level = 0;
    }

    /// <summary>
    /// guildIdx is set to 0 and level is never assigned, so both read 0 after this constructor.
    /// </summary>
    public RES_GuildWarSettingEntity(MMO.CSPACKET_Guild_War_Setting war_setting_)
    {
        guildIdx = 0;
        slot = (short)war_setting_.slot;
        type = (short)war_setting_.type;
        id = (int)war_setting_.id;
    }

    ~RES_GuildWarSettingEntity()
    {
        guildIdx = 0;
        slot = 0;
        type = 0;
        id = 0;
    }

    public long guildIdx { get; set; }
    public short slot { get; set; }
    public short type { get; set; }
    public int id { get; set; }
    public int level { get; set; }
}
