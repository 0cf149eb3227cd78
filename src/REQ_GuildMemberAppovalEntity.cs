/*
 * Request payload that pairs a guild index with a user index, both 0 at first, and carries cmd and
 * seq from REQ_BASEEntity.
 */
using System;
using NEW_PACKET;

[Serializable]
public class REQ_GuildMemberAppovalEntity : REQ_BASEEntity
{
    public long guildIdx { get; set; }
    public long userIdx { get; set; }

    public REQ_GuildMemberAppovalEntity()
    {
        guildIdx = 0;
        userIdx = 0;
    }

    ~REQ_GuildMemberAppovalEntity()
    {
        guildIdx = 0;
        userIdx = 0;
    }
}
