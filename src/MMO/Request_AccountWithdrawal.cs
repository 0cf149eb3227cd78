/*
 * Builds a header-only account withdrawal request.
 */
namespace MMO
{
    public class Request_AccountWithdrawal : RequestPacket
    {
        public Request_AccountWithdrawal(WorldMap_CM_Protocol cmProtocol)
        {
            header.m_message = (uint)cmProtocol;
            header.m_size = 8; //헤더8 = 8
            packetByte = new byte[header.m_size];
            protocol = cmProtocol;
        }

        /// <summary>
        /// Only the header is written, and it fills all 8 bytes of the buffer.
        /// </summary>
        public override byte[] PacketEncoder()
        {
            int offset = 0;
            offset += SetByteData(GetHeaderByte(), offset);

            return packetByte;
        }
    }
}
