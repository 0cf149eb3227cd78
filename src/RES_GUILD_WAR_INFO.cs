/*
 * Response describing both sides of a guild war. It holds the guild's own name, leader, mark,
 * members, points, defence status, guardians and towers, the opponent's matching fields, battle
 * counts, the members now in battle, and start and end times. The constructor creates the five
 * dictionaries empty, while Guardians, Towers, OpGuardians and OpTowers stay null until they are
 * set.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
[System.Serializable]
public class RES_GUILD_WAR_INFO : RES_BASE
{
    public RES_GUILD_WAR_INFO()
    {
        Members = new Dictionary<string, int[]>();
        DefenceStatus = new Dictionary<string, Dictionary<int, KeyValuePair<string, int[]>>>();
        OpeenentMembers = new Dictionary<string, int[]>();
        AttackStatus = new Dictionary<string, Dictionary<int, KeyValuePair<string, int[]>>>();
        NowBattleMem = new Dictionary<string,List<string>>();
    }

    public string GuildName { get; set; }
    public string GuildLeader { get; set; }
    public int GuildMarkID { get; set; }
    public Dictionary<string, int[]> Members { get; set; }
    public int GuildPoint { get; set; }
    public int FightPoint { get; set; }
    /// <summary>
    /// Shares its nested shape with AttackStatus: an outer string key, then an int key that maps to
    /// a string paired with an int array.
    /// </summary>
    public Dictionary<string, Dictionary<int, KeyValuePair<string, int[]>>> DefenceStatus { get; set; }
    public GuildWarState state { get; set; }
    public List<VInfo> Guardians { get; set; }
    public List<GWTowerInfo> Towers { get; set; }
    public int MyBattleCnt { get; set; }
    public int LimitBattleCnt { get; set; }
    public Dictionary<string, List<string>> NowBattleMem { get; set; }

    public string OppenentName { get; set; }
    public string OppenentLeader { get; set; }
    /// <summary>
    /// The opponent's mark is a string, unlike the guild's own int GuildMarkID.
    /// </summary>
    public string OpGuildMark { get; set; }
    public Dictionary<string, int[]> OpeenentMembers { get; set; }
    public int OpeenentPoint { get; set; }
    public int OpeenentFightPoint { get; set; }
    public Dictionary<string, Dictionary<int, KeyValuePair<string, int[]>>> AttackStatus { get; set; }
    public List<VInfo> OpGuardians { get; set; }
    public List<GWTowerInfo> OpTowers { get; set; }
    public DateTime StartTime { get; set; }
    public DateTime EndTime { get; set; }
}
