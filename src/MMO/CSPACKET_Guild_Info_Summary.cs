/*
 * Reads a short guild entry through a ref cursor: index, name, emblem id, master nickname, master
 * character type and level, and a bot type.
 */
using UnityEngine;

namespace MMO
{
    public struct CSPACKET_Guild_Info_Summary
    {
        public ulong guildIdx;                      // 길드-서버 인덱스
        public string name;                         // 길드 이름
        public uint markId;                         // 길드 엠블럼
        public string masterUserNickname;           // 길드장 닉네임
        public uint masterCharType;                 // 길드장 캐릭터 타입
        public uint masterCharLevel;                // 길드장 레벨
        public ushort botType;                      // 봇 타입

        public CSPACKET_Guild_Info_Summary(ref uint startPoint, byte[] _bytes)
        {
            guildIdx = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            name = Packet_Encoder.GetString(ref startPoint, _bytes);
            markId = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            masterUserNickname = Packet_Encoder.GetString(ref startPoint, _bytes);
            masterCharType = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            masterCharLevel = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            // botType is a 2-byte value read after the two 4-byte master fields, and it is the
            // last field of the entry.
            botType = Packet_Encoder.GetUInt16(ref startPoint, _bytes);
        }
    }
}
