/*
 * Wraps a guild-war status, meaning a state plus start and end dates, in one
 * RES_GuildWarStatusEntity. Both constructors, one for a Receive_Guild_War_Cheatkey packet and one
 * for a Receive_Guild_War_Status packet, copy the same three values from the packet's
 * m_GuildWarStatus.
 */
using System;
using Newtonsoft.Json;


public class RES_GuildWarStatusDataContainer
{
    /// <summary>
    /// The field initializer runs before either constructor body, so the constructors can assign
    /// into this object without a null check.
    /// </summary>
    public RES_GuildWarStatusEntity guildWarStatusEntity = new RES_GuildWarStatusEntity();

    public RES_GuildWarStatusDataContainer(MMO.Receive_Guild_War_Cheatkey cheat_key_)
    {
        guildWarStatusEntity.guildWarState = (int)cheat_key_.m_GuildWarStatus.guildWarState;
        // Seconds since the Unix epoch are added without a cast and give a DateTime of unspecified
        // Kind.
        guildWarStatusEntity.startDate = new DateTime(1970, 1, 1).AddSeconds(cheat_key_.m_GuildWarStatus.startDate);
        guildWarStatusEntity.endDate = new DateTime(1970, 1, 1).AddSeconds(cheat_key_.m_GuildWarStatus.endDate);
    }
    
    public RES_GuildWarStatusDataContainer(MMO.Receive_Guild_War_Status war_state_)
    {
        guildWarStatusEntity.guildWarState = (int)war_state_.m_GuildWarStatus.guildWarState;
        guildWarStatusEntity.startDate = new DateTime(1970, 1, 1).AddSeconds(war_state_.m_GuildWarStatus.startDate);
        guildWarStatusEntity.endDate = new DateTime(1970, 1, 1).AddSeconds(war_state_.m_GuildWarStatus.endDate);
    }
}

[Serializable]
public class RES_GuildWarStatusEntity
{
    public RES_GuildWarStatusEntity()
    {
        guildWarState = 0;
        startDate = DateTime.MinValue;
        endDate = DateTime.MinValue;
    }

    ~RES_GuildWarStatusEntity()
    {
        guildWarState = 0;
        startDate = DateTime.MinValue;
        endDate = DateTime.MinValue;
    }
    
    public int guildWarState { get; set; }
    public DateTime startDate { get; set; }
    public DateTime endDate { get; set; }
}
