/*
 * Decodes an item-acquisition notice. The payload is a counted UTF-16 nickname trimmed at its
 * null, then a 32-bit item id, a quality byte, an 8-byte attribute record and a 32-bit character
 * type.
 */
namespace CHAT
{
    public class Receive_ChatSystemGetItem : ReceivePacket
    {
        public string user_nickname;
        public uint itemId;
        public byte quality_grade;
        public CSPACKET_ATTRIBUTE attribute;
        public uint characterType;

        public Receive_ChatSystemGetItem()
        {
        }
        public Receive_ChatSystemGetItem(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            uint pos = 8;

            uint readbyte = sizeof(ushort);
            uint nick_cnt = MMO.Packet_Encoder.GetUInt16(readbyte, pos, packetByte);
            pos += readbyte;

            readbyte = nick_cnt * 2; // utf16 ha ch 을 위해서 2byte 로 계산한다.
            user_nickname = MMO.Packet_Encoder.GetStringToUnicode(readbyte, pos, packetByte);
            pos += readbyte;
            user_nickname = user_nickname.Substring(0, user_nickname.IndexOf('\0'));

            // With a nickname count of 3 (two letters plus the null), the text fills bytes 10-15.
            // The item id then sits at 16, the quality byte at 20, the attribute at 21-28 and
            // characterType at 29.
            readbyte = sizeof(uint);
            itemId = MMO.Packet_Encoder.GetUInt32(readbyte, pos, packetByte);
            pos += readbyte;

            readbyte = sizeof(byte);
            quality_grade = MMO.Packet_Encoder.GetByte(pos, packetByte);
            pos += readbyte;

            readbyte = 8;
            attribute = new CSPACKET_ATTRIBUTE(MMO.Packet_Encoder.GetByte(readbyte, pos, packetByte));
            pos += readbyte;

            readbyte = sizeof(uint);
            characterType = MMO.Packet_Encoder.GetUInt32(readbyte, pos, packetByte);
            pos += readbyte;
        }
    }
}
