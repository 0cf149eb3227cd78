using UnityEngine;
namespace MMO
{
    /// <summary>
    /// One past war, from this guild's side, against an opponent. Two strings come early, so every
    /// later offset depends on their length.
    /// </summary>
    public struct CSPACKET_Guild_War_History
    {
        public ulong opponentGuildIdx;              // 상대 길드 인덱스
        public string opponentName;                 // 상대 길드 이름
        public uint opponentMarkId;                 // 상대 길드 엠블럼    
        public string opponentMasterNick;           // 상대 길드 길드장-닉네임
        public uint opponentCharType;               // 상대 길드 길드장 캐릭터 타입
        public uint opponentCharLevel;              // 상대 길드 길드장 레벨
        public uint score;                          // 내 길드 순위 점수
        public uint destroy;                        // 내 길드 파괴 횟수
        public uint winCnt;                         // 내 길드 승리 횟수
        public uint starCnt;                        // 내 길드 승급전 우승 횟수
        public uint opponentScore;                  // 상대 길드 순위 점수
        public uint opponentDestroy;                // 상대 길드 파괴 횟수
        public uint opponentWinCnt;                 // 상대 길드 승리 횟수
        public uint opponentStarCnt;                // 상대 길드 승급전 우승 횟수
        public ulong exp;                           // 길드 경험치
        public ulong guild_gold;                    // 길드 골드
        public ulong guild_seal;                    // 길드 인장

        /// <summary>
        /// The reads follow declared order: the opponent's identity first, then "my" stats, then
        /// the opponent's stats, then rewards.
        /// </summary>
        public CSPACKET_Guild_War_History(ref uint startPoint, byte[] _bytes)
        {
            opponentGuildIdx = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            opponentName = Packet_Encoder.GetString(ref startPoint, _bytes);
            opponentMarkId = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            opponentMasterNick = Packet_Encoder.GetString(ref startPoint, _bytes);
            opponentCharType = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            opponentCharLevel = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            score = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            destroy = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            winCnt = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            starCnt = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            opponentScore = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            opponentDestroy = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            opponentWinCnt = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            opponentStarCnt= Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            exp = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            guild_gold = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            guild_seal = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
        }
    }
}
