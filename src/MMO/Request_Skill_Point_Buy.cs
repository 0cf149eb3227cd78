/*
 * Builds the client's skill-point purchase request and decodes the server's reply with the updated
 * skill points and currency balances. The request is 12 bytes: the header and a 32-bit point
 * count.
 */
using UnityEngine;

namespace MMO
{
    /// <summary>
    /// 스킬 포인트 구매
    /// </summary>
    public class Request_Skill_Point_Buy : RequestPacket
    {
        public uint skill_ponit;

        /// <summary>
        /// 스킬 포인트 구매 요청
        /// </summary>
        /// <param name="_protocol">프로토콜</param>
        /// <param name="_point">구매 포인트</param>
        public Request_Skill_Point_Buy(WorldMap_CM_Protocol _protocol, int _point)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            // 12 = 8-byte header + 4 bytes for skill_ponit.
            header.m_size = 12;

            // A negative _point wraps to a large unsigned value through this cast.
            skill_ponit = (uint)_point;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int iOffset = 0;
            iOffset += SetByteData(GetHeaderByte(), iOffset);
            iOffset += SetByteData(Packet_Encoder.GetBytes(skill_ponit), iOffset);
            return packetByte;
        }
    }

    /// <summary>
    /// 스킬 포인트 구매 응답
    /// </summary>
    public class Receive_Skill_Point_Buy : ReceivePacket
    {
        public uint cur_skill_point;     // 스킬 포인트
        public uint max_skill_point;     // 스킬 포인트 최대 수
        public uint buy_skill_point;     // 구매 스킬 포인트 수
        public ulong gold;               // 골드
        public ulong cash_green;         // 캐쉬 - 획득 캐쉬
        public ulong cash_red;           // 캐쉬 - 일반 캐쉬

        public Receive_Skill_Point_Buy(WorldMap_SM_Protocol _protocol, byte[] _bytes)
            : base(_protocol, _bytes)
        {
            uint offset = 8;
            uint size = 0;

            // The reply has a fixed layout: three 32-bit values at offsets 8, 12 and 16, then
            // three 64-bit values at 20, 28 and 36, so the packet must hold at least 44 bytes.
            size = 4;
            cur_skill_point = Packet_Encoder.GetUInt32(size, offset, _bytes);
            offset += size;

            size = 4;
            max_skill_point = Packet_Encoder.GetUInt32(size, offset, _bytes);
            offset += size;

            size = 4;
            buy_skill_point = Packet_Encoder.GetUInt32(size, offset, _bytes);
            offset += size;

            // From here each field is 8 bytes wide, and size is set again before each read so
            // every offset step matches the width just read.
            size = 8;
            gold = Packet_Encoder.GetUInt64(size, offset, _bytes);
            offset += size;

            size = 8;
            cash_green = Packet_Encoder.GetUInt64(size, offset, _bytes);
            offset += size;

            size = 8;
            cash_red = Packet_Encoder.GetUInt64(size, offset, _bytes);
            offset += size;
        }
    }
}
