/*
 * Reads a guild war match record through a ref cursor: the battle index, each guild's index and
 * name, then four 8-byte times. The first two times are the matching window and the last two are
 * the war window.
 */
using UnityEngine;
namespace MMO
{
    public struct CSPACKET_Guild_War_Matching_Info
    {
        public ulong battleIdx;                     // 전쟁 Idx
        public ulong firstGuildIdx;                 // 1번 길드 Idx
        public string firstGuildName;               // 1번 길드 이름
        public ulong secondGuildIdx;                // 2번 길드 Idx
        public string secondGuildName;              // 2번 길드 이름
        public ulong startDate;                     // 매칭 시작시간
        public ulong endDate;                       // 매칭 마감시간
        public ulong startTime;                     // 전쟁 시작시간
        public ulong endTime;                       // 전쟁 마감시간

        public CSPACKET_Guild_War_Matching_Info(ref uint startPoint, byte[] _bytes)
        {
            battleIdx = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            firstGuildIdx = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            // Each guild name has variable length, so secondGuildIdx and the four times have no
            // fixed offset.
            firstGuildName = Packet_Encoder.GetString(ref startPoint, _bytes);
            secondGuildIdx = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            secondGuildName = Packet_Encoder.GetString(ref startPoint, _bytes);
            startDate = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            endDate = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            startTime = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            endTime = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
        }
    }
}
