/*
 * Reads an 8-byte user index and then a 4-byte guild member grade from a byte buffer through a ref
 * cursor.
 */
using UnityEngine;

namespace MMO
{
    public struct CSPACKET_Guild_Auth
    {
        public ulong nUserIdx;
        public uint nMemberGrade;

        public CSPACKET_Guild_Auth(ref uint startPoint, byte[] _bytes)
        {
            nUserIdx = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            nMemberGrade = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
        }
    }
}
