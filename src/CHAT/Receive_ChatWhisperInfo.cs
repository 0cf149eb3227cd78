/*
 * Decodes profile information for a whisper target with an explicit cursor. The payload is a
 * 32-bit character index, a counted UTF-16 nickname trimmed at its null, and a guild flag byte. A
 * guild block follows only when the flag is set: a grade byte, a counted guild name and a 32-bit
 * mark id.
 */
namespace CHAT
{
    public class Receive_ChatWhisperInfo : ReceivePacket
    {
        public uint character_index;
        public string user_nickname;

        public bool isGuildMember;
        public byte gradeInGuild;
        public string guild_name;
        public uint guild_mark_id;

        public Receive_ChatWhisperInfo()
        {
        }

        public Receive_ChatWhisperInfo(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            uint pos = 8;

            uint readbyte = sizeof(uint);
            character_index = MMO.Packet_Encoder.GetUInt32(readbyte, pos, packetByte);
            pos += readbyte;

            readbyte = sizeof(ushort);
            uint nick_cnt = MMO.Packet_Encoder.GetUInt16(readbyte, pos, packetByte);
            pos += readbyte;

            readbyte = nick_cnt * 2; // utf16 ha ch 을 위해서 2byte 로 계산한다.
            user_nickname = MMO.Packet_Encoder.GetStringToUnicode(readbyte, pos, packetByte);
            pos += readbyte;
            user_nickname = user_nickname.Substring(0, user_nickname.IndexOf('\0'));

            // With a nickname count of 5, the text fills bytes 14-23, so the guild flag is at 24.
            readbyte = sizeof(byte);
            isGuildMember = MMO.Packet_Encoder.GetBool(readbyte, pos, packetByte);
            pos += readbyte;

            // Without the flag, no further bytes are read and the guild fields stay 0 or null.
            if (isGuildMember)
            {
                readbyte = sizeof(byte);
                gradeInGuild = MMO.Packet_Encoder.GetByte(pos, packetByte);
                pos += readbyte;

                readbyte = sizeof(ushort);
                uint guild_name_cnt = MMO.Packet_Encoder.GetUInt16(readbyte, pos, packetByte);
                pos += readbyte;

                readbyte = guild_name_cnt * 2; // utf16 ha ch 을 위해서 2byte 로 계산한다.
                guild_name = MMO.Packet_Encoder.GetStringToUnicode(readbyte, pos, packetByte);
                pos += readbyte;
                guild_name = guild_name.Substring(0, guild_name.IndexOf('\0'));

                readbyte = 4;
                guild_mark_id = MMO.Packet_Encoder.GetUInt32(readbyte, pos, packetByte);
                pos += readbyte;
            }
        }
    }
}
