/*
 * Decodes a guild war battle start notice naming the attacker and then the defender. Each name is
 * a 16-bit UTF-16 unit count followed by count * 2 bytes, trimmed at its null.
 */
namespace CHAT
{
    public class Receive_ChatSystemGuildWarUserBattleStart : ReceivePacket
    {
        public string attacker;
        public string defender;

        public Receive_ChatSystemGuildWarUserBattleStart()
        {
        }

        public Receive_ChatSystemGuildWarUserBattleStart(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            uint pos = 8;

            uint readbyte = sizeof(ushort);
            uint nick_cnt = MMO.Packet_Encoder.GetUInt16(readbyte, pos, packetByte);
            pos += readbyte;

            readbyte = nick_cnt * 2; // utf16 ha ch 을 위해서 2byte 로 계산한다.
            attacker = MMO.Packet_Encoder.GetStringToUnicode(readbyte, pos, packetByte);
            pos += readbyte;
            attacker = attacker.Substring(0, attacker.IndexOf('\0'));

            // nick_cnt is reused for the defender; its new value is read after pos has moved past
            // the attacker's name.
            readbyte = sizeof(ushort);
            nick_cnt = MMO.Packet_Encoder.GetUInt16(readbyte, pos, packetByte);
            pos += readbyte;

            readbyte = nick_cnt * 2; // utf16 ha ch 을 위해서 2byte 로 계산한다.
            defender = MMO.Packet_Encoder.GetStringToUnicode(readbyte, pos, packetByte);
            pos += readbyte;
            defender = defender.Substring(0, defender.IndexOf('\0'));
        }
    }
}
