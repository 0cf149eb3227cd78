/*
 * Reads one guild member record: identity, character stats, match counts, visit and play dates,
 * war entry state, status, registration date and contribution. Reads go through a ref cursor, so
 * the statement order is the wire layout. A list of members can be read by calling the constructor
 * repeatedly with the same startPoint.
 */
using UnityEngine;

namespace MMO
{
    public struct CSPACKET_Guild_Member_Info
    {
        public ulong guildIdx;                      // 길드 인덱스
        public ulong userIdx;                       // 길드원 인덱스
        public string nickName;                     // 닉네임
        public uint charType;                       // 캐릭터 타입
        public uint charLevel;                      // 캐릭터 레벨
        public uint battlePower;                    // 전투력
        public uint memberGrade;                    // 길드 등급
        public uint playCnt;                        // 총 플레이 횟수
        public uint winCnt;                         // 총 승리 횟수
        public uint loseCnt;                        // 총 패배 횟수
        public uint drawCnt;                        // 총 무승부 횟수
        public ulong visitDate;                     // 마지막 접속 날짜
        public ulong lastPlayDate;                  // 마지막 플레이 날짜
        public ushort isEntryWar;                   // 엔트리 여부
        public byte selectedEntryWar;               // 엔트리 선택 타입
        public uint joinWarCnt;                     // 참전 횟수
        public ushort memberStatus;                 // 인원 현황 
        public ulong regDate;                       // 등록일

        /// <summary>
        /// Declared apart from the other fields but read last, after regDate; only its place in the
        /// read order affects the layout.
        /// </summary>
        public ulong guild_contribution;            // 길드 기여도

        public CSPACKET_Guild_Member_Info(ref uint startPoint, byte[] _bytes)
        {
            guildIdx = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            userIdx = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            nickName = Packet_Encoder.GetString(ref startPoint, _bytes);
            charType = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            charLevel = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            battlePower = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            memberGrade = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            playCnt = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            winCnt = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            loseCnt = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            drawCnt = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            visitDate = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            lastPlayDate = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            // isEntryWar is 2 bytes and selectedEntryWar is 1 byte, so together they take 3 bytes
            // before joinWarCnt.
            isEntryWar = Packet_Encoder.GetUInt16(ref startPoint, _bytes);
            selectedEntryWar = Packet_Encoder.GetByte(ref startPoint, _bytes);
            joinWarCnt = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            // memberStatus is a 2-byte value that sits between joinWarCnt and regDate.
            memberStatus = Packet_Encoder.GetUInt16(ref startPoint, _bytes);
            regDate = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
            guild_contribution = Packet_Encoder.GetUInt64(ref startPoint, _bytes);
        }
    }
}
