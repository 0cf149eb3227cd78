/*
 * Decodes a periodic guild war score. For each of the two guilds, the payload holds a counted
 * UTF-16 name followed by that guild's 16-bit star total, with the first guild before the second.
 */
namespace CHAT
{
    public class Receive_ChatSystemGuildWarRegularReport : ReceivePacket
    {
        public string guild_name_1;
        public ushort total_star_1;
        public string guild_name_2;
        public ushort total_star_2;

        public Receive_ChatSystemGuildWarRegularReport()
        {
        }
        public Receive_ChatSystemGuildWarRegularReport(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            uint pos = 8;

            uint readbyte = sizeof(ushort);
            uint nick_cnt_1 = MMO.Packet_Encoder.GetUInt16(readbyte, pos, packetByte);
            pos += readbyte;

            readbyte = nick_cnt_1 * 2; // utf16 ha ch 을 위해서 2byte 로 계산한다.
            guild_name_1 = MMO.Packet_Encoder.GetStringToUnicode(readbyte, pos, packetByte);
            pos += readbyte;
            guild_name_1 = guild_name_1.Substring(0, guild_name_1.IndexOf('\0'));

            // The star total's offset depends on the first name's length. A count of 6 covers 12
            // bytes at 10-21, so total_star_1 is at 22 and the second name's count is at 24.
            readbyte = sizeof(ushort);
            total_star_1 = MMO.Packet_Encoder.GetUInt16(readbyte, pos, packetByte);
            pos += readbyte;

            readbyte = sizeof(ushort);
            uint nick_cnt_2 = MMO.Packet_Encoder.GetUInt16(readbyte, pos, packetByte);
            pos += readbyte;

            readbyte = nick_cnt_2 * 2; // utf16 ha ch 을 위해서 2byte 로 계산한다.
            guild_name_2 = MMO.Packet_Encoder.GetStringToUnicode(readbyte, pos, packetByte);
            pos += readbyte;
            // As with the first name, the decoded text must contain a null or Substring throws.
            guild_name_2 = guild_name_2.Substring(0, guild_name_2.IndexOf('\0'));

            readbyte = sizeof(ushort);
            total_star_2 = MMO.Packet_Encoder.GetUInt16(readbyte, pos, packetByte);
            pos += readbyte;
        }
    }
}
