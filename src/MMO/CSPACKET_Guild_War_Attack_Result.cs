/*
 * Holds a guild war attack result: opponent nickname, score, three destruction counts and a
 * success flag. It can be built locally and written with SetByte, or read from a buffer.
 * GetPacketSize returns the bytes SetByte writes: a length-prefixed string followed by 18 bytes of
 * numbers.
 */
using UnityEngine;
namespace MMO
{
    public struct CSPACKET_Guild_War_Attack_Result
    {
        public string enemyNickname;    // 상대 닉네임
        public uint score;              // 점수
        public uint destroyGuard;       // 중요시설 파괴 수(TEMP: 항상 0)
        public uint destroyTower;       // 진영타워 파괴 수
        public uint destroyMerc;        // 병영 파괴 수
        public ushort isSuccess;         // 성공여부 - TEMP 사용할일 있을지 몰라서 넣었음, 게임서버에서는 체크후 RLT 대신 RESULT에 false 넣어서 보내줄 것

        public CSPACKET_Guild_War_Attack_Result(string enemy_nick_name_, uint score_, uint destroy_guard_, uint destroy_tower_, uint destroy_merc_, ushort is_success_)
        {
            enemyNickname = enemy_nick_name_;
            score = score_;
            destroyGuard = destroy_guard_;
            destroyTower = destroy_tower_;
            destroyMerc = destroy_merc_;
            isSuccess = is_success_;
        }

        public CSPACKET_Guild_War_Attack_Result(ref uint startPoint, byte[] _bytes)
        {
            enemyNickname = Packet_Encoder.GetString(ref startPoint, _bytes);
            score = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            destroyGuard = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            destroyTower = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            destroyMerc = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            isSuccess = Packet_Encoder.GetUInt16(ref startPoint, _bytes);
        }

        public int GetPacketSize()
        {
            // A 2-byte prefix, 2 bytes per nickname character plus 2 for the null, then four
            // 4-byte counts and the 2-byte isSuccess. A 3-character nickname gives 2+8+16+2 = 28.
            return 2 + ( enemyNickname.Length + 1 ) * 2 + 4 + 4 + 4 + 4 + 2;
        }

        public int SetByte(RequestPacket packet_, int start_point_)
        {
            // The prefix is a character count including the null, cast to ushort.
            ushort len = (ushort)(enemyNickname.Length + 1);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(len), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytesToUniCode_AddNull(enemyNickname), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(score), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(destroyGuard), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(destroyTower), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(destroyMerc), start_point_);
            // isSuccess is written as 2 bytes because the field is a ushort.
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(isSuccess), start_point_);
            return start_point_;
        }        
    }
}
