/*
 * Sends the client version as four ints after the header. Each part is written 4 bytes wide, in
 * the order they are passed in.
 */
namespace MMO
{
    public class Request_Client_Version_Check : RequestPacket
    {
        private int nVersion1;
        private int nVersion2;
        private int nVersion3;
        private int nVersion4;

        /// <summary>
        /// The parameter order sets the byte order on the wire: major at 8, minor at 12, build at
        /// 16, revision at 20.
        /// </summary>
        public Request_Client_Version_Check(WorldMap_CM_Protocol cmProtocol, int major, int minor, int build, int revision)
        {
            header.m_message = (uint)cmProtocol;
            header.m_size = 8 + 16; //헤더8 + 버전4*4 = 24
            nVersion1 = major;
            nVersion2 = minor;
            nVersion3 = build;
            nVersion4 = revision;
            packetByte = new byte[header.m_size];
            protocol = cmProtocol;
        }

        public override byte[] PacketEncoder()
        {
            int offset = 0;
            offset += SetByteData(GetHeaderByte(), offset);
            // Every SetByteData call returns the number of bytes written. This moves offset in
            // steps of 4 from 8 up to 24, which matches header.m_size.
            offset += SetByteData(Packet_Encoder.GetBytes(nVersion1), offset);
            offset += SetByteData(Packet_Encoder.GetBytes(nVersion2), offset);
            offset += SetByteData(Packet_Encoder.GetBytes(nVersion3), offset);
            offset += SetByteData(Packet_Encoder.GetBytes(nVersion4), offset);

            return packetByte;
        }
    }
}
