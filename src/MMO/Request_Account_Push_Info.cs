/*
 * Sends a push key followed by a push agreement flag. The key is placed in a fixed-width field so
 * that the flag's position does not depend on the key's length.
 */
namespace MMO
{
    public class Request_Account_Push_Info : RequestPacket
    {
        private char[] pushKey;
        private byte pushAgreement;

        public Request_Account_Push_Info(WorldMap_CM_Protocol cmProtocol, string pushKey, byte pushAgreement)
        {
            header.m_message = (uint)cmProtocol;
            header.m_size = 8 + 256 + 2; //헤더8 + 푸시키256 + 푸시수신여부 2 = 266
            this.pushKey = pushKey.ToCharArray();
            this.pushAgreement = pushAgreement;
            packetByte = new byte[header.m_size];
            protocol = cmProtocol;
        }

        public override byte[] PacketEncoder()
        {
            int offset = 0;
            offset += SetByteData(GetHeaderByte(), offset);
            // The length this call returns is not used. The offset is instead moved forward by a
            // fixed amount, so keys of different lengths all put the flag at the same place.
            SetByteData(Packet_Encoder.GetBytes(pushKey), offset);
            offset += 257;
            offset += SetByteData(Packet_Encoder.GetBytes((ushort)pushAgreement), offset);

            return packetByte;
        }
    }
}
