/*
 * Decodes the rival-change reply: a one-byte rival type, a 32-bit reset count, then a 16-bit count
 * and that many fixed-size rival records.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
    public class Receive_Rival_Change : ReceivePacket
    {
        public byte nRivalType;
        public uint nResetCount;
        public ushort nCount;
        public List<CSPACKET_SINGLE_DUNGEON_COMBAT_RIVAL_INFO> listRival;

        public Receive_Rival_Change() { }
        /// <summary>
        /// Offsets from HeaderSize: the type is at +0, the reset count at +1, the list count at +5
        /// and the first rival record at +7. Each further record follows the previous one by the
        /// rival record size. A count of 0 leaves listRival empty.
        /// </summary>
        public Receive_Rival_Change(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint size = HeaderSize; /*{ m_size(4) + m_message (2) + m_seq (2)}*/

            uint protocol_size = sizeof(byte);
            nRivalType = Packet_Encoder.GetByte(size, _packet);
            size += protocol_size;

            protocol_size = sizeof(uint);
            nResetCount = Packet_Encoder.GetUInt32(protocol_size, size, _packet);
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
