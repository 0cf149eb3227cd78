/*
 * Decodes two guild records sent by the server. One is a shorter guild info; the other is a fuller
 * detail record that adds a war count, growth targets, a battle index, buff data and a war state.
 * Both constructors read fields one after another through a ref cursor, so the statement order is
 * the wire layout. The caller's startPoint ends up wherever reading stopped. Strings have variable
 * length, so no field after the first string sits at a fixed offset, and inserting, removing or
 * reordering a read shifts every later field.
 */
using UnityEngine;

namespace MMO
{
    /// <summary>
    /// Shorter guild record whose read order differs from CSPACKET_Guild_Detail_Info, so the two
    /// layouts are not interchangeable even where their fields match.
    /// </summary>
    public struct CSPACKET_Guild_Info
    {
        public ulong guildIdx;                      // 길드-서버 인덱스
        public ulong masterUserIdx;                 // 길드장-서버 인덱스
        public string masterUserNickname;           // 길드장 닉네임
        public uint masterCharType;                 // 길드장 캐릭터 타입
        public uint masterCharLevel;                // 길드장 레벨
        public uint masterBattlePower;              // 길드장 전투력  
        public string name;                         // 길드 이름
        public ulong totalExp;                      // 길드 전체 경험치
        public ulong exp;                           // 길드 경험치
        public uint level;                          // 길드 레벨
        public ulong guild_gold;                    // 길드 골드
        public ulong guild_seal;                    // 길드 인장
        public uint memberCnt;                      // 길드원 수
        public uint memberMaxCnt;                   // 길드 최대 수용인원
        public uint markId;                         // 길드 엠블럼    
        public string joinType;                     // 가입 타입
        public string introduction;                 // 길드 소개
        public string notice;                       // 길드 공지
        public uint warWinCnt;                      // 총 승리 수
        public byte warApplication;                 // 길드전 참가타입
        public uint expRank;                        // 경험치 랭킹
        public uint warRank;                        // 전쟁 랭킹
        public ulong regDate;                       // 등록일(시간)

        /// <summary>
        /// The nickname, name, joinType, introduction and notice fields have variable length; every
        /// other field takes the width of its declared type.
        /// </summary>
        public CSPACKET_Guild_Info(ref uint startPoint, byte[] _bytes)
        {
            guildIdx = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            masterUserIdx = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            masterUserNickname = Packet_Encoder.GetString(ref startPoint, _bytes);
            masterCharType = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            masterCharLevel = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            masterBattlePower = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            name = Packet_Encoder.GetString(ref startPoint, _bytes);
            totalExp = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            exp = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            level = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            guild_gold = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            guild_seal = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            memberCnt = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            memberMaxCnt = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            markId = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            joinType = Packet_Encoder.GetString(ref startPoint, _bytes);
            introduction = Packet_Encoder.GetString(ref startPoint, _bytes);
            notice = Packet_Encoder.GetString(ref startPoint, _bytes);
            warWinCnt = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            // warApplication takes one byte on the wire; reading it as a wider type would shift
            // expRank, warRank and regDate.
            warApplication = Packet_Encoder.GetByte(ref startPoint, _bytes);
            // Here the two ranks follow the war fields, while the detail record reads them right
            // after level.
            expRank = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            warRank = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            regDate = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
        }
    }

    /// <summary>
    /// Fuller guild record that holds every field of CSPACKET_Guild_Info plus warCnt, three growth
    /// targets, battleIdx, three buff fields and guildWarState, in its own order.
    /// </summary>
    public struct CSPACKET_Guild_Detail_Info
    {
        public ulong guildIdx;                      // 길드-서버 인덱스
        public ulong masterUserIdx;                 // 길드장-서버 인덱스
        public string masterUserNickname;           // 길드장 닉네임
        public uint masterCharType;                 // 길드장 캐릭터 타입
        public uint masterCharLevel;                // 길드장 레벨
        public uint masterBattlePower;              // 길드장 전투력
        public string name;                         // 길드 이름
        public ulong totalExp;                      // 길드 전체 경험치
        public ulong exp;                           // 길드 경험치
        public uint level;                          // 길드 레벨
        public uint expRank;                        // 경험치 랭킹
        public uint warRank;                        // 전쟁 랭킹
        public ulong guild_gold;                    // 길드 골드
        public ulong guild_seal;                    // 길드 인장
        public uint memberCnt;                      // 길드원 수
        public uint memberMaxCnt;                   // 길드 최대 수용인원
        public uint markId;                         // 길드 엠블럼    
        public string joinType;                     // 가입 타입
        public string introduction;                 // 길드 소개
        public string notice;                       // 길드 공지
        public uint warCnt;                         // 참여 횟수
        public uint warWinCnt;                      // 총 승리 수
        public byte warApplication;                 // 길드전 참가타입
        public uint growTargetMerc;                 // 성장 목표 - 길드전
        public uint growTargetMercBoss;             // 성장 목표 - 원정대
        public uint growTargetTower;                // 성장 목표 - 무한의 탑
        public ulong battleIdx;                     // 길드 전쟁 인덱스
        public uint buffType;                       // 길드 버프 타입
        public uint buffValue;                      // 길드 버프 값
        public ulong buffExpDate;                   // 길드 버프 기간
        public ulong regDate;                       // 등록일(시간)
        public uint guildWarState;                  // 길드전 상황

        /// <summary>
        /// The field declarations above follow the same order as the reads below, so they can serve
        /// as a map of the wire layout.
        /// </summary>
        public CSPACKET_Guild_Detail_Info(ref uint startPoint, byte[] _bytes)
        {
            guildIdx = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            masterUserIdx = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            masterUserNickname = Packet_Encoder.GetString(ref startPoint, _bytes);
            masterCharType = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            masterCharLevel = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            masterBattlePower = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            name = Packet_Encoder.GetString(ref startPoint, _bytes);
            totalExp = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            exp = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            level = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            // In this record expRank and warRank come directly after level, unlike in
            // CSPACKET_Guild_Info.
            expRank = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            warRank = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            guild_gold = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            guild_seal = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            memberCnt = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            memberMaxCnt = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            markId = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            joinType = Packet_Encoder.GetString(ref startPoint, _bytes);
            introduction = Packet_Encoder.GetString(ref startPoint, _bytes);
            notice = Packet_Encoder.GetString(ref startPoint, _bytes);
            // warCnt is read before warWinCnt; both are 4-byte counts.
            warCnt = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            warWinCnt = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            // A single byte, as in CSPACKET_Guild_Info.
            warApplication = Packet_Encoder.GetByte(ref startPoint, _bytes);
            // The three growth targets come in the same order as in CSPACKET_Guild_Grow_Target:
            // guild war, expedition, then infinite tower.
            growTargetMerc = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            growTargetMercBoss = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            growTargetTower = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            // battleIdx is 8 bytes, the same width as battleIdx in
            // CSPACKET_Guild_War_Matching_Info.
            battleIdx = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            // The buff fields are read as a group: two 4-byte values and then an 8-byte expiry
            // date.
            buffType = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            buffValue = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            buffExpDate = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            regDate = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            // guildWarState is the last read, so afterwards startPoint points just past the whole
            // record.
            guildWarState = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
        }
    }
}
