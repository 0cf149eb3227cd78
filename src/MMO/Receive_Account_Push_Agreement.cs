/*
 * Decodes the push agreement reply as a single byte taken from right after the header.
 */
namespace MMO
{
    //푸시 동의여부 응답 패킷
    public class Receive_Account_Push_Agreement : ReceivePacket
    {
        public byte nPushAgreement;

        public Receive_Account_Push_Agreement() : base()
        {

        }

        public Receive_Account_Push_Agreement(WorldMap_SM_Protocol smProtocol, byte[] packet) : base(smProtocol, packet)
        {
            uint offset = 8;
            uint size = sizeof(byte);

            // This byte overload reads only at offset 8, so the offset is advanced by hand by
            // size.
            nPushAgreement = Packet_Encoder.GetByte(offset, packet);
            offset += size;

            protocol = smProtocol;
        }

    }
}
