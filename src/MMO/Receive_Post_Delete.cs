/*
 * Reads the 8-byte post index at offset 8, the same width that Request_Post_Delete sends.
 */
using UnityEngine;

namespace MMO
{
    public class Receive_Post_Delete : ReceivePacket
    {
        public ulong nPostIdx;
        public Receive_Post_Delete(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
            : base(_protocol, _packetByte)
        {
            uint index = 8;

            uint size = 8;
            nPostIdx = Packet_Encoder.GetUInt64(size, index, _packetByte);
            index += size;
        }
    }
}
