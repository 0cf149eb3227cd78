/*
 * Decodes the combat reward packet: a one-byte reward type, three count-prefixed lists (equipment,
 * inventory counts, skill books), then three 64-bit totals for gold and the two cash kinds. All
 * fields are read in wire order on one running offset, so the totals are found only after every
 * list record has been passed over.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
    public class Receive_Game_Reward_Combat : ReceivePacket
    {
        public byte nRewardType;

        //CSEQUIPITEMINFO List
        public ushort nCount;
        public List<CSPACKET_EQUIPITEMINFO> listEquip;

        //CSINVENRESULT List
        public List<CSPACKET_INVEN_COUNT_INFO> listCost;

        //CSSKILLBOOKITEMINFO List
        public List<CSPACKET_SKILLBOOKITEMINFO> listBooks;

        /// <summary>
        /// The three totals follow the lists directly. Each is 8 bytes, so together they are the
        /// last 24 bytes read.
        /// </summary>
        public ulong nRewardGold;

        public ulong nRewardCashGreen;
        public ulong nRewardCashRed;
        /// <summary>
        /// Leaves the lists null and all numbers zero; only the parsing constructor fills them.
        /// </summary>
        public Receive_Game_Reward_Combat() { }
        public Receive_Game_Reward_Combat(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint size = HeaderSize; /*{ m_size(4) + m_message (2) + m_seq (2)}*/

            uint protocol_size = sizeof(byte);
            // Read with the two-argument GetByte, which takes no length, so protocol_size here
            // only moves the offset on by one byte.
            nRewardType = Packet_Encoder.GetByte(size, _packet);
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
            nCount = Packet_Encoder.GetUInt16(protocol_size, size, _packet);
            size += protocol_size;

            protocol_size = CSPACKET_SKILLBOOKITEMINFO.Size;
            listBooks = new List<CSPACKET_SKILLBOOKITEMINFO>();
            for (int nIdx = 0; nIdx < nCount; ++nIdx)
            {
                listBooks.Add(new CSPACKET_SKILLBOOKITEMINFO(Packet_Encoder.GetByte(protocol_size, size, _packet)));
                size += protocol_size;
            }

            // Example: with every list empty, the first total sits at HeaderSize + 1 + 3 × 2,
            // right after the type byte and three zero counts.
            protocol_size = sizeof(ulong);
            nRewardGold = Packet_Encoder.GetUInt64(protocol_size, size, _packet);
            size += protocol_size;

            protocol_size = sizeof(ulong);
            nRewardCashGreen = Packet_Encoder.GetUInt64(protocol_size, size, _packet);
            size += protocol_size;

            protocol_size = sizeof(ulong);
            nRewardCashRed = Packet_Encoder.GetUInt64(protocol_size, size, _packet);
            size += protocol_size;
        }
    }
}
