/*
 * Represents a server-ready message that carries no payload beyond the header.
 */
namespace MMO
{
    public class Receive_Account_server_ready : ReceivePacket
    {
        public Receive_Account_server_ready(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
        }
    }
}
