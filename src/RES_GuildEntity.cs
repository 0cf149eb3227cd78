/*
 * Holds the full state of one guild: its master, progress, funds, membership limits, texts, war
 * record, bonus and ranks. One constructor gives every property an empty value. The other copies a
 * CSPACKET_Guild_Detail_Info packet field by field, casting numeric fields to the int and long
 * types used here. Nothing here checks or links values, so consistency, such as memberCnt staying
 * within memberMaxCnt, comes only from the packet.
 */
using System;
using Newtonsoft.Json;



[Serializable]
public class RES_GuildEntity
{
    /// <summary>
    /// Strings start as string.Empty rather than null and dates as DateTime.MinValue, so a fresh
    /// instance can be displayed or compared without null checks.
    /// </summary>
    public RES_GuildEntity()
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
        guild_gold = 0;
        guild_seal = 0;
        memberCnt = 0;
        memberMaxCnt = 0;
        markId = 0;
        joinType = string.Empty;
        introduction = string.Empty;
        notice = string.Empty;
        warCnt = 0;
        warWinCnt = 0;
        warApplication = 0;
        growTargetMerc = 0;
        growTargetMercBoss = 0;
        growTargetTower = 0;
        battleIdx = 0;
        buffType = 0;
        buffValue = 0;
        buffExpDate = DateTime.MinValue;
        regDate = DateTime.MinValue;
        guildWarState = 0;
        expRank = 0;
        warRank = 0;
    }

    /// <summary>
    /// The explicit casts to int and long wrap instead of throwing when a value does not fit,
    /// unless the build turns on overflow checking. For example, an unsigned 3000000000 cast to int
    /// becomes -1294967296. point, buffExpDate and regDate are not assigned here, so they keep
    /// their defaults of 0 and DateTime.MinValue.
    /// </summary>
    public RES_GuildEntity(MMO.CSPACKET_Guild_Detail_Info guild_detail_info_)
    {
        guildIdx = (long)guild_detail_info_.guildIdx;
        masterUserIdx = (long)guild_detail_info_.masterUserIdx;
        masterUserNickname = guild_detail_info_.masterUserNickname;
        masterCharType = (int)guild_detail_info_.masterCharType;
        masterCharLevel = (int)guild_detail_info_.masterCharLevel;
        masterBattlePower = (int)guild_detail_info_.masterBattlePower;
        name = guild_detail_info_.name;
        exp = (long)guild_detail_info_.exp;
        level = (int)guild_detail_info_.level;
        guild_gold = (long)guild_detail_info_.guild_gold;
        guild_seal = (long)guild_detail_info_.guild_seal;
        memberCnt = (int)guild_detail_info_.memberCnt;
        memberMaxCnt = (int)guild_detail_info_.memberMaxCnt;
        markId = (int)guild_detail_info_.markId;
        joinType = guild_detail_info_.joinType;
        introduction = guild_detail_info_.introduction;
        notice = guild_detail_info_.notice;
        warCnt = (int)guild_detail_info_.warCnt;
        warWinCnt = (int)guild_detail_info_.warWinCnt;
        // No cast is used, so the packet value already converts implicitly to a byte.
        warApplication = guild_detail_info_.warApplication;
        growTargetMerc = (int)guild_detail_info_.growTargetMerc;
        growTargetMercBoss = (int)guild_detail_info_.growTargetMercBoss;
        growTargetTower = (int)guild_detail_info_.growTargetTower;
        battleIdx = (long)guild_detail_info_.battleIdx;
        buffType = (int)guild_detail_info_.buffType;
        buffValue = (int)guild_detail_info_.buffValue;
        // expRank and warRank are copied into UInt32 properties without a cast, so these values
        // cannot wrap on the way in.
        expRank = guild_detail_info_.expRank;
        warRank = guild_detail_info_.warRank;

        guildWarState = (int)guild_detail_info_.guildWarState;
    }

    /// <summary>
    /// The finalizer writes empty values back into most properties, as the parameterless
    /// constructor does, but leaves expRank and warRank as they are. It runs on the garbage
    /// collector's schedule, so other code cannot count on observing these values.
    /// </summary>
    ~RES_GuildEntity()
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
        guild_gold = 0;
        guild_seal = 0;
        memberCnt = 0;
        memberMaxCnt = 0;
        markId = 0;
        joinType = string.Empty;
        introduction = string.Empty;
        notice = string.Empty;
        warCnt = 0;
        warWinCnt = 0;
        warApplication = 0;
        growTargetMerc = 0;
        growTargetMercBoss = 0;
        growTargetTower = 0;
        battleIdx = 0;
        buffType = 0;
        buffValue = 0;
        buffExpDate = DateTime.MinValue;
        regDate = DateTime.MinValue;
        guildWarState = 0;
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
    public long guild_gold { get; set; }                                    // 길드 자금
    public long guild_seal { get; set; }                                    // 길드 인장
    public int memberCnt { get; set; }                                      // 길드원수
    public int memberMaxCnt { get; set; }                                   // 길드 맥스수
    public int markId { get; set; }                                         // 길드 엠블럼
    public string joinType { get; set; }                                    // 조건가입여부
    public string introduction { get; set; }                                // 길드 소개
    public string notice { get; set; }                                      // 길드 공지
    public int warCnt { get; set; }                                         // 전투 횟수
    public int warWinCnt { get; set; }                                      // 전투 승리 횟수
    public byte warApplication { get; set; }                                 // 길드전 신청 여부
    public int growTargetMerc { get; set; }                                 // 길드 성장 목표일반 몬스터
    public int growTargetMercBoss { get; set; }                             // 길드 성장 목표보스 몬스터
    public int growTargetTower { get; set; }                                // 길드 성장 목표탐색 몬스터
    public long battleIdx { get; set; }                                     // 길드 대전 고유 번호
    public int buffType { get; set; }                                       // 길드 보너스 타입
    public int buffValue { get; set; }                                      // 길드 보너스 값
    /// <summary>
    /// In the code shown, buffExpDate and regDate are only ever set to DateTime.MinValue, so any
    /// real value must be assigned by the caller.
    /// </summary>
    public DateTime buffExpDate { get; set; }                               // 길드 보너스 만료 일
    public DateTime regDate { get; set; }                                   // 가입일
    public int guildWarState { get; set; }                                  // 길드전 상태
    public UInt32 expRank { get; set; }                                     // 경험치 랭킹
    public UInt32 warRank { get; set; }                                     // 길드전 랭킹
}
