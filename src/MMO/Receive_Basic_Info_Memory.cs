/*
 * Parses the memory-dungeon info packet from a byte array: a fixed info record, then two
 * count-prefixed lists, stages and then theme rewards, read back to back on one running offset.
 * The list order is part of the wire layout, so swapping the two blocks would misread every byte
 * after the info record.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
    public class Receive_Basic_Info_Memory : ReceivePacket
    {
        public CSPACKET_SINGLE_DUNGEON_MEMORY_INFO sInfo;

        /// <summary>
        /// Reused for both lists, so once construction finishes it holds the theme-reward count,
        /// not the stage count; listStage.Count gives the stage total.
        /// </summary>
        public ushort nCount;
        public List<CSPACKET_SINGLE_DUNGEON_MEMORY_STAGE_INFO> listStage;

        public List<CSPACKET_SINGLE_DUNGEON_MEMORY_THEME_REWARD_INFO> listTheme;

        public Receive_Basic_Info_Memory() {  }
        public Receive_Basic_Info_Memory(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint size = HeaderSize; /*{ m_size(4) + m_message (2) + m_seq (2)}*/

            uint protocol_size = CSPACKET_SINGLE_DUNGEON_MEMORY_INFO.Size;
            sInfo = new CSPACKET_SINGLE_DUNGEON_MEMORY_INFO(Packet_Encoder.GetByte(protocol_size, size, _packet));
            size += protocol_size;

            protocol_size = sizeof(ushort);
            nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
            size += protocol_size;

            protocol_size = CSPACKET_SINGLE_DUNGEON_MEMORY_STAGE_INFO.Size;
            listStage = new List<CSPACKET_SINGLE_DUNGEON_MEMORY_STAGE_INFO>();
            for (int nIdx = 0; nIdx < nCount; ++nIdx)
            {
                listStage.Add(new CSPACKET_SINGLE_DUNGEON_MEMORY_STAGE_INFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                size += protocol_size;
            }

            // The second count sits right after the last stage record. With 2 stages it is read at
            // the info record's end + 2 + 2 × the stage record size.
            protocol_size = sizeof(ushort);
            nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
            size += protocol_size;

            protocol_size = CSPACKET_SINGLE_DUNGEON_MEMORY_THEME_REWARD_INFO.Size;
            listTheme = new List<CSPACKET_SINGLE_DUNGEON_MEMORY_THEME_REWARD_INFO>();
            for (int nIdx = 0; nIdx < nCount; ++nIdx)
            {
                listTheme.Add(new CSPACKET_SINGLE_DUNGEON_MEMORY_THEME_REWARD_INFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                size += protocol_size;
            }
        }        
    }
}
