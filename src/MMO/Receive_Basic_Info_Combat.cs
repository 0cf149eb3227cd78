/*
 * Parses an incoming combat-info packet: after the header it reads one fixed-size info record,
 * then a 16-bit count, then that many fixed-size rival records, moving a running byte offset
 * forward after each read.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
    public class Receive_Basic_Info_Combat : ReceivePacket
    {
        public CSPACKET_SINGLE_DUNGEON_COMBAT_INFO sInfo;

        //Rival CHAR
        public ushort nCount;
        public List<CSPACKET_SINGLE_DUNGEON_COMBAT_RIVAL_INFO> listRival;

        public Receive_Basic_Info_Combat() { }
        /// <summary>
        /// Each read starts where the previous one ended, so the offset grows by exactly the size
        /// just consumed. With nCount 3, the rivals take 3 × the rival record size in bytes after
        /// the count. A count of 0 leaves listRival empty but not null.
        /// </summary>
        public Receive_Basic_Info_Combat(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint size = HeaderSize; /*{ m_size(4) + m_message (2) + m_seq (2)}*/

            uint protocol_size = CSPACKET_SINGLE_DUNGEON_COMBAT_INFO.Size;
            sInfo = new CSPACKET_SINGLE_DUNGEON_COMBAT_INFO(Packet_Encoder.GetByte(protocol_size, size, _packet));
            size += protocol_size;

            protocol_size = sizeof(ushort);
            nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
            size += protocol_size;

            protocol_size = CSPACKET_SINGLE_DUNGEON_COMBAT_RIVAL_INFO.Size;
            listRival = new List<CSPACKET_SINGLE_DUNGEON_COMBAT_RIVAL_INFO>();
            for (int nIdx = 0; nIdx < nCount; ++nIdx)
            {
                listRival.Add(new CSPACKET_SINGLE_DUNGEON_COMBAT_RIVAL_INFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                size += protocol_size;
            }
        }
    }
}
