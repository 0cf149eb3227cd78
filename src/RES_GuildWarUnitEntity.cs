/*
 * Holds one guild war unit's id, experience, level and type, either zeroed or copied from a
 * CSPACKET_Guild_War_Unit packet.
 */
using System;
using Newtonsoft.Json;



[Serializable]
public class RES_GuildWarUnitEntity
{
    public RES_GuildWarUnitEntity()
    {
        guildIdx = 0;
        warUnitId = 0;
        warUnitExp = 0;
        warUnitLevel = 0;
        warUnitType = 0;
    }

    /// <summary>
    /// guildIdx is not assigned here and stays 0, so the owning guild must be set separately when
    /// needed.
    /// </summary>
    public RES_GuildWarUnitEntity(MMO.CSPACKET_Guild_War_Unit war_unit_)
    {
        warUnitId = (int)war_unit_.warUnitId;
        warUnitExp = (int)war_unit_.warUnitExp;
        warUnitLevel = (int)war_unit_.warUnitLevel;
        warUnitType = (short)war_unit_.warUnitType;
    }

    ~RES_GuildWarUnitEntity()
    {
        guildIdx = 0;
        warUnitId = 0;
        warUnitExp = 0;
        warUnitLevel = 0;
        warUnitType = 0;
    }

    public long guildIdx { get; set; }
    public int warUnitId { get; set; }
    public int warUnitExp { get; set; }
    public int warUnitLevel { get; set; }
    public short warUnitType { get; set; }
}
