/*
 * Decodes the memory-mode finish result in the same shape as the endless finish packet, differing
 * only in the type of the leading result record. After the header come the result record, then
 * equipment, inventory-count and skill-book lists, each a 16-bit count followed by that many
 * fixed-size records.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
    public class Receive_Game_Finish_Memory : ReceivePacket
    {
        public CSPACKET_SINGLE_DUNGEON_MEMORY_FINISH_RESULT sInfo;

        //CSEQUIPITEMINFO List
        public ushort nCount;
        public List<CSPACKET_EQUIPITEMINFO> listEquip;

        //CSINVENRESULT List
        public List<CSPACKET_INVEN_COUNT_INFO> listCost;

        //CSSKILLBOOKITEMINFO List
        public List<CSPACKET_SKILLBOOKITEMINFO> listBooks;

        public Receive_Game_Finish_Memory() { }
        /// <summary>
        /// The running offset must equal HeaderSize plus everything consumed so far, so dropping
        /// any size += line would shift every later field. nCount is overwritten per list and ends
        /// as the skill-book count, while each list keeps its own Count.
        /// </summary>
        public Receive_Game_Finish_Memory(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint size = HeaderSize; /*{ m_size(4) + m_message (2) + m_seq (2)}*/

            uint protocol_size = CSPACKET_SINGLE_DUNGEON_MEMORY_FINISH_RESULT.Size;
            sInfo = new CSPACKET_SINGLE_DUNGEON_MEMORY_FINISH_RESULT(Packet_Encoder.GetByte(protocol_size, size, _packet));
            size += protocol_size;

            //CSEQUIPITEMINFO List
            protocol_size = sizeof(ushort);
            nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
            size += protocol_size;

            protocol_size = CSPACKET_EQUIPITEMINFO.Size;
            listEquip = new List<CSPACKET_EQUIPITEMINFO>();
            for (int nIdx = 0; nIdx < nCount; ++nIdx)
            {
                listEquip.Add(new CSPACKET_EQUIPITEMINFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                size += protocol_size;
            }

            //CSINVENRESULT List
            protocol_size = sizeof(ushort);
            // With 2 equipment records, this count is read at the result record's end + 2 + 2 ×
            // the equipment record size.
            nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
            size += protocol_size;

            protocol_size = CSPACKET_INVEN_COUNT_INFO.Size;
            listCost = new List<CSPACKET_INVEN_COUNT_INFO>();
            for (int nIdx = 0; nIdx < nCount; ++nIdx)
            {
                listCost.Add(new CSPACKET_INVEN_COUNT_INFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                size += protocol_size;
            }

            //CSSKILLBOOKITEMINFO List
            protocol_size = sizeof(ushort);
            nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
            size += protocol_size;

            protocol_size = CSPACKET_SKILLBOOKITEMINFO.Size;
            listBooks = new List<CSPACKET_SKILLBOOKITEMINFO>();
            for (int nIdx = 0; nIdx < nCount; ++nIdx)
            {
                listBooks.Add(new CSPACKET_SKILLBOOKITEMINFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                size += protocol_size;
            }
        }
    }
}
