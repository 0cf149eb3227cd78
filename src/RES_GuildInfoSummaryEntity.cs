/*
 * Holds a short form of a guild: its key, name, emblem, master's nickname, character type and
 * level, and a bot flag. It is either zeroed or copied from a CSPACKET_Guild_Info_Summary packet.
 */
using System;
using Newtonsoft.Json;



[Serializable]
public class RES_GuildInfoSummaryEntity
{
    public RES_GuildInfoSummaryEntity()
    {
        guildIdx = 0;
        name = string.Empty;
        markId = 0;
        masterUserNickname = string.Empty;
        masterCharType = 0;
        masterCharLevel = 0;
        botType = 0;
    }

    /// <summary>
    /// Copies all seven properties, so unlike the larger guild entities nothing is left at a
    /// default. botType is narrowed to short, and with the default unchecked conversion an
    /// out-of-range value would wrap rather than throw.
    /// </summary>
    public RES_GuildInfoSummaryEntity(MMO.CSPACKET_Guild_Info_Summary info_)
    {
        guildIdx = (long)info_.guildIdx;
        name = info_.name;
        markId = (int)info_.markId;
        masterUserNickname = info_.masterUserNickname;
        masterCharType = (int)info_.masterCharType;
        masterCharLevel = (int)info_.masterCharLevel;
        botType = (short)info_.botType;
    }

    ~RES_GuildInfoSummaryEntity()
    {
        guildIdx = 0;
        name = string.Empty;
        markId = 0;
        masterUserNickname = string.Empty;
        masterCharType = 0;
        masterCharLevel = 0;
        botType = 0;
    }

    public long guildIdx { get; set; }                                      // 길드 고유 번호
    public string name { get; set; }                                        // 길드 이름
    public int markId { get; set; }                                         // 길드 엠블럼
    public string masterUserNickname { get; set; }                          // 길드 USER 닉네임
    public int masterCharType { get; set; }                                 // 하우스 용병이미지
    public int masterCharLevel { get; set; }                                // 하우스 용병레벨
    public short botType { get; set; }                                      // 0 : real, 1 : bot
}
