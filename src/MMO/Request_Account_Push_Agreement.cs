/*
 * Builds a request carrying the push agreement choice, which is passed in as a byte.
 */
namespace MMO
{
    public class Request_Account_Push_Agreement : RequestPacket
    {
        private byte pushAgreement;

        public Request_Account_Push_Agreement(WorldMap_CM_Protocol cmProtocol, byte pushAgreement)
        {
            header.m_message = (uint)cmProtocol;
            header.m_size = 8 + 1; //헤더8 + 푸시수신여부 1 = 9
            this.pushAgreement = pushAgreement;
            // The buffer is allocated in the constructor, and PacketEncoder later writes the
            // header and then the flag into it.
            packetByte = new byte[header.m_size];
            protocol = cmProtocol;
        }

        public override byte[] PacketEncoder()
        {
            int offset = 0;
            offset += SetByteData(GetHeaderByte(), offset);
            offset += SetByteData(Packet_Encoder.GetBytes((ushort)pushAgreement), offset);

            return packetByte;
        }
    }
}
