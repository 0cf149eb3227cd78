/*
 * Builds a request that is only a header: the constructor sets the message id and a size equal to
 * HeaderSize, and PacketEncoder fills the buffer with the header bytes.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Basic_Info_Memory : RequestPacket
    {
        public Request_Basic_Info_Memory(WorldMap_CM_Protocol _protocol)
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
