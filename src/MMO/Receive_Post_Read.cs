/*
 * Hands a fixed 410-byte block at offset 8 to CSPACKET_POST_READ_INFO for decoding. Nothing else
 * in the packet is parsed.
 */
using UnityEngine;

namespace MMO
{
    public class Receive_Post_Read : ReceivePacket
    {
        public CSPACKET_POST_READ_INFO sInfo;
        public Receive_Post_Read(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
            : base(_protocol, _packetByte)
        {
            uint index = 8;

            uint size = 410; //post read info size
            sInfo = new CSPACKET_POST_READ_INFO(Packet_Encoder.GetByte(size, index, _packetByte));
            index += size;
        }
    }
}
