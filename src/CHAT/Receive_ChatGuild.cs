/*
 * Decodes a guild chat line: after the header come a 32-bit character index and the sender's guild
 * grade byte, then the nickname and the message, each read through the shared ref cursor.
 */
namespace CHAT
{
    public class Receive_ChatGuild : ReceivePacket
    {
        public uint character_index;
        public byte gradeInGuild;
        public string user_nickname;
        public string chat_msg;

        public Receive_ChatGuild() {
        }

        public Receive_ChatGuild(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            uint pos = 8;
            character_index = MMO.Packet_Encoder.GetUInt32(ref pos, packetByte);
            gradeInGuild = MMO.Packet_Encoder.GetByte(ref pos, packetByte);
            user_nickname = MMO.Packet_Encoder.GetString(ref pos, packetByte);
            chat_msg = MMO.Packet_Encoder.GetString(ref pos, packetByte);
        }
    }
}
