/*
 * Holds the editable guild settings (emblem, join type, introduction, notice). The struct can be
 * built locally for sending or read back from a buffer. GetPacketSize returns the number of bytes
 * SetByte writes, so a request can be sized before serializing.
 */
using UnityEngine;

namespace MMO
{
    public struct CSPACKET_Guild_Modify
    {
        public uint markId;                         // 길드 엠블럼    
        public string joinType;                     // 가입 타입
        public string introduction;                 // 길드 소개
        public string notice;                       // 길드 공지
        public CSPACKET_Guild_Modify(uint markid_, string joinType_, string introduction_, string notice_)
        {
            markId = markid_;
            joinType = joinType_;
            introduction = introduction_;
            notice = notice_;
        }
        public CSPACKET_Guild_Modify(ref uint startPoint, byte[] _bytes)
        {
            markId = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            joinType = Packet_Encoder.GetString(ref startPoint, _bytes);
            introduction = Packet_Encoder.GetString(ref startPoint, _bytes);
            notice = Packet_Encoder.GetString(ref startPoint, _bytes);
        }

        public int GetPacketSize()
        {
            // The 6 covers the 4-byte markId plus joinType's 2-byte length prefix. Each later
            // string adds a 2-byte prefix, and each string adds 2 bytes per character plus 2 for
            // the null. For example, joinType "A", an empty introduction and notice "hi" give
            // 6+4+2+2+2+6 = 22.
            return 6 + ( joinType.Length + 1 ) * 2 + 2 + ( introduction.Length + 1 ) * 2 + 2 + ( notice.Length + 1) * 2;
        }

        public int SetByte(RequestPacket packet_, int start_point_)
        {
            // Each SetByteData result is added to start_point_, so the method returns the offset
            // just past notice.
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(markId), start_point_);
            // The prefix counts characters including the terminating null, not bytes, and is cast
            // to ushort.
            ushort len = (ushort)(joinType.Length + 1);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(len), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytesToUniCode_AddNull(joinType), start_point_);
            len = (ushort)(introduction.Length + 1);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(len), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytesToUniCode_AddNull(introduction), start_point_);
            len = (ushort)(notice.Length + 1);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(len), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytesToUniCode_AddNull(notice), start_point_);
            return start_point_;
        }
    }
}
