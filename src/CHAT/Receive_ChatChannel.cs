/*
 * Decodes a channel chat line whose payload, starting after the 8-byte header, holds a 32-bit
 * character index followed by the nickname and the message.
 */
namespace CHAT
{
    public class Receive_ChatChannel : ReceivePacket
    {
        public uint character_index;
        public string user_nickname;
        public string chat_msg;

        public Receive_ChatChannel() {
        }

        public Receive_ChatChannel(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            // The ref overloads share one cursor, so each read continues from where the previous
            // one stopped.
            uint pos = 8;
            character_index = MMO.Packet_Encoder.GetUInt32(ref pos, packetByte);
            user_nickname = MMO.Packet_Encoder.GetString(ref pos, packetByte);
            chat_msg = MMO.Packet_Encoder.GetString(ref pos, packetByte);
        }
    }
}
