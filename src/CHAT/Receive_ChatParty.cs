/*
 * Decodes a party chat line with the same layout as channel chat: a 32-bit character index, then
 * the nickname and the message, read in that order from offset 8.
 */
namespace CHAT
{
    public class Receive_ChatParty : ReceivePacket
    {
        public uint character_index;
        public string user_nickname;
        public string chat_msg;

        public Receive_ChatParty() {
        }

        public Receive_ChatParty(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            uint pos = 8;
            character_index = MMO.Packet_Encoder.GetUInt32(ref pos, packetByte);
            user_nickname = MMO.Packet_Encoder.GetString(ref pos, packetByte);
            chat_msg = MMO.Packet_Encoder.GetString(ref pos, packetByte);
        }
    }
}
