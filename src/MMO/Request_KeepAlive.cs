/*
 * Builds a keep-alive request that is only an 8-byte header. PacketEncoder returns the header
 * bytes directly instead of filling packetByte.
 */
using System;

namespace MMO
{
    public class Request_KeepAlive : RequestPacket
    {
        public Request_KeepAlive()
        {
        }

        public Request_KeepAlive(WorldMap_CM_Protocol _protocol)
        {
            protocol = _protocol;
            header.m_size = 8;

            header.m_message = (uint)protocol;
        }

        public override byte[] PacketEncoder()
        {
            Byte[] headPacket = GetHeaderByte();
            return headPacket;
        }
    }
}
