/*
 * Builds a 12-byte waypoint move request: the 8-byte header, then the waypoint index as 4 bytes.
 */
using UnityEngine;

namespace MMO
{
    public class Request_WayPointMove : RequestPacket
    {
        /// <summary>
        /// The constructor stores the full index in this 4-byte
        /// field.
        /// </summary>
        public uint nWayPointIndex;

        public Request_WayPointMove(WorldMap_CM_Protocol _protocol, int _WayPointIndex)
        {
            header.m_message = (uint)_protocol;
            header.m_size = 12;//Header 4 + 8

            // The cast to uint keeps all 32 bits, so a negative int wraps: -2 becomes 4294967294.
            nWayPointIndex = (uint)_WayPointIndex;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int index = 0;
            index += SetByteData(GetHeaderByte(), index);
            // The index is written at offset 8 and fills the buffer to its end.
            index += SetByteData(Packet_Encoder.GetBytes(nWayPointIndex), index);

            return packetByte;
        }
    }

}
