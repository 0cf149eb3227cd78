/*
 * Holds a guild's profile and funds, with fewer fields than RES_GuildEntity, filled either with
 * empty values or from a CSPACKET_Guild_Info packet. Identifiers and counts are cast to long or
 * int. Funds and ranks keep unsigned 64-bit and 32-bit types and are copied without casts. The
 * class has no logic beyond these copies.
 */
using System;
using Newtonsoft.Json;



[Serializable]
public class RES_GuildInfoEntity
{
    /// <summary>
    /// warWinCnt is not set here, so it starts at the int default of 0 like the others.
    /// </summary>
    public RES_GuildInfoEntity()
    {
        guildIdx = 0;
        masterUserIdx = 0;
        masterUserNickname = string.Empty;
        masterCharType = 0;
        masterCharLevel = 0;
        masterBattlePower = 0;
        name = string.Empty;
        exp = 0;
        level = 0;
        point = 0;
        memberCnt = 0;
        memberMaxCnt = 0;
        markId = 0;
        joinType = string.Empty;
        introduction = string.Empty;
        notice = string.Empty;
        regDate = DateTime.MinValue;
        guild_gold = 0;
        guild_seal = 0;
        expRank = 0;
        warRank = 0;
    }

    /// <summary>
    /// point, warWinCnt and regDate are not taken from the packet and stay at 0, 0 and
    /// DateTime.MinValue. In an unchecked build, the casts to int and long wrap out-of-range values
    /// instead of throwing.
    /// </summary>
    public RES_GuildInfoEntity(MMO.CSPACKET_Guild_Info guild_info_)
    {
        guildIdx = (long)guild_info_.guildIdx;
        masterUserIdx = (long)guild_info_.masterUserIdx;
        masterUserNickname = guild_info_.masterUserNickname;
        masterCharType = (int)guild_info_.masterCharType;
        masterCharLevel = (int)guild_info_.masterCharLevel;
        masterBattlePower = (int)guild_info_.masterBattlePower;
        name = guild_info_.name;
        exp = (long)guild_info_.exp;
        level = (int)guild_info_.level;
        memberCnt = (int)guild_info_.memberCnt;
        memberMaxCnt = (int)guild_info_.memberMaxCnt;
        markId = (int)guild_info_.markId;
        joinType = guild_info_.joinType;
        introduction = guild_info_.introduction;
        notice = guild_info_.notice;

        // These are assigned without a cast into UInt64 properties. RES_GuildEntity stores gold
        // and seal as long, but here values above long.MaxValue are kept intact.
        guild_gold = guild_info_.guild_gold;
        guild_seal = guild_info_.guild_seal;

        expRank = guild_info_.expRank;
        warRank = guild_info_.warRank;
    }

    /// <summary>
    /// Clears every property back to the parameterless constructor's values except warWinCnt. The
    /// 0UL literals match the UInt64 type of guild_gold and guild_seal.
    /// </summary>
    ~RES_GuildInfoEntity()
    {
        guildIdx = 0;
        masterUserIdx = 0;
        masterUserNickname = string.Empty;
        masterCharType = 0;
        masterCharLevel = 0;
        masterBattlePower = 0;
        name = string.Empty;
        exp = 0;
        level = 0;
        point = 0;
        memberCnt = 0;
        memberMaxCnt = 0;
        markId = 0;
        joinType = string.Empty;
        introduction = string.Empty;
        notice = string.Empty;
        regDate = DateTime.MinValue;
        guild_gold = 0UL;
        guild_seal = 0UL;
        expRank = 0;
        warRank = 0;
    }

    public long guildIdx { get; set; }                                      // 길드 고유 번호
    public long masterUserIdx { get; set; }                                 // 길드 USER 고유 번호
    public string masterUserNickname { get; set; }                          // 길드 USER 닉네임
    public int masterCharType { get; set; }                                 // 하우스 용병이미지
    public int masterCharLevel { get; set; }                                // 하우스 용병레벨
    public int masterBattlePower { get; set; }                              // 파워미터
    public string name { get; set; }                                        // 길드 이름
    public long exp { get; set; }                                           // 경험치
    public int level { get; set; }                                          // 길드 레벨
    public long point { get; set; }                                         // 길드 포인트
    public int memberCnt { get; set; }                                      // 길드원수
    public int memberMaxCnt { get; set; }                                   // 길드 맥스수
    public int markId { get; set; }                                         // 길드 엠블럼
    public string joinType { get; set; }                                    // 조건가입여부
    public string introduction { get; set; }                                // 길드 소개
    public string notice { get; set; }                                      // 길드 공지
    public int warWinCnt { get; set; }                                      // 전투 승리 횟수
    public DateTime regDate { get; set; }                                   // 가입일
    public UInt64 guild_gold { get; set; }                                  // x100 단위유니언(길드 자금)
    public UInt64 guild_seal { get; set; }                                  // 인장(길드 자금)
    public UInt32 expRank { get; set; }                                     // 경험치 랭킹
    public UInt32 warRank { get; set; }                                     // 길드전 랭킹
}
