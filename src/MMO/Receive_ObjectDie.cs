/*
 * Decodes a server message that carries a single object ID: the 4-byte unsigned value at offset 8,
 * stored in the inherited objectID.
 */
namespace MMO
{
    public class Receive_ObjectDie : ReceivePacket
    {
        public Receive_ObjectDie()
        {
        }

        public Receive_ObjectDie(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            objectID = Packet_Encoder.GetUInt32(4, 8, _packet);
        }
    }
}
