/*
 * Reads a single 4-byte boss id at offset 8, the same width that Request_RandomBoss_Move sends.
 */
using UnityEngine;

namespace MMO
{
    public class Receive_RANDOMBOSS_INFO : ReceivePacket
    {
        public uint BossID;

        public Receive_RANDOMBOSS_INFO(WorldMap_SM_Protocol _protocol, byte[] _packet) :
            base(_protocol, _packet)
        {
            uint index = 8;

            uint size = sizeof(uint);
            BossID = Packet_Encoder.GetUInt32(size, index, _packet);
            index += size;

        }
    }
}
