/*
 * Builds a fixed 444-byte message packet. The header goes first, then CSPACKET_POST_SENDMSG_INFO
 * writes its own fields into this packet's buffer.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Post_Send_Msg : RequestPacket
    {
        private CSPACKET_POST_SENDMSG_INFO send_msg;
        public Request_Post_Send_Msg(WorldMap_CM_Protocol _protocol, string nick_name_,string msg_)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            header.m_size = 444;
            packetByte = new byte[header.m_size];
            send_msg = new CSPACKET_POST_SENDMSG_INFO(nick_name_, msg_);
        }

        public override byte[] PacketEncoder()
        {
            var index = 0;
            index += SetByteData(GetHeaderByte(), index);
            // This assigns rather than adds, because SetByte receives the current offset and
            // returns the new one.
            index = send_msg.SetByte(this, index);

            return packetByte;
        }
    }
}
