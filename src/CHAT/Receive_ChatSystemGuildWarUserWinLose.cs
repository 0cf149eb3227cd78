/*
 * Decodes a guild war fight result. The payload is a success flag at byte 8, the attacker and
 * defender nicknames as counted UTF-16 strings, then two 16-bit values for stars and
 * destroyed_rate. The two trailing numbers come after both variable-length names, so their offsets
 * depend on the name lengths.
 */
namespace CHAT
{
    public class Receive_ChatSystemGuildWarUserWinLose : ReceivePacket
    {
        public bool isSuccess;
        public string attacker_nick;
        public string defender_nick;
        public ushort stars;
        public ushort destroyed_rate;
        
        public Receive_ChatSystemGuildWarUserWinLose()
        {
        }
        public Receive_ChatSystemGuildWarUserWinLose(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            uint pos = 8;

            uint readbyte = sizeof(byte);
            isSuccess = MMO.Packet_Encoder.GetBool(readbyte, pos, packetByte);
            pos += readbyte;

            readbyte = sizeof(ushort);
            uint attacker_nick_cnt = MMO.Packet_Encoder.GetUInt16(readbyte, pos, packetByte);
            pos += readbyte;

            readbyte = attacker_nick_cnt * 2; // utf16 ha ch 을 위해서 2byte 로 계산한다.
            attacker_nick = MMO.Packet_Encoder.GetStringToUnicode(readbyte, pos, packetByte);
            pos += readbyte;
            attacker_nick = attacker_nick.Substring(0, attacker_nick.IndexOf('\0'));

            // With an attacker count of 4, the name fills bytes 11-18, so the defender count is
            // read at 19.
            readbyte = sizeof(ushort);
            uint defender_nick_cnt = MMO.Packet_Encoder.GetUInt16(readbyte, pos, packetByte);
            pos += readbyte;
            readbyte = defender_nick_cnt * 2; // utf16 ha ch 을 위해서 2byte 로 계산한다.

            defender_nick = MMO.Packet_Encoder.GetStringToUnicode(readbyte, pos, packetByte);
            pos += readbyte;
            defender_nick = defender_nick.Substring(0, defender_nick.IndexOf('\0'));

            readbyte = sizeof(ushort);
            stars = MMO.Packet_Encoder.GetUInt16(readbyte, pos, packetByte);
            pos += readbyte;

            readbyte = sizeof(ushort);
            // The literal 2 equals readbyte here, so pos still advances by exactly the bytes read.
            destroyed_rate = MMO.Packet_Encoder.GetUInt16(2, pos, packetByte);
            pos += readbyte;
        }
    }
}
