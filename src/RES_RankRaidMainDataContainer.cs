/*
 * Raid ranking response with two lists, raid rank rows and top raid rank rows, both empty until
 * filled.
 */
using System.Collections.Generic;
using MMO;

public class RES_RankRaidMainDataContainer : RES_BASEEntity
{
    public List<RES_RaidRankEntity> raidRankList = new List<RES_RaidRankEntity>();
    public List<RES_RaidRankEntity> topRaidRankList = new List<RES_RaidRankEntity>();

    public RES_RankRaidMainDataContainer() { }

}
