/*
 * Decodes the memory-dungeon start result: a fixed start-result record, a fixed record for the
 * main character, then a count-prefixed list of status records and a count-prefixed list of skill
 * records. The reads run in that order on one offset that starts at HeaderSize.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
    public class Receive_Game_Start_Memory : ReceivePacket
    {
        public CSPACKET_SINGLE_DUNGEON_MEMORY_START_RESULT sInfo;

        public CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO sCharMain;
        /// <summary>
        /// Reused for both lists, so after construction it holds the skill count rather than the
        /// status count.
        /// </summary>
        public ushort nCount;
        public List<CSPACKET_STATUS_INFO> listCharMain;
        public List<CSPACKET_SKILLINFO> listSkill;

        public Receive_Game_Start_Memory() { }
        public Receive_Game_Start_Memory(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint size = HeaderSize; /*{ m_size(4) + m_message (2) + m_seq (2)}*/

            uint protocol_size = CSPACKET_SINGLE_DUNGEON_MEMORY_START_RESULT.Size;
            sInfo = new CSPACKET_SINGLE_DUNGEON_MEMORY_START_RESULT(Packet_Encoder.GetByte(protocol_size, size, _packet));
            size += protocol_size;

            // The character record sits directly after the start result. It is read once, with no
            // count in front.
            protocol_size = CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO.Size;
            sCharMain = new CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO(Packet_Encoder.GetByte(protocol_size, size, _packet));
            size += protocol_size;

            protocol_size = sizeof(ushort);
            nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
            size += protocol_size;

            protocol_size = CSPACKET_STATUS_INFO.Size;
            listCharMain = new List<CSPACKET_STATUS_INFO>();
            for (int nIdx = 0; nIdx < nCount; ++nIdx)
            {
                listCharMain.Add(new CSPACKET_STATUS_INFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                size += protocol_size;
            }

            // With 4 status records, the skill count is read at the character record's end + 2 + 4
            // × the status record size.
            protocol_size = sizeof(ushort);
            nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
            size += protocol_size;

            protocol_size = CSPACKET_SKILLINFO.Size;
            listSkill = new List<CSPACKET_SKILLINFO>();
            for (int nIdx = 0; nIdx < nCount; ++nIdx)
            {
                listSkill.Add(new CSPACKET_SKILLINFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                size += protocol_size;
            }
        }
    }
}
