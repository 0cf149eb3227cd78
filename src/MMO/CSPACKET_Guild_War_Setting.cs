/*
 * Describes one placement slot as a 2-byte slot, a 2-byte type and a 4-byte unit id; it is written
 * with SetByte or read from a buffer in that order.
 */
using UnityEngine;

namespace MMO
{
    public struct CSPACKET_Guild_War_Setting
    {
        public ushort slot;             // 배치 슬롯 Idx
        public ushort type;             // 배치 슬롯 타입
        public uint id;                  // 배치된 유닛 Id

        public CSPACKET_Guild_War_Setting(ushort slot_, ushort type_, uint id_)
        {
            slot = slot_;
            type = type_;
            id = id_;
        }
        
        public CSPACKET_Guild_War_Setting( ref uint startPoint, byte[] _bytes )
        {
            slot = Packet_Encoder.GetUInt16(ref startPoint, _bytes);
            type = Packet_Encoder.GetUInt16(ref startPoint, _bytes);
            id = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
        }

        /// <summary>
        /// Static and returning uint: the layout has no strings, so every instance takes exactly 8
        /// bytes.
        /// </summary>
        public static uint GetPacketSize()
        {
            return 8; //(2 + 2 + 4)
        }

        public int SetByte(RequestPacket packet_, int start_point_)
        {
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(slot), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(type), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(id), start_point_);

            return start_point_;
        }
    }
}
