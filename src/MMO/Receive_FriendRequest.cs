/*
 * Friend request reply with no payload fields: the constructor only hands the protocol and bytes
 * to ReceivePacket.
 */
namespace MMO
{
    public class Receive_FriendRequest : ReceivePacket
    {
        public Receive_FriendRequest()
        {

        }

        public Receive_FriendRequest(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {            
        }
    }
}
