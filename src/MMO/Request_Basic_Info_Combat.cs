/*
 * Builds a header-only request with no body: the buffer is sized to exactly the header, and
 * PacketEncoder copies the header bytes into it.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Basic_Info_Combat : RequestPacket
    {
        public Request_Basic_Info_Combat(WorldMap_CM_Protocol _protocol)
        {
            header.m_message = ((uint)_protocol);
            header.m_size = RequestPacket.HeaderSize;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int size = 0;

            size += SetByteData(GetHeaderByte(), size);
            return packetByte;
        }
    }
}
