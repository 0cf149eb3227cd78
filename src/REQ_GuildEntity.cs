/*
 * Request payload that names a guild by index, with isMain starting at 1.
 */
using System;
using NEW_PACKET;

[Serializable]
public class REQ_GuildEntity : REQ_BASEEntity
{
    public long guildIdx { get; set; }
    public short isMain { get; set; }

    public REQ_GuildEntity()
    {
        guildIdx = 0;
        isMain = 1;
    }

    ~REQ_GuildEntity()
    {
        guildIdx = 0;
        isMain = 1;
    }

}
