/*
 * Builds a 16-byte request: the 8-byte header, then the 8-byte post index, the same width that
 * Receive_Post_Delete reads.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Post_Delete : RequestPacket
    {
        public ulong nPostIdx;
        public Request_Post_Delete(WorldMap_CM_Protocol _protocol, ulong post_guid_)
        {
            protocol = _protocol;

            header.m_message = (uint)(protocol);
            header.m_size = 8 + 8;//Header 8 + 8
            packetByte = new byte[header.m_size];
            // Setting nPostIdx after allocating packetByte is harmless, because nothing is written
            // until PacketEncoder runs.
            nPostIdx = post_guid_;
        }
        public override byte[] PacketEncoder()
        {
            int index = 0;
            index += SetByteData(GetHeaderByte(), index);
            index += SetByteData(Packet_Encoder.GetBytes(nPostIdx), index);

            return packetByte;
        }
    }
}
