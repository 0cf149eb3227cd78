/*
 * Reads one 2-byte combo count from the received packet, starting at offset 8 where the body
 * follows the header.
 */
using UnityEngine;

namespace MMO
{
    public class Receive_ComboHitInfo : ReceivePacket
    {
        public ushort comboCount;

        public Receive_ComboHitInfo(WorldMap_SM_Protocol _protocol, byte[] _packet) :
            base(_protocol, _packet)
        {
            uint index = 8;

            uint size = sizeof(ushort);
            comboCount = Packet_Encoder.GetUInt16(size, index, _packet);
            index += size;
        }
    }
}
