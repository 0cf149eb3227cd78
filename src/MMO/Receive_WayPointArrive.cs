/*
 * Reads the 4-byte waypoint index at offset 8, the same width that Request_WayPointArrive sends.
 * Index is not advanced afterwards, because nothing follows.
 */
using UnityEngine;

namespace MMO
{
    public class Receive_WayPointArrive : ReceivePacket
    {
        public uint nWayPointIndex;
        public Receive_WayPointArrive() { }
        public Receive_WayPointArrive(WorldMap_SM_Protocol _protocol, byte[] _packet) :
            base(_protocol, _packet)
        {
            uint index = 8;

            uint size = sizeof(uint);
            nWayPointIndex = Packet_Encoder.GetUInt32(size, index, _packet);
        }
    }
}
