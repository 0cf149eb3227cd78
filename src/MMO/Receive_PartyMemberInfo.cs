/*
 * Decodes a party member info message. The fixed CSPACKET_PARTYMEMBERINFO._SIZE bytes after the
 * header are sliced out, and the struct is built from that slice into info.
 */
using System;

namespace MMO
{
    public class Receive_PartyMemberInfo : ReceivePacket
    {
        public CSPACKET_PARTYMEMBERINFO info;

        public Receive_PartyMemberInfo(WorldMap_SM_Protocol _protocol, Byte[] _packet) : base(_protocol, _packet)
        {
            UInt32 start_offset = RequestPacket._OFFSET;
            uint size = CSPACKET_PARTYMEMBERINFO._SIZE;

            byte[] _byte = Packet_Encoder.GetByte(size, start_offset, _packet);
            info = new CSPACKET_PARTYMEMBERINFO(_byte);
            start_offset += size;
        }
    }
}
