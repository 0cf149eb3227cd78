/*
 * Account snapshot response holding the nickname and account ID, the leader character, currency
 * and point balances, guild currencies, the character list, tutorial and first-login flags, and
 * attendance counters. Character starts as an empty list, and every other member keeps its default
 * until it is filled.
 */
using System.Collections.Generic;
using System;

[System.Serializable]
public class RES_INIT : RES_BASE
{
    public int LeaderCharater;

    public RES_INIT()
    {
        Character = new List<CharacterStatus>();
    }

    public string NickName { get; set; }
    public long AccountID { get; set; }
    public long Gold { get; set; }
    public long Crystal { get; set; }
    public long Cash { get; set; }
    public long pkGold { get; set; }
    public long MinePoint { get; set; }
    public long pkPoint { get; set; }
    public long Mileage { get; set; }
    public int GuildPoint { get; set; }
    public long GuildGold { get; set; }
    public long GuildSeal { get; set; }
    public long GuildContribution { get; set; }
    public List<CharacterStatus> Character { get; set; }
    public int tutorialPlay { get; set; }
    public bool firstLogin { get; set; }
    /// <summary>
    /// Both attendance counters are ushort, so they only hold values from 0 to 65535.
    /// </summary>
    public ushort attendNormal { get; set; }
    public ushort attendContinue { get; set; }
}
