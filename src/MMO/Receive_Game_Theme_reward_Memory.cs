/*
 * Decodes the result of a memory theme-reward request: a fixed result record followed by an
 * equipment list and an inventory-count list. Each list is prefixed by a 16-bit count and read
 * back to back from HeaderSize onward. Unlike the finish packets there is no skill-book list, so
 * the inventory-count records are the last data read.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
    public class Receive_Game_Theme_reward_Memory : ReceivePacket
    {
        public CSPACKET_SINGLE_DUNGEON_MEMORY_THEME_REWARD_RESULT sInfo;

        //CSEQUIPITEMINFO List
        public ushort nCount;
        public List<CSPACKET_EQUIPITEMINFO> listEquip;

        //CSINVENRESULT List
        public List<CSPACKET_INVEN_COUNT_INFO> listCost;

        /// <summary>
        /// Leaves sInfo at its default and both lists null.
        /// </summary>
        public Receive_Game_Theme_reward_Memory() {}

        public Receive_Game_Theme_reward_Memory(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint size = HeaderSize; /*{ m_size(4) + m_message (2) + m_seq (2)}*/

            uint protocol_size = CSPACKET_SINGLE_DUNGEON_MEMORY_THEME_REWARD_RESULT.Size;
            sInfo = new CSPACKET_SINGLE_DUNGEON_MEMORY_THEME_REWARD_RESULT(Packet_Encoder.GetByte(protocol_size, size, _packet));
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
            // nCount is overwritten here, so the field ends as the inventory-count total. An
            // equipment count of 0 puts this count two bytes after the result record.
            nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
            size += protocol_size;

            protocol_size = CSPACKET_INVEN_COUNT_INFO.Size;
            listCost = new List<CSPACKET_INVEN_COUNT_INFO>();
            for (int nIdx = 0; nIdx < nCount; ++nIdx)
            {
                listCost.Add(new CSPACKET_INVEN_COUNT_INFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                size += protocol_size;
            }
        }
    }
}
