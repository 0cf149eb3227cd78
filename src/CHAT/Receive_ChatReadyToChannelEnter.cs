/*
 * Has no payload; constructing it from bytes only reads the header and stores the protocol.
 */
namespace CHAT
{
    public class Receive_ChatReadyToChannelEnter : ReceivePacket
    {
        public Receive_ChatReadyToChannelEnter() { }

        public Receive_ChatReadyToChannelEnter(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
        }
    }
}
