/*
 * Carries guild search filters: a name, three join types, experience and war ranks, a level, a
 * member-count range and a from value. The ten-argument constructor builds the filters for
 * sending, SetByte writes them into a request, and the buffer constructor reads the same layout
 * back. GetPacketSize has to stay in step with SetByte whenever a field is added or moved.
 */
using UnityEngine;
using System;

namespace MMO
{
    public struct CSPACKET_Guild_Search_Info
    {
        public string guildName;
        public string joinTypeA;
        public string joinTypeB;
        public string joinTypeC;
        public uint expRank;
        public uint warRank;
        public uint level;
        public uint memMin;
        public uint memMax;
        public uint from;

        public CSPACKET_Guild_Search_Info(string guild_name_,
            string join_type_A_, string join_type_B_, string join_type_C_,
            uint expRank_, uint warRank_,
            uint level_,
            uint mem_min_, uint mem_max_, uint from_)
        {
            // Only guildName is replaced with an empty string when null. joinTypeA to joinTypeC
            // are stored as given and must be non-null before GetPacketSize or SetByte reads their
            // Length.
            guildName = guild_name_ ?? String.Empty;
            joinTypeA = join_type_A_;
            joinTypeB = join_type_B_;
            joinTypeC = join_type_C_;           
            expRank = expRank_;
            warRank = warRank_;
            level = level_;
            memMin = mem_min_;
            memMax = mem_max_;
            from = from_;
        }

        public CSPACKET_Guild_Search_Info(ref uint startPoint, byte[] _bytes)
        {
            guildName = Packet_Encoder.GetString(ref startPoint, _bytes);
            joinTypeA = Packet_Encoder.GetString(ref startPoint, _bytes);
            joinTypeB = Packet_Encoder.GetString(ref startPoint, _bytes);
            joinTypeC = Packet_Encoder.GetString(ref startPoint, _bytes);
            expRank = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            warRank = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            level = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            memMin = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            memMax = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
            from = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
        }

        public int GetPacketSize()
        {
            // Each of the four strings costs a 2-byte prefix, 2 bytes per character and 2 for the
            // null; six 4-byte values follow. For example, an empty name and join types "A", "B"
            // and "C" give 4 + 3×6 + 24 = 46.
            return 2 + ( guildName.Length + 1 ) * 2 + 2 + ( joinTypeA.Length + 1 ) * 2 + 2 + ( joinTypeB.Length + 1 ) * 2 + 2 + ( joinTypeC.Length + 1 ) * 2 + 4 + 4 + 4 + 4 + 4 + 4;
        }

        public int SetByte(RequestPacket packet_, int start_point_)
        {
            // Each string is written as a ushort character count including the null, followed by
            // the encoded text with its null.
            ushort len = (ushort)(guildName.Length + 1);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(len), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytesToUniCode_AddNull(guildName), start_point_);
            len = (ushort)(joinTypeA.Length + 1);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(len), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytesToUniCode_AddNull(joinTypeA), start_point_);
            len = (ushort)(joinTypeB.Length + 1);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(len), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytesToUniCode_AddNull(joinTypeB), start_point_);
            len = (ushort)(joinTypeC.Length + 1);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(len), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytesToUniCode_AddNull(joinTypeC), start_point_);
            // The six 4-byte values follow the strings in the same order the buffer constructor
            // reads them.
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(expRank), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(warRank), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(level), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(memMin), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(memMax), start_point_);
            start_point_ += packet_.SetByteData(Packet_Encoder.GetBytes(from), start_point_);

            return start_point_;
        }
    }
}
