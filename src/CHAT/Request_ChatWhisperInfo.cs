/*
 * Builds a request for a whisper target's information: the header, a 16-bit UTF-16 unit count
 * including the terminating null, then the receiver's null-terminated nickname.
 */
namespace CHAT
{
    public class Request_ChatWhisperInfo : RequestPacket
    {
        public ushort nick_cnt;
        public string receiver_user_nickname;

        public Request_ChatWhisperInfo(Chat_CM_Protocol _protocol, string _receiver_nick)
        {
            protocol = _protocol;
            header.m_message = (uint)_protocol;
            // A nickname of length 6 gives count 7 and 8 + 2 + 14 = 24 bytes.
            header.m_size = (uint)(8 + sizeof(ushort) + (_receiver_nick.Length + 1) * 2);

            nick_cnt = (ushort)(_receiver_nick.Length + 1);
            receiver_user_nickname = _receiver_nick;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int point = 0;

            point += SetByteData(GetHeaderByte(), point);
            point += SetByteData(MMO.Packet_Encoder.GetBytes(nick_cnt), point);
            point += SetByteData(MMO.Packet_Encoder.GetBytesToUniCode_AddNull(receiver_user_nickname), point);

            return packetByte;
        }
    }
}
