/*
 * Sends an auth code for a guest account link as a fixed-size character field after the header.
 */
namespace MMO
{
    public class Request_Account_Guest_Android_Link : RequestPacket
    {
        private char[] authCode;

        public Request_Account_Guest_Android_Link(WorldMap_CM_Protocol cmProtocol, string authCode)
        {
            header.m_message = (uint)cmProtocol;
            header.m_size = 8 + 101; //헤더8 + 구글인증코드 100 + 1(null char) = 109
            this.authCode = authCode.ToCharArray();
            // A new byte array starts out zeroed, so if the code is shorter than the field, the
            // unused bytes stay zero.
            packetByte = new byte[header.m_size];
            protocol = cmProtocol;
        }

        public override byte[] PacketEncoder()
        {
            int offset = 0;
            offset += SetByteData(GetHeaderByte(), offset);
            // The code is written from offset 8, and how it is converted to bytes is left to
            // Packet_Encoder.GetBytes(char[]).
            offset += SetByteData(Packet_Encoder.GetBytes(authCode), offset);

            return packetByte;
        }
    }
}
