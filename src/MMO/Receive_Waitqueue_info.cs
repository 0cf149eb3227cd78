/*
 * Decodes a wait queue status made of two uint sequence numbers that follow the header.
 */
using UnityEngine;

namespace MMO
{
    public class Receive_Waitqueue_info : ReceivePacket
    {
        public uint             nCurrentSequence;
        public uint             nMySequence;

        public Receive_Waitqueue_info() : base()
        {
  
        }
        public Receive_Waitqueue_info(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint offset = 8;

            // 순번
            uint size = sizeof(uint);

            // The current sequence is at bytes 8 to 11 and the caller's own sequence at bytes 12
            // to 15.
            nCurrentSequence = Packet_Encoder.GetUInt32(size, offset, _packet); offset += size;
            nMySequence = Packet_Encoder.GetUInt32(size, offset, _packet); offset += size;

            protocol = _protocol;
        }
    }
}
