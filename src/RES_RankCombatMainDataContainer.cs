/*
 * Combat ranking response: a single combat rank entry beside a list of rank rows, both created
 * empty.
 */
using System.Collections.Generic;
using MMO;

public class RES_RankCombatMainDataContainer : RES_BASEEntity
{
    public RES_CombatRankEntity combatRankEntity = new RES_CombatRankEntity();
    public List<RES_CombatRankEntity> combatRankList = new List<RES_CombatRankEntity>();

    public RES_RankCombatMainDataContainer() { }
}
