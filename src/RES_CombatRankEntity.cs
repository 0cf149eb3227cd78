/*
 * One combat ranking row: the battle power row's fields plus a combat grade id, a combat score and
 * a free battle flag. The constructor starts the strings empty, the numbers at 0 and the flag
 * false.
 */
using System;

[Serializable]
public class RES_CombatRankEntity
{
    public string nick { get; set; }
    public string guildNick { get; set; }
    public long charIdx { get; set; }
    public int charType { get; set; }
    public int charLevel { get; set; }
    public int battlePower { get; set; }
    public int combatGradeId { get; set; }
    /// <summary>
    /// combatScore is long while battlePower is int, so scores beyond the int range fit here.
    /// </summary>
    public long combatScore { get; set; }
    public long rankNum { get; set; }
    public bool freeBattleCheck { get; set; }

    public RES_CombatRankEntity()
    {
        nick = string.Empty;
        guildNick = string.Empty;
        charIdx = 0;
        charType = 0;
        charLevel = 0;
        battlePower = 0;
        combatGradeId = 0;
        combatScore = 0;
        rankNum = 0;
        freeBattleCheck = false;
    }

    ~RES_CombatRankEntity()
    {
        nick = string.Empty;
        guildNick = string.Empty; ;
        charIdx = 0;
        charType = 0;
        charLevel = 0;
        battlePower = 0;
        combatGradeId = 0;
        combatScore = 0;
        rankNum = 0;
        freeBattleCheck = false;
    }
}
