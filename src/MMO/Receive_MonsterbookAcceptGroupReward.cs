/*
 * Decodes a monster-book group reward reply. A 4-byte group id comes first. Four count-prefixed
 * sections follow in fixed order: wealth (CSPACKET_WEALTHINFO), equipment
 * (CSPACKET_EQUIPITEMINFO), costs (CSPACKET_INVEN_COUNT_INFO) and skill books
 * (CSPACKET_SKILLBOOKITEMINFO). Each section is a 2-byte count and then that many fixed-size
 * records, and each count is kept in a field beside its list.
 */
using System;
using System.Collections.Generic;

namespace MMO
{
    public class Receive_MonsterbookAcceptGroupReward : ReceivePacket
    {
        public UInt32 m_nGroupID;
        public ushort m_nCountWealth;
        public List<CSPACKET_WEALTHINFO> m_listWealths;
        public ushort m_nCountEquips;
        public List<CSPACKET_EQUIPITEMINFO> m_listEquips;
        public ushort m_nCountCosts;
        public List<CSPACKET_INVEN_COUNT_INFO> m_listCosts;
        public ushort m_nCountBooks;
        public List<CSPACKET_SKILLBOOKITEMINFO> m_listBooks;

        public Receive_MonsterbookAcceptGroupReward()
        {

        }

        public Receive_MonsterbookAcceptGroupReward(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            // Parsing starts at byte offset 8, so the group id spans bytes 8 to 11 and the wealth
            // count is read at 12.
            uint start_offset = 8;
            uint size = 4;

            m_nGroupID = Packet_Encoder.GetUInt32(size, start_offset, _packet);
            start_offset += size;

            size = 2;
            m_nCountWealth = Packet_Encoder.GetUInt16(size, start_offset, _packet);
            start_offset += size;

            size = (uint)CSPACKET_WEALTHINFO._SIZE;
            m_listWealths = new List<CSPACKET_WEALTHINFO>();
            for (int i = 0; i < m_nCountWealth; i++) 
            {
                m_listWealths.Add( new CSPACKET_WEALTHINFO(Packet_Encoder.GetByte(size, start_offset, _packet)) );
                start_offset += size;
            }

            // Each later count's position depends on every earlier count. With 2 wealth records of
            // size W, the equipment count is read at 14+2W. With 1 equipment record of size E, the
            // cost count is at 16+2W+E. A zero count still uses its 2 bytes and leaves an empty
            // list.
            size = 2;
            m_nCountEquips = Packet_Encoder.GetUInt16(size, start_offset, _packet);
            start_offset += size;

            size = (uint)CSPACKET_EQUIPITEMINFO._SIZE;
            m_listEquips = new List<CSPACKET_EQUIPITEMINFO>();
            for (int i = 0; i < m_nCountEquips; i++)
            {
                m_listEquips.Add(new CSPACKET_EQUIPITEMINFO(Packet_Encoder.GetByte(size, start_offset, _packet)));
                start_offset += size;
            }

            size = 2;
            m_nCountCosts = Packet_Encoder.GetUInt16(size, start_offset, _packet);
            start_offset += size;

            size = (uint)CSPACKET_INVEN_COUNT_INFO._SIZE;
            m_listCosts = new List<CSPACKET_INVEN_COUNT_INFO>();
            for (int i = 0; i < m_nCountCosts; i++)
            {
                m_listCosts.Add(new CSPACKET_INVEN_COUNT_INFO(Packet_Encoder.GetByte(size, start_offset, _packet)));
                start_offset += size;
            }

            size = 2;
            m_nCountBooks = Packet_Encoder.GetUInt16(size, start_offset, _packet);
            start_offset += size;

            size = (uint)CSPACKET_SKILLBOOKITEMINFO._SIZE;
            m_listBooks = new List<CSPACKET_SKILLBOOKITEMINFO>();
            for (int i = 0; i < m_nCountBooks; i++)
            {
                m_listBooks.Add(new CSPACKET_SKILLBOOKITEMINFO(Packet_Encoder.GetByte(size, start_offset, _packet)));
                start_offset += size;
            }
        }
    }
}
