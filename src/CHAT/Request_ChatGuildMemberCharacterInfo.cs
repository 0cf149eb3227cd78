/*
 * Builds a request for a guild member's profile by nickname, laid out as the header, a 16-bit
 * UTF-16 unit count including the terminating null, and the null-terminated text.
 */
namespace CHAT
{
    public class Request_ChatGuildMemberCharacterInfo : RequestPacket
    {
        public ushort nick_cnt;
        public string user_nickname;

        public Request_ChatGuildMemberCharacterInfo(Chat_CM_Protocol _protocol, string _nick)
        {
            protocol = _protocol;
            header.m_message = (uint)_protocol;
            // The size uses the same count: a nickname of length 4 gives count 5 and 8 + 2 + 10 =
            // 20 bytes.
            header.m_size = (uint)(8 + sizeof(ushort) + (_nick.Length + 1) * 2);

            nick_cnt = (ushort)(_nick.Length + 1);
            user_nickname = _nick;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int point = 0;

            point += SetByteData(GetHeaderByte(), point);
            point += SetByteData(MMO.Packet_Encoder.GetBytes(nick_cnt), point);
            point += SetByteData(MMO.Packet_Encoder.GetBytesToUniCode_AddNull(user_nickname), point);

            return packetByte;
        }
    }
}
