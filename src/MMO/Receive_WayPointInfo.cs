/*
 * Parses a waypoint list: a 2-byte count at offset 8, then that many 4-byte values, stored in an
 * array sized to the count.
 */
using UnityEngine;

namespace MMO
{
    public class Receive_WayPointInfo : ReceivePacket
    {
        public ushort nCount;
        public uint[] arrWayPoint;

        public Receive_WayPointInfo() { }
        public Receive_WayPointInfo(WorldMap_SM_Protocol _protocol, byte[] _packet) :
            base(_protocol, _packet)
        {
            uint index = 8;

            uint size = sizeof(ushort);
            nCount = Packet_Encoder.GetUInt16(size, index, _packet);
            index += size;

            size = sizeof(uint);
            arrWayPoint = new uint[nCount];
            // With a count of 3, the values are read at offsets 10, 14 and 18. A count of 0 gives
            // an empty array, not null.
            for (int i = 0; i < nCount; i++)
            {
                arrWayPoint[i] = Packet_Encoder.GetUInt32(size, index, _packet);
                index += size;
            }
                
        }
    }
}
