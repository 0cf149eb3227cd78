/*
 * Decodes the reply to a stat allocation, laid out like the stat info reply. First come all_point
 * and remain_point as two 4-byte values. Then come the basic and the allocated
 * CSPACKET_HEROINFO_STAT blocks, in that order, each sliced at its fixed size and passed to the
 * struct constructor.
 */
using System;
using UnityEngine;

namespace MMO
{
    public class Receive_Hero_Stat_Set : ReceivePacket
    {
        public UInt32 all_point;
        public UInt32 remain_point;
        public CSPACKET_HEROINFO_STAT basic_stat_point;
        public CSPACKET_HEROINFO_STAT alloc_stat_point;

        public Receive_Hero_Stat_Set(WorldMap_SM_Protocol _protocol, Byte[] _bytes) : base(_protocol, _bytes)
        {
            UInt32 start_offset = RequestPacket._OFFSET;
            UInt32 size = sizeof(UInt32);

            all_point = Packet_Encoder.GetUInt32(size, start_offset, _bytes);
            start_offset += size;
            size = sizeof(UInt32);

            remain_point = Packet_Encoder.GetUInt32(size, start_offset, _bytes);
            start_offset += size;

            // The blocks follow the two counters back to back: basic at _OFFSET+8 and allocated at
            // _OFFSET+8+CSPACKET_HEROINFO_STAT._SIZE. Swapping these two reads would swap the two
            // stat sets.
            size = CSPACKET_HEROINFO_STAT._SIZE;
            byte[] data = Packet_Encoder.GetByte(size, start_offset, _bytes);
            basic_stat_point = new CSPACKET_HEROINFO_STAT(data);
            start_offset += size;

            size = CSPACKET_HEROINFO_STAT._SIZE;
            data = Packet_Encoder.GetByte(size, start_offset, _bytes);
            alloc_stat_point = new CSPACKET_HEROINFO_STAT(data);
            start_offset += size;
        }
    }
}
