/*
 * Holds a new guild's name, emblem, join type, introduction and notice for a registration request;
 * a second constructor reads the same fields back from a buffer. SetByte writes the fields in the
 * same order that constructor reads them. GetPacketSize returns the number of bytes SetByte
 * writes.
 */
using UnityEngine;

namespace MMO
{
    public struct CSPACKET_Guild_Regist
    {
        public string name;                         // 길드 이름
        public uint markId;                         // 길드 엠블럼    
        public string joinType;                     // 가입 타입
        public string introduction;                 // 길드 소개
        public string notice;                       // 길드 공지

        public CSPACKET_Guild_Regist(string name_, uint mark_id_, string join_type_, string introduction_, string notice_)
        {
            name = name_;
            markId = mark_id_;
            joinType = join_type_;
            introduction = introduction_;
            notice = notice_;
        }

        public CSPACKET_Guild_Regist(ref uint startPoint, byte[] _bytes)
        {
            name = Packet_Encoder.GetString(ref startPoint, _bytes);
            markId = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            joinType = Packet_Encoder.GetString(ref startPoint, _bytes);
            introduction = Packet_Encoder.GetString(ref startPoint, _bytes);
            notice = Packet_Encoder.GetString(ref startPoint, _bytes);
        }

        public int GetPacketSize()
        {
            // The 12 is name's 2-byte prefix, the 4-byte markId and three more 2-byte prefixes.
            // Each string then adds 2 bytes per character plus 2 for the null, so name "Ab" with
            // three empty strings gives 12+6+2+2+2 = 24.
            return 12 + ( name.Length + 1 ) * 2 + ( joinType.Length + 1 ) * 2 + ( introduction.Length + 1 ) * 2 + ( notice.Length + 1 ) * 2;
        }

        public int SetByte(RequestPacket packet_, int start_point_)
        {
            // Unlike CSPACKET_Guild_Modify, name comes first here, ahead of markId.
            ushort len = (ushort)(name.Length + 1);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(len), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytesToUniCode_AddNull(name), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(markId), start_point_);
            len = (ushort)(joinType.Length + 1);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(len), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytesToUniCode_AddNull(joinType), start_point_);
            len = (ushort)(introduction.Length + 1);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(len), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytesToUniCode_AddNull(introduction), start_point_);
            len = (ushort)(notice.Length + 1);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(len), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytesToUniCode_AddNull(notice), start_point_);       
            // Returns the offset just past notice, where the caller's next write can begin.
            return start_point_;
        }
    }
}
