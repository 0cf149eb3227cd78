/*
 * Reads one guild join applicant from a byte buffer, in this order: user index, nickname,
 * character type, level, battle power and registration date.
 */
using UnityEngine;
namespace MMO
{
    public struct CSPACKET_Guild_Approval_Info
    {
        public ulong userIdx;
        public string nickName;
        public uint charType;
        public uint charLevel;
        public uint battlePower;
        public ulong regDate;

        /// <summary>
        /// startPoint is passed by ref, so the caller sees where reading stopped and can read
        /// several applicants back to back from one buffer.
        /// </summary>
        public CSPACKET_Guild_Approval_Info(ref uint startPoint, byte[] _bytes)
        {
            userIdx = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            nickName = Packet_Encoder.GetString(ref startPoint, _bytes);
            charType = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            charLevel = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            battlePower = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            regDate = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
        }
    }
}
