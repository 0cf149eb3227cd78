/*
 * Opponent guild view built from Receive_Guild_Opponent_Info: the detail info becomes a
 * RES_GuildEntity and each member a RES_GuildMemberEntity, in packet order.
 */
using System.Collections.Generic;
using MMO;

public class RES_GuildOpponentInfoDataContainer : RES_BASEEntity
{
    public RES_GuildEntity guildEntity = new RES_GuildEntity();

    public List<RES_GuildMemberEntity> guildMemberList = new List<RES_GuildMemberEntity>();

    public RES_GuildOpponentInfoDataContainer(Receive_Guild_Opponent_Info info_)
    {
        guildEntity = new RES_GuildEntity(info_.m_GuildDetailInfo);

        guildMemberList = info_.m_listMembers.ConvertAll<RES_GuildMemberEntity>(x => new RES_GuildMemberEntity(x));

    }
}
