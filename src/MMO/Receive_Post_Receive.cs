/*
 * Decodes the result of claiming mail. First come a level-up flag, a 4-byte level and a gacha
 * ticket flag, then the ids of the claimed posts. After them come four counted runs of fixed-size
 * records: 20-byte wealth, 79-byte equipment, 6-byte inventory count and 19-byte skill book
 * entries. Each run starts with its own 2-byte count, and the runs are read strictly in this
 * order, so each offset depends on all earlier counts.
 */
using System.Collections.Generic;
using UnityEngine;


namespace MMO {
    public class Receive_Post_Receive : ReceivePacket
    {
        public bool isLevelUp = false;// 레벨 업시
        public uint level = 0;
        // ReSharper disable once InconsistentNaming
        public bool bIsGachaTicket = false;

        public ushort nCountPostIdx = 0;
        public List<ulong> lstPostIdx;
    
        /// <summary>
        /// These counts are private; callers get the same numbers from each list's Count.
        /// </summary>
        private ushort reward_count = 0;
        public List<CSPACKET_WEALTHINFO> lst_reward_info;
        private ushort equip_count = 0;
        public List<CSPACKET_EQUIPITEMINFO> lst_equip_info;
        private ushort costs_count = 0;
        public List<CSPACKET_INVEN_COUNT_INFO> lst_costs_info;
        private ushort skillbook_count = 0;
        public List<CSPACKET_SKILLBOOKITEMINFO> lst_skillbook_info;

        public Receive_Post_Receive(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
            : base(_protocol, _packetByte)
        {
            // Layout with one post id and two rewards: the flag is at offset 8, the level at 9,
            // the gacha flag at 13 and the id count at 14. The id sits at 16 and the reward count
            // at 24, with rewards at 26 and 46. The equip count is at 66, the cost count at 68 and
            // the skill book count at 70, and the packet ends at 72.
            uint index = 8;
            uint size = 1; //bool size() = 1;
            // ReSharper disable once InconsistentNaming
            isLevelUp = Packet_Encoder.GetBool(size, index, _packetByte);
            index += size;

            size = 4; //uint size = 4;
            level = Packet_Encoder.GetUInt32(size, index, _packetByte);
            index += size;

            size = 1; //bool size = 1;
            // ReSharper disable once InconsistentNaming
            bIsGachaTicket = Packet_Encoder.GetBool(size, index, _packetByte);
            index += size;

            size = 2; // ushort size = 2;
            nCountPostIdx = Packet_Encoder.GetUInt16(size, index, _packetByte);
            index += size;

            // Each post id is a raw 8-byte value, the same width that Request_Post_Receive sends
            // as post_id.
            lstPostIdx = new List<ulong>();
            for (var i = 0; i < nCountPostIdx; i++)
            {
                size = 8;
                var nPostIdx = Packet_Encoder.GetUInt64(size, index, _packetByte); 
                index += size;
                lstPostIdx.Add(nPostIdx);
            }

            size = 2;  //count size = 2;
            reward_count = Packet_Encoder.GetUInt16(size, index, _packetByte);
            index += size;
        
            // A count of 0 leaves this list empty but not null, so callers can iterate it without
            // a null check.
            size = 20; //reward info size = 20;
            lst_reward_info = new List<CSPACKET_WEALTHINFO>();
            for (var i = 0; i < reward_count; i++)
            {
                lst_reward_info.Add(new CSPACKET_WEALTHINFO(Packet_Encoder.GetByte(size, index,_packetByte)));
                index += size;
            }

            size = 2; //count size = 2;
            equip_count = Packet_Encoder.GetUInt16(size, index, _packetByte);
            index += size;

            size = 79; // equip info size = 79;
            lst_equip_info = new List<CSPACKET_EQUIPITEMINFO>();
            for (var i = 0; i < equip_count; i++)
            {
                lst_equip_info.Add(new CSPACKET_EQUIPITEMINFO(Packet_Encoder.GetByte(size,index,_packetByte)));
                index += size;
            }

            size = 2; //count size = 2;
            costs_count = Packet_Encoder.GetUInt16(size, index, _packetByte);
            index += size;

            size = 6; // inven_count_info size = 6;
            lst_costs_info = new List<CSPACKET_INVEN_COUNT_INFO>();
            for (var i = 0; i < costs_count; i++)
            {
                lst_costs_info.Add(new CSPACKET_INVEN_COUNT_INFO(Packet_Encoder.GetByte(size,index,_packetByte)));
                index += size;
            }

            size = 2; //count size = 2;
            skillbook_count = Packet_Encoder.GetUInt16(size,index,_packetByte);
            index += size;

            // This is the last run, and nothing after it is parsed.
            size = 19;// skillbook info size = 19;
            lst_skillbook_info = new List<CSPACKET_SKILLBOOKITEMINFO>();
            for (var i = 0; i < skillbook_count; i++)
            {
                lst_skillbook_info.Add(new CSPACKET_SKILLBOOKITEMINFO(Packet_Encoder.GetByte(size,index,_packetByte)));
                index += size;
            }

        }
    }
}
