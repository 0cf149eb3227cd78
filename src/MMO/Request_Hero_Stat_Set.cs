/*
 * Builds a stat allocation request. The four int arguments are stored as 2-byte values in a
 * CSPACKET_HEROINFO_STAT. PacketEncoder writes them after the header in the order strength,
 * dexterity, intelligence, vital.
 */
using System;

namespace MMO
{
    public class Request_Hero_Stat_Set : RequestPacket
    {        
        public CSPACKET_HEROINFO_STAT alloc_stat_point;

        public Request_Hero_Stat_Set(WorldMap_CM_Protocol _protocol, int _str, int _dex, int _int, int _vit)
        {
            protocol = _protocol;
            header.m_message = (UInt32)protocol;
            header.m_size = RequestPacket._OFFSET + CSPACKET_HEROINFO_STAT._SIZE;
            alloc_stat_point = new CSPACKET_HEROINFO_STAT();
            // By default each cast keeps only the low 16 bits, so 70000 would be sent as 4464 and
            // -1 as 65535.
            alloc_stat_point.strength = (ushort)_str;
            alloc_stat_point.dexterity = (ushort)_dex;
            alloc_stat_point.intelligence = (ushort)_int;
            alloc_stat_point.vital = (ushort)_vit;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int offset = 0;
            offset += SetByteData(GetHeaderByte(), offset);
            // The writes advance in fixed 2-byte steps, so reordering them changes which stat each
            // value lands in.
            offset += SetByteData(Packet_Encoder.GetBytes(alloc_stat_point.strength), offset);
            offset += SetByteData(Packet_Encoder.GetBytes(alloc_stat_point.dexterity), offset);
            offset += SetByteData(Packet_Encoder.GetBytes(alloc_stat_point.intelligence), offset);
            offset += SetByteData(Packet_Encoder.GetBytes(alloc_stat_point.vital), offset);

            return packetByte;
        }
    }
}
