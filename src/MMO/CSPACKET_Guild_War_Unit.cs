using UnityEngine;
namespace MMO
{
    /// <summary>
    /// Four UInt32 values, 16 bytes in all. Per the field notes, warUnitExp holds HP or damage
    /// depending on the unit kind.
    /// </summary>
    public struct CSPACKET_Guild_War_Unit
    {
        public uint warUnitId;                          // 전장 유닛 Id - CORE : 109, 병영 DEFENCE : 110, ATTACK: 2(영웅), 3(용병), 길드전유닛 : 108
        public uint warUnitType;                        // 전장 유닛 타입 - 2(영웅), 3(용병), 108(길드전유닛)
        public uint warUnitExp;                         // 전장 유닛 경험치 - HP or DAMAGE
        public uint warUnitLevel;                       // 전장 유닛 레벨

        /// <summary>
        /// This reads the fields in declared order and advances startPoint by 16.
        /// </summary>
        public CSPACKET_Guild_War_Unit(ref uint startPoint, byte[] _bytes)
        {
            warUnitId = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            warUnitType = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            warUnitExp = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            warUnitLevel = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
        }
    }
}
