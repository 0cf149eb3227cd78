/*
 * Packs a unit as a 2-byte type and a 4-byte id; it can be built locally and written with SetByte,
 * or read from a buffer.
 */
using UnityEngine;
namespace MMO
{
    public struct CSPACKET_Guild_Unit
    {
        public ushort unitType;
        public uint unitId;

        public CSPACKET_Guild_Unit(ushort unit_type_, uint unit_id_)
        {
            unitType = unit_type_;
            unitId = unit_id_;
        }

        public CSPACKET_Guild_Unit( ref uint startPoint, byte[] _bytes )
        {
            unitType = Packet_Encoder.GetUInt16(ref startPoint, _bytes);
            unitId = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
        }

        public int GetPacketSize()
        {
            // 2 bytes for unitType plus 4 for unitId, which equals what SetByte adds to
            // start_point_.
            return 2 + 4;
        }

        public int SetByte(RequestPacket packet_, int start_point_)
        {
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(unitType), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(unitId), start_point_);

            return start_point_;
        }
    }
}
