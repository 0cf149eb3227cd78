/*
 * Builds a 13-byte mailbox page request: the 8-byte header, one post type byte at offset 8 and a
 * 4-byte start value at offset 9.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Post_List : RequestPacket
    {
        private byte nPostType;
        private uint nStart;
        public Request_Post_List(WorldMap_CM_Protocol _protocol, int post_type_, uint start_)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            header.m_size = 8 + 1 + 4;//Header 8 + 1 + 4
            // The post type is narrowed to a byte, so 256 would be sent as 0.
            nPostType = (byte)post_type_;
            nStart = start_;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int index = 0;
            index += SetByteData(GetHeaderByte(), index);
            index += SetByteData(nPostType, index);
            index += SetByteData(Packet_Encoder.GetBytes(nStart), index);
            return packetByte;
        }
    }
}
