/*
 * Decodes the channel-enter reply, whose only payload field is a 16-bit channel id at bytes 8-9.
 */
namespace CHAT
{
    public class Receive_ChatChannelEnter : ReceivePacket
    {
        public ushort channel_id;

        public Receive_ChatChannelEnter() { }
        
        public Receive_ChatChannelEnter(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            uint pos = 8;
            channel_id = MMO.Packet_Encoder.GetUInt16(ref pos, packetByte);
        }
    }
}
