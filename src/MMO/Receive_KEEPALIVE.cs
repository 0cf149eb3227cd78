/*
 * Represents a keep-alive reply with no payload beyond the header.
 */
namespace MMO
{
    public class Receive_KEEPALIVE : ReceivePacket
    {
        public Receive_KEEPALIVE(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
        }
    }
}
