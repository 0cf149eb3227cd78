/*
 * Decodes the push info reply: a ushort result at bytes 8 and 9, then a one-byte agreement flag.
 */
namespace MMO
{
    //푸시 정보 응답 패킷
    public class Receive_Account_Push_Info : ReceivePacket
    {
        public ushort result;
        public byte nPushAgreement;
        
        public Receive_Account_Push_Info() : base()
        {

        }

        public Receive_Account_Push_Info(WorldMap_SM_Protocol smProtocol, byte[] packet) : base(smProtocol, packet)
        {
            uint offset = 8;
            uint size = sizeof (ushort);
            
            result = Packet_Encoder.GetUInt16(size, offset, packet);
            offset += size;
            
            size = sizeof(byte);

            // After the 2-byte result the offset is 10, so the flag comes from byte 10.
            nPushAgreement = Packet_Encoder.GetByte(offset, packet);
            offset += size;
            
            protocol = smProtocol;
        }

    }
}
