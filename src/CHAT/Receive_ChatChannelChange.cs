/*
 * Decodes the reply to a channel change, which is a single result byte at offset 8, right after
 * the header.
 */
namespace CHAT
{
    public class Receive_ChatChannelChange : ReceivePacket
    {
        public byte result;

        public Receive_ChatChannelChange() {
        }

        public Receive_ChatChannelChange(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            uint pos = 8;

            uint readbyte = sizeof(byte);
            result = MMO.Packet_Encoder.GetByte(pos, packetByte);
            pos += readbyte;
        }
    }
}
