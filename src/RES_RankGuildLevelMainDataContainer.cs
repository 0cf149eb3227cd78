/*
 * Guild level ranking response: one guild level rank entry plus a list of ranking rows, both
 * created on construction.
 */
using System.Collections.Generic;
using MMO;

public class RES_RankGuildLevelMainDataContainer : RES_BASEEntity
{
    public RES_GuildLevelRankEntity guildLevelRankEntity = new RES_GuildLevelRankEntity();
    public List<RES_GuildLevelRankEntity> guildLevelRankList = new List<RES_GuildLevelRankEntity>();

    public RES_RankGuildLevelMainDataContainer() { }
}
