/*
 * Requests the player's skill state and parses the reply. The request is a bare 8-byte header with
 * no payload. The reply reads three 4-byte point values, three 4-byte equipped skill ids, a 2-byte
 * skill count and then that many 52-byte skill records, each handed to CSPACKET_SKILLINFO.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

namespace MMO
{
    public class Request_Skill_Info : RequestPacket
    {
        public Request_Skill_Info(WorldMap_CM_Protocol _protocol)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            // Only the header is sent, so the size is the 8 header bytes.
            header.m_size = 8;

            packetByte = new byte[header.m_size];

        }

        public override byte[] PacketEncoder()
        {
            int size = 0;

            size += SetByteData(GetHeaderByte(), size);

            return packetByte;
        }
    }

    public class Receive_Skill_Info : ReceivePacket
    {
        public uint cur_skill_point;        // 가지고 있는 스킬 포인트
        public uint max_skill_point;        // 최대 가지고 있을 수 있는 스킬포인트
        public uint buy_skill_point;        // 구매한 스킬 포인트
        public uint[] select_skill;         // 장착한 스킬
        public ushort skill_count;          // 보유하고있는 스킬 갯수
        public List<CSPACKET_SKILLINFO> listSkill;

        public Receive_Skill_Info(WorldMap_SM_Protocol _protocol, byte[] _bytes) : base(_protocol, _bytes)
        {
            // Reply layout: points at 8, 12 and 16; selected skills at 20, 24 and 28; count at 32;
            // records from 34.
            uint offset = 8;
            uint size = 0;

            size = 4;
            cur_skill_point = Packet_Encoder.GetUInt32(size, offset, _bytes);
            offset += size;

            size = 4;
            max_skill_point = Packet_Encoder.GetUInt32(size, offset, _bytes);
            offset += size;

            size = 4;
            buy_skill_point = Packet_Encoder.GetUInt32(size, offset, _bytes);
            offset += size;

            size = 4;
            // Exactly three selected-skill slots are read, not driven by any count.
            select_skill = new uint[3];
            for (int i = 0; i < 3; ++i)
            {
                select_skill[i] = Packet_Encoder.GetUInt32(size, offset, _bytes);
                offset += size;
            }

            size = 2;
            skill_count = Packet_Encoder.GetUInt16(size, offset, _bytes);
            offset += size;

            // Each skill record spans 52 bytes, so with skill_count 2 they start at 34 and 86; a
            // count of 0 leaves listSkill empty.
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
