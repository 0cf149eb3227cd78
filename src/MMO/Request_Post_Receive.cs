/*
 * Builds a 17-byte claim request: the 8-byte header, the 8-byte post id at offset 8 and the 1-byte
 * post box type at offset 16.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Post_Receive : RequestPacket
    {
        private ulong post_id = 0;// 수령받을 우편 고유 번호
        private byte post_box_type;
        public Request_Post_Receive(WorldMap_CM_Protocol _protocol, ulong post_id_, int post_box_type_)
        {
            protocol = _protocol;
            post_id = post_id_;

            // The int box type is narrowed to a byte, which the single-byte SetByteData overload
            // writes last.
            post_box_type = (byte)post_box_type_;

            header.m_message = (uint)protocol;
            header.m_size = 8 + 8 + 1;//Header 8 + 8 + 1
            packetByte = new byte[header.m_size];

        }

        public override byte[] PacketEncoder()
        {
            int index = 0;
            index += SetByteData(GetHeaderByte(), index);
            index += SetByteData(Packet_Encoder.GetBytes(post_id), index);
            index += SetByteData(post_box_type, index);

            return packetByte;
        }
    }
}
