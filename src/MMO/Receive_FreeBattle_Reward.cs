/*
 * Decodes a reward result: one 5-byte reward record, three 8-byte amounts, then three counted
 * lists of fixed-size records of 79, 6 and 19 bytes, in that order. Each list's 2-byte count sits
 * directly before its records, so the position of every later field depends on the counts before
 * it.
 */
using System.Collections.Generic;

namespace MMO
{
	//난투전 보상 수령 결과
	public class Receive_FreeBattle_Reward : ReceivePacket
	{
		public CSPACKET_FREEBATTLE_REWARD	m_sReward;
		public ulong m_nAddGold;		//추가된 골드
		public ulong m_nAddCashGreen;	//추가된 그린캐쉬
		public ulong m_nAddCashRed;		//추가된 레드캐쉬

		public ushort nCountEquip;		//지급된 장비 개수
		public List<CSPACKET_EQUIPITEMINFO> listEquip;

		public ushort nCountCost;
		public List<CSPACKET_INVEN_COUNT_INFO> lstCost;

		public ushort nCountBooks;		//지급된 스킬책 개수
		public List<CSPACKET_SKILLBOOKITEMINFO> listBooks;

		public Receive_FreeBattle_Reward() { }
		public Receive_FreeBattle_Reward(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint offset = Packet_Encoder.BASIC_HEADER_SIZE;
			uint size = 0;

			size = 5;
			m_sReward = new CSPACKET_FREEBATTLE_REWARD(Packet_Encoder.GetByte(size, offset, _packet));
			offset += size;

			size = 8;
			m_nAddGold = Packet_Encoder.GetUInt64(size, offset, _packet);
			offset += size;

			size = 8;
			m_nAddCashGreen = Packet_Encoder.GetUInt64(size, offset, _packet);
			offset += size;

			size = 8;
			m_nAddCashRed = Packet_Encoder.GetUInt64(size, offset, _packet);
			offset += size;

			size = 2;
			nCountEquip = Packet_Encoder.GetUInt16(size, offset, _packet);
			offset += size;

			listEquip = new List<CSPACKET_EQUIPITEMINFO>();
			size = 79;
			for (int i = 0; i < nCountEquip; i++)
			{
				listEquip.Add(new CSPACKET_EQUIPITEMINFO(Packet_Encoder.GetByte(size, offset, _packet)));
				offset += size;
			}

			// The cost count is read only after all equipment records have been stepped over; with
			// one equipment item it lies at 29 + 2 + 79 = 110 bytes past the header.
			size = 2;
			nCountCost = Packet_Encoder.GetUInt16(size, offset, _packet);
			offset += size;

			lstCost = new List<CSPACKET_INVEN_COUNT_INFO>();
			size = 6;
			for (int i = 0; i < nCountCost; i++)
			{
				lstCost.Add(new CSPACKET_INVEN_COUNT_INFO(Packet_Encoder.GetByte(size, offset, _packet)));
				offset += size;
			}

			size = 2;
			nCountBooks = Packet_Encoder.GetUInt16(size, offset, _packet);
			offset += size;

			// With 1 equipment, 2 cost and 0 book records the body is 110 + 2 + 12 + 2 = 126
			// bytes, and listBooks is left empty rather than null.
			listBooks = new List<CSPACKET_SKILLBOOKITEMINFO>();
			size = 19;
			for (int i = 0; i < nCountBooks; i++)
			{
				listBooks.Add(new CSPACKET_SKILLBOOKITEMINFO(Packet_Encoder.GetByte(size, offset, _packet)));
				offset += size;
			}
		}//public Receive_FreeBattle_Reward(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
	}//public class Receive_FreeBattle_Reward : ReceivePacket
}//namespace MMO
