/*
 * Sends a header-only request. The 8-byte size holds just the header, so PacketEncoder writes the
 * header and returns.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Party_Call : RequestPacket
    {
        public Request_Party_Call(WorldMap_CM_Protocol _protocol)
        {
            protocol = _protocol;

            header.m_message = (uint)_protocol;
            header.m_size = 8; // Header(4) + Protocol(2)
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int index = 0;
            index += SetByteData(GetHeaderByte(), index);

            return packetByte;
        }
    }

}
