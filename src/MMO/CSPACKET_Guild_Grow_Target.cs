/*
 * Reads three 4-byte growth targets (guild war, expedition, infinite tower), in that order,
 * through a ref cursor.
 */
using UnityEngine;

namespace MMO
{
    public struct CSPACKET_Guild_Grow_Target
    {
        public uint growTargetMerc;
        public uint growTargetMercBoss;
        public uint growTargetTower;

        public CSPACKET_Guild_Grow_Target(ref uint startPoint, byte[] _bytes)
        {
            growTargetMerc = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            growTargetMercBoss = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            growTargetTower = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
        }
    }
}
