/*
 * The character creation reply takes no fields beyond the base packet data and only records its
 * protocol.
 */
namespace MMO
{
    public class Receive_Character_create : ReceivePacket
    {
        public Receive_Character_create() : base()
        {
        }
        public Receive_Character_create(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {

            protocol = _protocol;
        }
    }
}
