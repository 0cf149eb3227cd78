/*
 * Decodes a crystal change notice: a signed 4-byte amount at offset 8, then the unsigned 4-byte
 * final total at offset 12.
 */
using UnityEngine;

namespace MMO
{
    public class Receive_CrystalChanged : ReceivePacket
    {
        public int nAddCrystal;
        public uint finalCrystal;

        public Receive_CrystalChanged(WorldMap_SM_Protocol _protocol, byte[] _packet) :
            base(_protocol, _packet)
        {
            uint index = 8;

            // Signed, so this amount can be negative, unlike the unsigned total read after it.
            uint size = sizeof(int);
            nAddCrystal = Packet_Encoder.GetInt(size, index, _packet);
            index += size;

            size = sizeof(uint);
            finalCrystal = Packet_Encoder.GetUInt32(size, index, _packet);
            index += size;
        }
    }
}
