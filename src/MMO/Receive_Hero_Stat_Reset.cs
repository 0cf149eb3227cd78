/*
 * Decodes a stat reset reply: all_point as a 4-byte value, then one CSPACKET_HEROINFO_STAT block
 * of basic points starting at _OFFSET+4. Unlike the info and set replies, it has no remaining
 * points and no allocation block.
 */
using System;

namespace MMO
{
    public class Receive_Hero_Stat_Reset : ReceivePacket
    {
        public UInt32 all_point;
        public CSPACKET_HEROINFO_STAT basic_stat_point;

        public Receive_Hero_Stat_Reset(WorldMap_SM_Protocol _protocol, Byte[] _bytes) : base(_protocol, _bytes)
        {
            UInt32 start_offset = RequestPacket._OFFSET;
            UInt32 size = sizeof(UInt32);
            UInt32 point_size = CSPACKET_HEROINFO_STAT._SIZE;

            all_point = Packet_Encoder.GetUInt32(size, start_offset, _bytes);
            start_offset += size;

            byte[] data = Packet_Encoder.GetByte(point_size, start_offset, _bytes);
            basic_stat_point = new CSPACKET_HEROINFO_STAT(data);
            start_offset += point_size;
        }
    }
}
