/*
 * Reads an 8-byte character index, a 4-byte wealth type and an 8-byte amount, in that order,
 * through a ref cursor.
 */
using UnityEngine;
namespace MMO
{
    public struct CSPACKET_Guild_Wealth_Info
    {
        public ulong charIdx;                   // 캐릭터 Idx
        public uint wealthType;                 // 재화 타입
        public ulong amount;                    // 소유량

        public CSPACKET_Guild_Wealth_Info(ref uint startPoint, byte[] _bytes)
        {
            charIdx = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            wealthType = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            amount = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
        }
    }
}
