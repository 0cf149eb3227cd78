/*
 * Builds a 12-byte request: the 8-byte header followed by the 4-byte random boss index, the same
 * width that Receive_RANDOMBOSS_INFO reads as BossID.
 */
using UnityEngine;

namespace MMO
{
    public class Request_RandomBoss_Move : RequestPacket
    {
        private uint nRandomBossIndex;

        public Request_RandomBoss_Move(WorldMap_CM_Protocol _protocol, uint _bossid)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            header.m_size = 12; // Header(4) + index(4)
            nRandomBossIndex = _bossid;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int index = 0;
            index += SetByteData(GetHeaderByte(), index);
            // The index fills offsets 8 to 11, ending at the last byte of the packet.
            index += SetByteData(Packet_Encoder.GetBytes(nRandomBossIndex), index);

            return packetByte;
        }
    }
}
