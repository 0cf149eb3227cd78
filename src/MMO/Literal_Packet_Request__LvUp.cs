/*
 * The level-up request is a bare 8-byte header. The matching server message carries one object ID
 * at offset 8 and stores it in the inherited objectID.
 */
using System;

namespace MMO
{
    public class Request_Hero_Levelup : RequestPacket
    {
        public Request_Hero_Levelup(WorldMap_CM_Protocol _protocol)
        {
            protocol = _protocol;
            header.m_size = 8;
            header.m_message = (uint)protocol;
        }

        public override byte[] PacketEncoder()
        {
            // This returns the header bytes directly, with no separate buffer, because the request
            // has no payload.
            var temp = GetHeaderByte();

            return temp;
        }
    }

    public class Receive_Hero_Levelup : ReceivePacket
    {
        public Receive_Hero_Levelup(WorldMap_SM_Protocol _protocol, Byte[] _bytes) : base(_protocol, _bytes)
        {
            uint start = 8;
            uint dataSize = 4;

            // A 4-byte unsigned ID read at offset 8.
            objectID = Packet_Encoder.GetUInt32(dataSize, start, _bytes);
            start += dataSize;
        }
    }
}
