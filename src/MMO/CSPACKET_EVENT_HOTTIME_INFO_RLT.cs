/*
 * Decodes an 18-byte hot-time event reply into a reward index, start and end times, and extra exp
 * and gold rates. Each field is read at an explicit offset rather than through a shared ref
 * cursor.
 */
using UnityEngine;

namespace MMO
{
    public struct CSPACKET_EVENT_HOTTIME_INFO_RLT
    {
        public ushort index;                        // 버프 보상 Index
        public uint startTime;                      // 버프 시작 시간
        public uint endTime;                        // 버프 종료 시간
        public uint addExpRate;                     // 추가 경험치 보상
        public uint addGoldRate;                    // 추가 골드 보상

        public CSPACKET_EVENT_HOTTIME_INFO_RLT(byte[] _packet)
        {
            // start_point is the offset and size is the width of the next field: index takes 2
            // bytes at offset 0, then the 4-byte fields sit at offsets 2, 6, 10 and 14.
            uint start_point = 0, size = 2;
            index = Packet_Encoder.GetUInt16(size, start_point, _packet);
            start_point += size; size = 4;
            startTime = Packet_Encoder.GetUInt32(size, start_point, _packet);
            start_point += size; size = 4;
            endTime = Packet_Encoder.GetUInt32(size, start_point, _packet);
            start_point += size; size = 4;
            addExpRate = Packet_Encoder.GetUInt32(size, start_point, _packet);
            start_point += size; size = 4;
            addGoldRate = Packet_Encoder.GetUInt32(size, start_point, _packet);
            start_point += size;
        }
    }
}
