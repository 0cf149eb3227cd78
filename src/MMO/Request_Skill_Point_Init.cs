/*
 * Builds the request to reset skill points and parses the reply. The request writes the header, a
 * type byte and a 4-byte skill id. The reply reads the type, three 8-byte currency values, current
 * and maximum skill points, a 2-byte skill count and that many 52-byte skill records, each handed
 * to CSPACKET_SKILLINFO. Offsets advance by each field's size, so the field order must match the
 * server's layout.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

namespace MMO
{
    public class Request_Skill_Point_Init : RequestPacket
    {
        public byte type;
        public uint skill_id;

        public Request_Skill_Point_Init(WorldMap_CM_Protocol _protocol, int _type, int _skill_id)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            // 8 header + 1 type + 4 skill_id = 13.
            header.m_size = 13;

            type = (byte)_type;
            skill_id = (uint)_skill_id;

            packetByte = new byte[header.m_size];

        }

        public override byte[] PacketEncoder()
        {
            int size = 0;

            size += SetByteData(GetHeaderByte(), size);
            size += SetByteData(type, size);
            size += SetByteData(Packet_Encoder.GetBytes(skill_id), size);

            return packetByte;
        }
    }
    public class Receive_Skill_Point_Init : ReceivePacket
    {
        public byte type;
        public ulong gold;
        public ulong cash_green;
        public ulong cash_red;
        public uint cur_skill_point;
        public uint max_skill_point;
        public ushort skill_count;          // 보유하고있는 스킬 갯수
        public List<CSPACKET_SKILLINFO> listSkill;

        public Receive_Skill_Point_Init(WorldMap_SM_Protocol _protocol, byte[] _bytes) : base(_protocol, _bytes)
        {
            // Reply layout: type at 8, gold at 9, cash_green at 17, cash_red at 25,
            // cur_skill_point at 33, max_skill_point at 37, skill_count at 41, records from 43.
            uint offset = 8;
            uint size = 0;

            size = 1;
            type = Packet_Encoder.GetByte(offset, _bytes);
            offset += size;

            size = 8;
            gold = Packet_Encoder.GetUInt64(size, offset, _bytes);
            offset += size;

            size = 8;
            cash_green = Packet_Encoder.GetUInt64(size, offset, _bytes);
            offset += size;

            size = 8;
            cash_red = Packet_Encoder.GetUInt64(size, offset, _bytes);
            offset += size;

            size = 4;
            cur_skill_point = Packet_Encoder.GetUInt32(size, offset, _bytes);
            offset += size;

            size = 4;
            max_skill_point = Packet_Encoder.GetUInt32(size, offset, _bytes);
            offset += size;

            size = 2;
            skill_count = Packet_Encoder.GetUInt16(size, offset, _bytes);
            offset += size;

            // Each record spans 52 bytes, so with skill_count 2 they start at 43 and 95; a count
            // of 0 leaves listSkill empty.
            size = 52;
            listSkill = new List<CSPACKET_SKILLINFO>();
            for (int i = 0; i < skill_count; ++i)
            {
                listSkill.Add(new CSPACKET_SKILLINFO(Packet_Encoder.GetByte(size, offset, _bytes)));
                offset += size;
            }
        }
    }
}
