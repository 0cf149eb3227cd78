/*
 * Builds a guild chat message with the same layout as channel chat: the header, a 16-bit unit
 * count including the null, then the null-terminated UTF-16 text.
 */
namespace CHAT
{
    public class Request_ChatGuild : RequestPacket
    {
        public ushort chat_cnt;
        public string chat_message;

        public Request_ChatGuild(Chat_CM_Protocol _protocol, string _message)
        {
            protocol = _protocol;
            header.m_message = (uint)_protocol;
            // An empty message still sends the null, giving a count of 1 and a size of 8 + 2 + 2 =
            // 12 bytes.
            header.m_size = (uint)(8 + sizeof(ushort) + (_message.Length + 1) * 2);

            chat_cnt = (ushort)(_message.Length + 1);
            chat_message = _message;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int point = 0;

            point += SetByteData(GetHeaderByte(), point);
            point += SetByteData(MMO.Packet_Encoder.GetBytes(chat_cnt), point);
            point += SetByteData(MMO.Packet_Encoder.GetBytesToUniCode_AddNull(chat_message), point);

            return packetByte;
        }
    }
}
