/*
 * Decodes a guild member connection notice that holds a single nickname, sent as a 16-bit UTF-16
 * unit count followed by count * 2 bytes.
 */
namespace CHAT
{
    public class Receive_ChatSystemGuildMemberConnect : ReceivePacket
    {
        public string nick;
        
        public Receive_ChatSystemGuildMemberConnect()
        {
        }

        public Receive_ChatSystemGuildMemberConnect(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            uint pos = 8;

            uint readbyte = sizeof(ushort);
            uint nick_cnt = MMO.Packet_Encoder.GetUInt16(readbyte, pos, packetByte);
            pos += readbyte;

            readbyte = nick_cnt * 2; // utf16 ha ch 을 위해서 2byte 로 계산한다.
            nick = MMO.Packet_Encoder.GetStringToUnicode(readbyte, pos, packetByte);
            pos += readbyte;
            // The count includes a terminating null. Text without one makes IndexOf return -1, and
            // Substring then throws.
            nick = nick.Substring(0, nick.IndexOf('\0'));
        }
    }
}
