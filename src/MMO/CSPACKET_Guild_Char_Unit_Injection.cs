using UnityEngine;
namespace MMO
{
    /// <summary>
    /// Per-character unit gain values followed by a 64-bit timestamp, 20 bytes in all. Per the
    /// field note, lastDate must be kept because a refresh may leave the values unchanged.
    /// </summary>
    public struct CSPACKET_Guild_Char_Unit_Injection
    {
        public uint mercValue;                  // 길드전 유닛 획득 정보
        public uint mercBossValue;              // 원정대 유닛 획득 정보
        public uint towerValue;                 // 무한의 탑 유닛 획득 정보
        public ulong lastDate;                  // 기사단의 경우 갱신 후 변화가 없으면, 언제 갱신했는지 알려줄 수 없으니
                                                // 보석의 경우 이게 그 슬롯에 획득한 시간임, 기사단은 이게 변화가 없는 걸 수도 있어서 정확한 갱신 시간을 알려주기 위함임, 클라이언트에서 해당 캐릭터가 생성될 때 멤버 변수로 계속 저장해야 됨
        public CSPACKET_Guild_Char_Unit_Injection(ref uint startPoint, byte[] _bytes)
        {
            mercValue = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            mercBossValue = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            towerValue = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            lastDate = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
        }
    }
}
