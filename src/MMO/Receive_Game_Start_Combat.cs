/*
 * Decodes the combat start result, which carries a four-member team for the player and then the
 * same for the opponent. After a fixed start-result record, the player side has four 32-bit
 * character types, four count-prefixed status lists and four count-prefixed skill lists. The
 * identical sequence follows for the rival side. One running offset walks the whole buffer in that
 * order, so the rival block is reached only after every player record has been passed. Sixteen
 * lists in all are filled, each sized by its own count on the wire.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
    public class Receive_Game_Start_Combat : ReceivePacket
    {
        public CSPACKET_SINGLE_DUNGEON_COMBAT_START_RESULT sInfo;
        //4명의 캐릭터 타입
        public uint nCharType1;
        public uint nCharType2;
        public uint nCharType3;
        public uint nCharType4;

        //유저
        public List<CSPACKET_STATUS_INFO> listChar1;
        /// <summary>
        /// Each status list has its own count on the wire, so the members can have different
        /// numbers of status records. All four status lists are read before any skill list.
        /// </summary>
        public List<CSPACKET_STATUS_INFO> listChar2;
        public List<CSPACKET_STATUS_INFO> listChar3;
        public List<CSPACKET_STATUS_INFO> listChar4;

        /// <summary>
        /// Skill lists come after all four status lists, again each with its own 16-bit count, in
        /// the order 1 to 4.
        /// </summary>
        public List<CSPACKET_SKILLINFO> listSkill1;
        public List<CSPACKET_SKILLINFO> listSkill2;
        public List<CSPACKET_SKILLINFO> listSkill3;
        public List<CSPACKET_SKILLINFO> listSkill4;

        //4명의 상대 캐릭터 타입
        public uint nRivalCharType1;
        public uint nRivalCharType2;
        public uint nRivalCharType3;
        public uint nRivalCharType4;

        //상대
        public List<CSPACKET_STATUS_INFO> listCharRival1;
        /// <summary>
        /// Rival status lists mirror listChar1 to listChar4: each is one 16-bit count, then that
        /// many status records.
        /// </summary>
        public List<CSPACKET_STATUS_INFO> listCharRival2;
        public List<CSPACKET_STATUS_INFO> listCharRival3;
        public List<CSPACKET_STATUS_INFO> listCharRival4;

        /// <summary>
        /// Rival skill lists are the final block this class reads.
        /// </summary>
        public List<CSPACKET_SKILLINFO> listSkillRival1;
        public List<CSPACKET_SKILLINFO> listSkillRival2;
        public List<CSPACKET_SKILLINFO> listSkillRival3;
        public List<CSPACKET_SKILLINFO> listSkillRival4;

        /// <summary>
        /// Leaves every list null and every type zero; only the parsing constructor fills them.
        /// </summary>
        public Receive_Game_Start_Combat() { }
        /// <summary>
        /// The local nCount is reused for all sixteen lists and is not kept on the object, so
        /// callers must use each list's Count.
        /// </summary>
        public Receive_Game_Start_Combat(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint size = HeaderSize; /*{ m_size(4) + m_message (2) + m_seq (2)}*/

            uint protocol_size = CSPACKET_SINGLE_DUNGEON_COMBAT_START_RESULT.Size;
            sInfo = new CSPACKET_SINGLE_DUNGEON_COMBAT_START_RESULT(Packet_Encoder.GetByte(protocol_size, size, _packet));
            size += protocol_size;

            // The four types share one width, so protocol_size is set once and reused for the next
            // three reads. If sInfo ends at offset X, the types fill X to X + 15.
            protocol_size = sizeof(uint);
            nCharType1 = Packet_Encoder.GetUInt32(protocol_size, size, _packet);
            size += protocol_size;

            nCharType2 = Packet_Encoder.GetUInt32(protocol_size, size, _packet);
            size += protocol_size;

            nCharType3 = Packet_Encoder.GetUInt32(protocol_size, size, _packet);
            size += protocol_size;

            nCharType4 = Packet_Encoder.GetUInt32(protocol_size, size, _packet);
            size += protocol_size;


            // From here, each block is a 16-bit count followed by that many fixed-size records.
            // Example: a count of 5 status records starting at offset Y puts the next count at Y +
            // 2 + 5 × the status record size.
            protocol_size = sizeof(ushort);
            ushort nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
            size += protocol_size;

            protocol_size = CSPACKET_STATUS_INFO.Size;
            listChar1 = new List<CSPACKET_STATUS_INFO>();
            for (int nIdx = 0; nIdx < nCount; ++nIdx)
            {
                listChar1.Add(new CSPACKET_STATUS_INFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                size += protocol_size;
            }

            // Count for the second member's status list, read right after the first list's last
            // record.
            protocol_size = sizeof(ushort);
            nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
            size += protocol_size;

            // The record size has to be set again because protocol_size was just switched to the
            // 2-byte count width.
            protocol_size = CSPACKET_STATUS_INFO.Size;
            listChar2 = new List<CSPACKET_STATUS_INFO>();
            for (int nIdx = 0; nIdx < nCount; ++nIdx)
            {
                listChar2.Add(new CSPACKET_STATUS_INFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                size += protocol_size;
            }

            protocol_size = sizeof(ushort);
            nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
            size += protocol_size;

            protocol_size = CSPACKET_STATUS_INFO.Size;
            listChar3 = new List<CSPACKET_STATUS_INFO>();
            for (int nIdx = 0; nIdx < nCount; ++nIdx)
            {
                listChar3.Add(new CSPACKET_STATUS_INFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                size += protocol_size;
            }

            // Fourth player status list; after it, the record width switches to skills.
            protocol_size = sizeof(ushort);
            nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
            size += protocol_size;

            protocol_size = CSPACKET_STATUS_INFO.Size;
            listChar4 = new List<CSPACKET_STATUS_INFO>();
            for (int nIdx = 0; nIdx < nCount; ++nIdx)
            {
                listChar4.Add(new CSPACKET_STATUS_INFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                size += protocol_size;
            }


            // Skill lists start here. A zero count yields an empty list and uses only the 2-byte
            // count.
            protocol_size = sizeof(ushort);
            nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
            size += protocol_size;

            // The record width changes to the skill record size here; carrying the status size
            // over would misread every skill.
            protocol_size = CSPACKET_SKILLINFO.Size;
            listSkill1 = new List<CSPACKET_SKILLINFO>();
            for (int nIdx = 0; nIdx < nCount; ++nIdx)
            {
                listSkill1.Add(new CSPACKET_SKILLINFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                size += protocol_size;
            }

            protocol_size = sizeof(ushort);
            nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
            size += protocol_size;

            protocol_size = CSPACKET_SKILLINFO.Size;
            listSkill2 = new List<CSPACKET_SKILLINFO>();
            for (int nIdx = 0; nIdx < nCount; ++nIdx)
            {
                listSkill2.Add(new CSPACKET_SKILLINFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                size += protocol_size;
            }

            protocol_size = sizeof(ushort);
            nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
            size += protocol_size;

            protocol_size = CSPACKET_SKILLINFO.Size;
            listSkill3 = new List<CSPACKET_SKILLINFO>();
            for (int nIdx = 0; nIdx < nCount; ++nIdx)
            {
                listSkill3.Add(new CSPACKET_SKILLINFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                size += protocol_size;
            }

            protocol_size = sizeof(ushort);
            nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
            size += protocol_size;

            protocol_size = CSPACKET_SKILLINFO.Size;
            listSkill4 = new List<CSPACKET_SKILLINFO>();
            for (int nIdx = 0; nIdx < nCount; ++nIdx)
            {
                listSkill4.Add(new CSPACKET_SKILLINFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                size += protocol_size;
            }

            {
                //4명의 캐릭터 타입
                protocol_size = sizeof(uint);
                // The braces only group the rival reads. No variable is declared inside them, so
                // size, protocol_size and nCount carry straight on from the player side.
                // protocol_size was reset to 4 just above because it still held the skill record
                // size from the last player loop.
                nRivalCharType1 = Packet_Encoder.GetUInt32(protocol_size, size, _packet);
                size += protocol_size;

                nRivalCharType2 = Packet_Encoder.GetUInt32(protocol_size, size, _packet);
                size += protocol_size;

                nRivalCharType3 = Packet_Encoder.GetUInt32(protocol_size, size, _packet);
                size += protocol_size;

                nRivalCharType4 = Packet_Encoder.GetUInt32(protocol_size, size, _packet);
                size += protocol_size;


                // Rival status lists follow the same count-then-records pattern as the player's,
                // starting right after nRivalCharType4.
                protocol_size = sizeof(ushort);
                nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
                size += protocol_size;

                protocol_size = CSPACKET_STATUS_INFO.Size;
                listCharRival1 = new List<CSPACKET_STATUS_INFO>();
                for (int nIdx = 0; nIdx < nCount; ++nIdx)
                {
                    listCharRival1.Add(new CSPACKET_STATUS_INFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                    size += protocol_size;
                }

                // Each rival count is independent of the matching player count, so the two sides
                // can differ in record numbers.
                protocol_size = sizeof(ushort);
                nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
                size += protocol_size;

                protocol_size = CSPACKET_STATUS_INFO.Size;
                listCharRival2 = new List<CSPACKET_STATUS_INFO>();
                for (int nIdx = 0; nIdx < nCount; ++nIdx)
                {
                    listCharRival2.Add(new CSPACKET_STATUS_INFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                    size += protocol_size;
                }

                protocol_size = sizeof(ushort);
                nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
                size += protocol_size;

                protocol_size = CSPACKET_STATUS_INFO.Size;
                listCharRival3 = new List<CSPACKET_STATUS_INFO>();
                for (int nIdx = 0; nIdx < nCount; ++nIdx)
                {
                    listCharRival3.Add(new CSPACKET_STATUS_INFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                    size += protocol_size;
                }

                protocol_size = sizeof(ushort);
                nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
                size += protocol_size;

                protocol_size = CSPACKET_STATUS_INFO.Size;
                listCharRival4 = new List<CSPACKET_STATUS_INFO>();
                for (int nIdx = 0; nIdx < nCount; ++nIdx)
                {
                    listCharRival4.Add(new CSPACKET_STATUS_INFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                    size += protocol_size;
                }
            }

            {
                // The last four blocks are the rival skill lists. The offset after the final loop
                // marks the end of the data this class reads.
                protocol_size = sizeof(ushort);
                nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
                size += protocol_size;

                // The skill record size is reapplied after the 2-byte count read, as on the player
                // side.
                protocol_size = CSPACKET_SKILLINFO.Size;
                listSkillRival1 = new List<CSPACKET_SKILLINFO>();
                for (int nIdx = 0; nIdx < nCount; ++nIdx)
                {
                    listSkillRival1.Add(new CSPACKET_SKILLINFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                    size += protocol_size;
                }

                protocol_size = sizeof(ushort);
                nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
                size += protocol_size;

                protocol_size = CSPACKET_SKILLINFO.Size;
                listSkillRival2 = new List<CSPACKET_SKILLINFO>();
                for (int nIdx = 0; nIdx < nCount; ++nIdx)
                {
                    listSkillRival2.Add(new CSPACKET_SKILLINFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                    size += protocol_size;
                }

                protocol_size = sizeof(ushort);
                nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
                size += protocol_size;

                protocol_size = CSPACKET_SKILLINFO.Size;
                listSkillRival3 = new List<CSPACKET_SKILLINFO>();
                for (int nIdx = 0; nIdx < nCount; ++nIdx)
                {
                    listSkillRival3.Add(new CSPACKET_SKILLINFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                    size += protocol_size;
                }

                protocol_size = sizeof(ushort);
                nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
                size += protocol_size;

                protocol_size = CSPACKET_SKILLINFO.Size;
                listSkillRival4 = new List<CSPACKET_SKILLINFO>();
                for (int nIdx = 0; nIdx < nCount; ++nIdx)
                {
                    listSkillRival4.Add(new CSPACKET_SKILLINFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                    size += protocol_size;
                }
            }
        }
    }
}
