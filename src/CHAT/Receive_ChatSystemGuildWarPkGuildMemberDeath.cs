/*
 * Decodes a guild war kill notice made of two counted UTF-16 names, the killer first and the
 * killed member second, each trimmed at its terminating null.
 */
namespace CHAT
{
    public class Receive_ChatSystemGuildWarPkGuildMemberDeath : ReceivePacket
    {
        public string killer;
        public string killed_member;

        public Receive_ChatSystemGuildWarPkGuildMemberDeath()
        {
        }
        public Receive_ChatSystemGuildWarPkGuildMemberDeath(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            uint pos = 8;

            uint readbyte = sizeof(ushort);
            uint nick_cnt = MMO.Packet_Encoder.GetUInt16(readbyte, pos, packetByte);
            pos += readbyte;

            readbyte = nick_cnt * 2; // utf16 ha ch 을 위해서 2byte 로 계산한다.
            killer = MMO.Packet_Encoder.GetStringToUnicode(readbyte, pos, packetByte);
            pos += readbyte;
            killer = killer.Substring(0, killer.IndexOf('\0'));

            // The second count starts right after the first name's bytes: a killer count of 5
            // places it at offset 8 + 2 + 10 = 20.
            readbyte = sizeof(ushort);
            nick_cnt = MMO.Packet_Encoder.GetUInt16(readbyte, pos, packetByte);
            pos += readbyte;

            readbyte = nick_cnt * 2; // utf16 ha ch 을 위해서 2byte 로 계산한다.
            killed_member = MMO.Packet_Encoder.GetStringToUnicode(readbyte, pos, packetByte);
            pos += readbyte;
            killed_member = killed_member.Substring(0, killed_member.IndexOf('\0'));
        }
    }
}
