/*
 * Packs an injection as a 2-byte type followed by a 4-byte id and a 4-byte value. The struct can
 * be built for a request and written with SetByte, or read back from a buffer with the same
 * 10-byte layout.
 */
using UnityEngine;

namespace MMO
{
    public struct CSPACKET_Guild_Unit_Injection
    {
        public ushort injectionType;
        public uint injectionId;
        public uint injectionValue;

        public CSPACKET_Guild_Unit_Injection(ushort injection_type_, uint injection_id_, uint injdection_value_)
        {
            injectionType = injection_type_;
            injectionId = injection_id_;
            injectionValue = injdection_value_;
        }

        public CSPACKET_Guild_Unit_Injection(ref uint startPoint, byte[] _bytes)
        {
            injectionType = Packet_Encoder.GetUInt16(ref startPoint, _bytes);
            injectionId = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            injectionValue = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
        }

        public int GetPacketSize()
        {
            // 2 + 4 + 4 = 10 bytes, the total that SetByte adds to start_point_.
            return 2 + 4 + 4;
        }

        public int SetByte(RequestPacket packet_, int start_point_)
        {
            // The write order (type, id, value) must match the buffer constructor's read order.
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(injectionType), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(injectionId), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(injectionValue), start_point_);

            return start_point_;
        }
    }
}
