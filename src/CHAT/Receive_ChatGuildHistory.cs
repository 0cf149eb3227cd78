/*
 * Decodes one stored guild chat entry using an explicit cursor. The layout is a 32-bit character
 * index at offset 8, the grade byte at 12, a counted UTF-16 nickname, a counted UTF-16 message,
 * and a 64-bit timestamp after them. Each string's count includes its terminating null, and the
 * text is trimmed at that null.
 */
namespace CHAT
{
    public class Receive_ChatGuildHistory : ReceivePacket
    {
        public uint character_index;
        public byte gradeInGuild;
        public string user_nickname;
        public string chat_msg;
        public ulong chat_time_sec; // 채팅시각 (초단위)

        public Receive_ChatGuildHistory() {
        }

        public Receive_ChatGuildHistory(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            uint pos = 8;

            uint readbyte = sizeof(uint);
            character_index = MMO.Packet_Encoder.GetUInt32(readbyte, pos, packetByte);
            pos += readbyte;

            readbyte = sizeof(byte);
            gradeInGuild = MMO.Packet_Encoder.GetByte(pos, packetByte);
            pos += readbyte;

            readbyte = sizeof(ushort);
            uint nick_cnt = MMO.Packet_Encoder.GetUInt16(readbyte, pos, packetByte);
            pos += readbyte;

            readbyte = nick_cnt * 2; // utf16 ha ch 을 위해서 2byte 로 계산한다.
            user_nickname = MMO.Packet_Encoder.GetStringToUnicode(readbyte, pos, packetByte);
            pos += readbyte;
            user_nickname = user_nickname.Substring(0, user_nickname.IndexOf('\0'));

            // With a nickname count of 4 (three letters plus the null), the nickname spans bytes
            // 15-22, so the message count is read at offset 23.
            readbyte = sizeof(ushort);
            uint cm_cnt = MMO.Packet_Encoder.GetUInt16(readbyte, pos, packetByte);
            pos += readbyte;

            readbyte = cm_cnt * 2; // utf16 ha ch 을 위해서 2byte 로 계산한다.
            chat_msg = MMO.Packet_Encoder.GetStringToUnicode(readbyte, pos, packetByte);
            pos += readbyte;
            chat_msg = chat_msg.Substring(0, chat_msg.IndexOf('\0'));

            // The timestamp's offset depends on both string lengths, so it can only be read after
            // both strings.
            readbyte = sizeof(ulong);
            chat_time_sec = MMO.Packet_Encoder.GetUInt64(readbyte, pos, packetByte);
            pos += readbyte;
        }
    }
}
