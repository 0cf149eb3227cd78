/*
 * Decodes the rival-info reply: a one-byte rival type, then a 16-bit count followed by that many
 * fixed-size rival records, read in order from HeaderSize.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
    public class Receive_Rival_Info : ReceivePacket
    {
        public byte nRivalType;
        public ushort nCount;
        public List<CSPACKET_SINGLE_DUNGEON_COMBAT_RIVAL_INFO> listRival;

        public Receive_Rival_Info() { }
        public Receive_Rival_Info(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint size = HeaderSize; /*{ m_size(4) + m_message (2) + m_seq (2)}*/

            uint protocol_size = sizeof(byte);
            // A single byte read without a length argument; the offset then moves by 1. So the
            // count is read at HeaderSize + 1 and the first rival record at HeaderSize + 3.
            nRivalType = Packet_Encoder.GetByte(size, _packet);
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
