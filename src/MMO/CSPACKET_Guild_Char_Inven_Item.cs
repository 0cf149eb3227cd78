using UnityEngine;
namespace MMO
{
    /// <summary>
    /// This inventory entry is 18 bytes: 8 + 2 + 4 + 4. Per the field note, itemValue is a
    /// distinguishing value, not an item id.
    /// </summary>
    public struct CSPACKET_Guild_Char_Inven_Item
    {
        public ulong charIdx;                   // 캐릭터 Idx
        public ushort itemType;                 // 아이템 타입
        public uint itemId;                     // 아이템 Id
        public uint itemValue;                  // 아이템 Value (보석 구분 값임, 보석 Id가 아님)

        public CSPACKET_Guild_Char_Inven_Item(ref uint startPoint, byte[] _bytes)
        {
            charIdx = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            itemType = Packet_Encoder.GetUInt16(ref startPoint, _bytes);
            itemId = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            itemValue = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
        }
    }
}
