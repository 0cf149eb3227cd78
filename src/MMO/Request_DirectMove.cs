/*
 * Builds a 12-byte move request: the 8-byte header, then the map object index as 4 bytes.
 */
using UnityEngine;

namespace MMO
{
    // 다른 타운으로 이동
    public class Request_DirectMove:RequestPacket
    {
        public uint baseMapObjIndex;
        public Request_DirectMove(WorldMap_CM_Protocol _protocol,int index)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            header.m_size = 12; // Header(4) + index(4)
            // The int argument is cast to uint, so a negative index wraps: -1 becomes 4294967295.
            baseMapObjIndex = (uint)index;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int index = 0;
            index += SetByteData(GetHeaderByte(), index);
            index += SetByteData(Packet_Encoder.GetBytes(baseMapObjIndex), index);

            return packetByte;
        }
    }
}
