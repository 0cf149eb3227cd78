/*
 * Decodes the endless-mode finish result: a fixed result record followed by three count-prefixed
 * lists of equipment items, inventory counts and skill books, in that order. A single offset,
 * starting at HeaderSize, walks the buffer. Each list's 16-bit count tells its loop how many
 * fixed-size records to read before the next count.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
    public class Receive_Game_Finish_Endless : ReceivePacket
    {
        public CSPACKET_SINGLE_DUNGEON_ENDLESS_FINISH_RESULT sInfo;

        //CSEQUIPITEMINFO List
        public ushort nCount;
        public List<CSPACKET_EQUIPITEMINFO> listEquip;

        //CSINVENRESULT List
        public List<CSPACKET_INVEN_COUNT_INFO> listCost;

        //CSSKILLBOOKITEMINFO List
        public List<CSPACKET_SKILLBOOKITEMINFO> listBooks;

        public Receive_Game_Finish_Endless() { }
        /// <summary>
        /// Each count is read afresh, so nCount ends as the skill-book count. Example: with 1
        /// equipment item, 0 costs and 2 books, the reads after the result record are count, equip
        /// record, count, count, book, book. An empty list still uses its 2-byte count and yields
        /// an empty, non-null list.
        /// </summary>
        public Receive_Game_Finish_Endless(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint size = HeaderSize; /*{ m_size(4) + m_message (2) + m_seq (2)}*/

            uint protocol_size = CSPACKET_SINGLE_DUNGEON_ENDLESS_FINISH_RESULT.Size;
            sInfo = new CSPACKET_SINGLE_DUNGEON_ENDLESS_FINISH_RESULT(Packet_Encoder.GetByte(protocol_size, size, _packet));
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
            // Last block; no field is read after the skill-book records.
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
