/*
 * Carries no payload; the constructor that takes bytes only records the header and protocol
 * through the base class.
 */
namespace CHAT
{
    public class Receive_ChatAccountReadytoCheckIn : ReceivePacket
    {
        public Receive_ChatAccountReadytoCheckIn() {
        }

        public Receive_ChatAccountReadytoCheckIn(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
        }
    }
}
