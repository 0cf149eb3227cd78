/*
 * Builds a channel chat message: the header, a 16-bit UTF-16 unit count that includes a
 * terminating null, then the text with that null.
 */
namespace CHAT
{
    public class Request_ChatChannel : RequestPacket
    {
        public ushort chat_cnt;
        public string chat_message;

        public Request_ChatChannel(Chat_CM_Protocol _protocol, string _message)
        {
            protocol = _protocol;
            header.m_message = (uint)_protocol;
            // For "hi" the size is 8 + 2 + 3 * 2 = 16 bytes. The buffer assumes the encoded text
            // is exactly (Length + 1) * 2 bytes.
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
