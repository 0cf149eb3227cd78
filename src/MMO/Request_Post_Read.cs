/*
 * Builds a 16-byte request: the 8-byte header, then the 8-byte index of the post to read.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Post_Read : RequestPacket
    {
        private ulong nPostIdx;
        public Request_Post_Read(WorldMap_CM_Protocol _protocol, ulong post_guid_)
        {
            protocol = _protocol;

            header.m_message = (uint)(protocol);
            header.m_size = 8 + 8;//Header 8 + 8
            nPostIdx = post_guid_;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int index = 0;
            index += SetByteData(GetHeaderByte(), index);
            // The index fills offsets 8 to 15, the last bytes of packetByte.
            index += SetByteData(Packet_Encoder.GetBytes(nPostIdx), index);
            return packetByte;
        }
    }
}
