/*
 * Decodes a character profile by walking one cursor, pos, through the payload after the 8-byte
 * header. Each string arrives as a 16-bit count of UTF-16 units followed by count * 2 bytes, and
 * is cut at its first null. After the fixed fields come two counted lists of fixed-size records: 8
 * bytes per stat and 110 bytes per equipped item. A guild flag follows, and the guild block is
 * present only when that flag is set. Each field's offset depends on every earlier length, so the
 * fields must be read in this order.
 */
using System.Collections.Generic;

namespace CHAT
{
    public class Receive_ChatCharacterInfo : ReceivePacket
    {
        public string user_nickname;
        public uint character_index;
        public uint level;
        public uint battle_power;

        public List<CSPACKET_CHARACTER_STAT> listStat;
        public List<CSPACKET_EQUIP_ITEM> listEquipItem;

        public bool isGuildMember;
        public byte gradeInGuild;
        public string guild_name;
        public uint guild_mark_id;

        public Receive_ChatCharacterInfo() { }

        public Receive_ChatCharacterInfo(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            uint pos = 8;

            uint readbyte = sizeof(ushort);
            uint nick_cnt = MMO.Packet_Encoder.GetUInt16(readbyte, pos, packetByte);
            pos += readbyte;

            readbyte = nick_cnt * 2; // utf16 ha ch 을 위해서 2byte 로 계산한다.
            user_nickname = MMO.Packet_Encoder.GetStringToUnicode(readbyte, pos, packetByte);
            pos += readbyte;
            // The count includes the terminating null, so the decoded text must contain one. If it
            // does not, IndexOf returns -1 and Substring throws.
            user_nickname = user_nickname.Substring(0, user_nickname.IndexOf('\0'));
            
            readbyte = sizeof(uint);
            character_index = MMO.Packet_Encoder.GetUInt32(readbyte, pos, packetByte);
            pos += readbyte;

            readbyte = sizeof(uint);
            level = MMO.Packet_Encoder.GetUInt32(readbyte, pos, packetByte);
            pos += readbyte;

            readbyte = sizeof(uint);
            battle_power = MMO.Packet_Encoder.GetUInt32(readbyte, pos, packetByte);
            pos += readbyte;

            readbyte = sizeof(ushort);
            uint statCount = MMO.Packet_Encoder.GetUInt16(readbyte, pos, packetByte);
            pos += readbyte;
            // Each stat record takes a fixed 8 bytes. With statCount 3 the list consumes 24 bytes,
            // so the equip count is read 24 bytes further on.
            readbyte = 8;

            listStat = new List<CSPACKET_CHARACTER_STAT>();
            for (int i = 0; i < statCount; i++)
            {
                listStat.Add(new CSPACKET_CHARACTER_STAT(MMO.Packet_Encoder.GetByte(readbyte, pos, packetByte)));
                pos += readbyte;
            }

            readbyte = sizeof(ushort);
            uint equipCount = MMO.Packet_Encoder.GetUInt16(readbyte, pos, packetByte);
            pos += readbyte;
            // Equipped items are 110 bytes each, so two items advance pos by 220.
            readbyte = 110;

            listEquipItem = new List<CSPACKET_EQUIP_ITEM>();
            for (int i = 0; i < equipCount; i++)
            {
                listEquipItem.Add(new CSPACKET_EQUIP_ITEM(MMO.Packet_Encoder.GetByte(readbyte, pos, packetByte)));
                pos += readbyte;
            }

            readbyte = sizeof(byte);
            isGuildMember = MMO.Packet_Encoder.GetBool(readbyte, pos, packetByte);
            pos += readbyte;

            // When the flag is false, no guild bytes follow, and gradeInGuild, guild_name and
            // guild_mark_id keep their defaults of 0, null and 0.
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
