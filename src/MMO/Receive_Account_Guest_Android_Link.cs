/*
 * Decodes the reply to a guest account link as a single ushort result code taken from right after
 * the header.
 */
namespace MMO
{
    public class Receive_Account_Guest_Android_Link : ReceivePacket
    {
        public ushort result;
        public Receive_Account_Guest_Android_Link() : base()
        {

        }

        public Receive_Account_Guest_Android_Link(WorldMap_SM_Protocol smProtocol, byte[] packet) : base(smProtocol, packet)
        {
            uint offset = 8;
            uint size = sizeof(ushort);

            // This overload takes the size and offset explicitly, so the offset is advanced by
            // hand afterwards.
            result = Packet_Encoder.GetUInt16(size, offset, packet);
            offset += size;
            
            protocol = smProtocol;
        }
    }
}
