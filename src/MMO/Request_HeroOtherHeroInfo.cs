/*
 * Builds the client's request for another player's character information and decodes the server's
 * profile reply. The request is 46 bytes: the header, a 34-byte UTF-16 nickname slot and a 32-bit
 * character type. The reply is read field by field from offset 8 with one running offset, mixing
 * variable-length strings, two counted equipment lists and fixed-width numbers. Each field's
 * position therefore depends on every field before it, and the read order must match the server's.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using System.Text;

namespace MMO
{
    /// <summary>
    /// 다른 플레이어 캐릭터 정보 요청
    /// </summary>
    public class Request_HeroOtherHeroInfo : RequestPacket
    {
        public string nickName;
        public uint char_type;


        public Request_HeroOtherHeroInfo(WorldMap_CM_Protocol _protocol, string _nick_name, int _char_type)
        {
            protocol = _protocol;

            header.m_message = (uint)_protocol;
            // 46 = 8-byte header + 34-byte nickname slot + 4-byte char_type.
            header.m_size = (uint)(8 + 34 + 4);

            nickName = _nick_name;
            char_type = (uint)_char_type;



            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            Int32 iOffset = 0;
            iOffset += SetByteData(GetHeaderByte(), iOffset);

            Int32 size = 34;
            byte[] spot = new byte[size];
            // Up to 17 UTF-16 code units fit in the 34-byte slot, and unused bytes are left zero.
            // A longer nickname makes GetBytes throw ArgumentException, and a null one throws on
            // Length.
            Encoding.Unicode.GetBytes(nickName, 0, nickName.Length, spot, 0);

            iOffset += SetByteData(spot, iOffset);

            iOffset += SetByteData(Packet_Encoder.GetBytes(char_type), iOffset);

            return packetByte;
        }
    }

    /// <summary>
    /// 다른 플레이어 캐릭터 정보 응답
    /// </summary>
    public class Receive_HeroOtherHeroInfo : ReceivePacket
    {
        public string nickname;         // 캐릭터 닉네임
        public uint char_type;          // 캐릭터 타입
        public uint char_level;         // 캐릭터 레벨
        public uint char_battle_power;  // 캐릭터 전투력
        public Byte jobStep;
        public string guild_name;
        public uint grade_in_guild;
        public uint guild_mark_id;
        public List<CSPACKET_EQUIPITEMINFO> listEquips;
        public List<CSPACKET_EQUIPITEMINFO> listEquipCostumes;
        public Byte[] costume_show;     // 코스튬 아이템이 표시될 여부. [0][1][2][3] = 식별자, 얼굴, 머리, 날개 (0 : 표시 안함, 1 : 표시)
        public uint story_stage_id;
        public uint trial_stage_id;
        public uint seal_stage_id;
        public uint combat_grade;
        public ulong combat_rank;
        public ulong battle_power_rank;
        public ulong attend_check_count; //출석 누적 수 
        public bool is_my_friend;

        public Receive_HeroOtherHeroInfo() : base()
        {

        }

        public Receive_HeroOtherHeroInfo(WorldMap_SM_Protocol _protocol, byte[] _packet)
            : base(_protocol, _packet)
        {
            UInt32 offset = 8;
            // The ref overloads share offset, so after the variable-length nickname every later
            // field's position shifts with the string's encoded length.
            nickname = Packet_Encoder.GetString(ref offset, _packet);
            char_type = Packet_Encoder.GetUInt32(ref offset, _packet);
            char_level = Packet_Encoder.GetUInt32(ref offset, _packet);
            char_battle_power = Packet_Encoder.GetUInt32(ref offset, _packet);
            jobStep = Packet_Encoder.GetByte(ref offset, _packet);

            guild_name = Packet_Encoder.GetString(ref offset, _packet);
            grade_in_guild = Packet_Encoder.GetUInt32(ref offset, _packet);
            guild_mark_id = Packet_Encoder.GetUInt32(ref offset, _packet);

            // Equipped items and then costumes follow, each as a 16-bit count and that many
            // CSPACKET_EQUIPITEMINFO records. A count of 0 yields an empty list, and the next
            // count is read immediately.
            ushort listEquipsCount = Packet_Encoder.GetUInt16(ref offset, _packet);
            listEquips = new List<CSPACKET_EQUIPITEMINFO>();
            UInt32 equipSize = (uint)CSPACKET_EQUIPITEMINFO.PACKET_SIZE;
            for (int i = 0; i < listEquipsCount; i++)
            {
                listEquips.Add(new CSPACKET_EQUIPITEMINFO(Packet_Encoder.GetByte(equipSize, offset, _packet)));
                offset += equipSize;
            }

            listEquipsCount = Packet_Encoder.GetUInt16(ref offset, _packet);
            listEquipCostumes = new List<CSPACKET_EQUIPITEMINFO>();
            equipSize = (uint)CSPACKET_EQUIPITEMINFO.PACKET_SIZE;
            for (int i = 0; i < listEquipsCount; i++)
            {
                listEquipCostumes.Add(new CSPACKET_EQUIPITEMINFO(Packet_Encoder.GetByte(equipSize, offset, _packet)));
                offset += equipSize;
            }

            equipSize = 1;
            costume_show = new byte[4];
            // Exactly four single bytes are read, one per slot listed on costume_show.
            for (int i = 0; i < 4; i++)
            {
                costume_show[i] = Packet_Encoder.GetByte(ref offset, _packet);
            }

       
            story_stage_id = Packet_Encoder.GetUInt32(ref offset, _packet);
            trial_stage_id = Packet_Encoder.GetUInt32(ref offset, _packet);
            seal_stage_id = Packet_Encoder.GetUInt32(ref offset, _packet);
            combat_grade = Packet_Encoder.GetUInt32(ref offset, _packet);
            combat_rank = Packet_Encoder.GetUInt64(ref offset, _packet);
            battle_power_rank = Packet_Encoder.GetUInt64(ref offset, _packet);
            // This count is read as 32 bits and widened into the ulong field, so it consumes 4
            // bytes before the friend flag.
            attend_check_count = Packet_Encoder.GetUInt32(ref offset, _packet);
            is_my_friend = Packet_Encoder.GetBool(ref offset, _packet);
        }
    }
}
