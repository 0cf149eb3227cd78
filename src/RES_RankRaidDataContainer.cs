/*
 * Raid ranking response that holds only a list of raid rank rows, which starts empty.
 */
using System.Collections.Generic;
using MMO;

public class RES_RankRaidDataContainer : RES_BASEEntity
{
    public List<RES_RaidRankEntity> raidRankList = new List<RES_RaidRankEntity>();

    public RES_RankRaidDataContainer() { }

}
