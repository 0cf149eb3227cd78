/*
 * Decodes the account withdrawal reply as one ushort result code, read from bytes 8 and 9.
 */
namespace MMO
{
    public class Receive_Account_Withdrawal : ReceivePacket
    {
        public ushort nResult;

        public Receive_Account_Withdrawal() : base()
        {

        }

        public Receive_Account_Withdrawal(WorldMap_SM_Protocol smProtocol, byte[] packet) : base(smProtocol, packet)
        {
            uint offset = 8;
            uint size = sizeof(ushort);

            nResult = Packet_Encoder.GetUInt16(size, offset, packet);
            offset += size;

            protocol = smProtocol;
        }
    }
}
