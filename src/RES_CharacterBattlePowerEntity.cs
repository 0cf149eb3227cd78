/*
 * One battle power ranking row: nickname, guild nickname, character index, type, level, power and
 * rank number. The constructor sets both strings to empty and every number to 0, so an unfilled
 * row reads as rank 0 with blank names.
 */
using System;

[Serializable]
public class RES_CharacterBattlePowerEntity
{
    public string nick { get; set; }
    public string guildNick { get; set; }
    public long charIdx { get; set; }
    public int charType { get; set; }
    public int charLevel { get; set; }  
    public int battlePower { get; set; }
    public long rankNum { get; set; }

    public RES_CharacterBattlePowerEntity()
    {
        nick = string.Empty;
        guildNick = string.Empty;
        charIdx = 0;
        charType = 0;
        charLevel = 0;
        battlePower = 0;
        rankNum = 0;
    }

    ~RES_CharacterBattlePowerEntity()
    {
        nick = string.Empty;
        guildNick = string.Empty;
        charIdx = 0;
        charType = 0;
        charLevel = 0;
        battlePower = 0;
        rankNum = 0;
    }
}
