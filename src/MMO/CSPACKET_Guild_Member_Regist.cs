/*
 * Reads an 8-byte guild index followed by a variable-length join type string through a ref cursor.
 */
using UnityEngine;
namespace MMO
{
    public struct CSPACKET_Guild_Member_Regist
    {
        public ulong guildIdx;                  // 길드 idx
        public string joinType;                 // 가입타입

        public CSPACKET_Guild_Member_Regist(ref uint startPoint, byte[] _bytes)
        {
            guildIdx = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            joinType = Packet_Encoder.GetString(ref startPoint, _bytes);
        }
    }
}
