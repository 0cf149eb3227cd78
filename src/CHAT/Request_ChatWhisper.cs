/*
 * Builds a whisper. After the header come the receiver's nickname and then the message, each as a
 * 16-bit UTF-16 unit count including its terminating null, followed by the null-terminated text.
 */
namespace CHAT
{
    public class Request_ChatWhisper : RequestPacket
    {
        public ushort nick_cnt;
        public string receiver_user_nickname;
        public ushort chat_cnt;
        public string chat_message;

        public Request_ChatWhisper(Chat_CM_Protocol _protocol, string _receiver_nick, string _message)
        {
            protocol = _protocol;
            header.m_message = (uint)_protocol;
            // For receiver "Bo" and message "hey" the size is 8 + 2 + 6 + 2 + 8 = 26 bytes.
            header.m_size = (uint)(8 + sizeof(ushort) + (_receiver_nick.Length + 1) * 2 + sizeof(ushort) + (_message.Length + 1) * 2);

            nick_cnt = (ushort)(_receiver_nick.Length + 1);
            receiver_user_nickname = _receiver_nick;
            chat_cnt = (ushort)(_message.Length + 1);
            chat_message = _message;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int point = 0;

            // The writes must follow this order, since each returned length becomes the next
            // offset into packetByte.
            point += SetByteData(GetHeaderByte(), point);
            point += SetByteData(MMO.Packet_Encoder.GetBytes(nick_cnt), point);
            point += SetByteData(MMO.Packet_Encoder.GetBytesToUniCode_AddNull(receiver_user_nickname), point);
            point += SetByteData(MMO.Packet_Encoder.GetBytes(chat_cnt), point);
            point += SetByteData(MMO.Packet_Encoder.GetBytesToUniCode_AddNull(chat_message), point);

            return packetByte;
        }
    }
}
