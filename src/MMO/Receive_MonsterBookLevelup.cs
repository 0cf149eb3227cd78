/*
 * Decodes monster book replies. Receive_MonsterBookLevelup reads one 8-byte book record, then a
 * counted run of 79-byte equipment records and a counted run of 6-byte inventory count records.
 * Receive_MonsterBookItemUse reads a 4-byte item id followed by one 8-byte book record. Each count
 * is a 2-byte value placed directly before its records, so every later offset shifts with the
 * earlier counts.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
	// 몬스터북 카드 레벨업시 사용한다
	public class Receive_MonsterBookLevelup : ReceivePacket
	{
		public CSPACKET_MONSTERBOOKINFO m_sBookInfo;
		public ushort m_nCountEquips;
		public List<CSPACKET_EQUIPITEMINFO> m_listEquips;
		public ushort m_nCountCosts;
		public List<CSPACKET_INVEN_COUNT_INFO> m_listCosts;

		/// <summary>
		/// The parameterless constructor leaves both lists null and both counts zero.
		/// </summary>
		public Receive_MonsterBookLevelup() { }
		public Receive_MonsterBookLevelup(WorldMap_SM_Protocol _protocol, byte[] _packet) :
			base(_protocol, _packet)
		{
			uint index = 8;

			uint size = 8;
			m_sBookInfo = new CSPACKET_MONSTERBOOKINFO(Packet_Encoder.GetByte(size, index, _packet));
			index += size;

			size = sizeof(ushort);
			m_nCountEquips = Packet_Encoder.GetUInt16(size, index, _packet);
			index += size;

			// With 2 equips, the equipment records sit at offsets 18 and 97, so the cost count is
			// read at offset 176.
			size = 79;
			m_listEquips = new List<CSPACKET_EQUIPITEMINFO>();
			for (int i = 0; i < m_nCountEquips; i++)
			{
				m_listEquips.Add(new CSPACKET_EQUIPITEMINFO(Packet_Encoder.GetByte(size, index, _packet)));
				index += size;
			}

			size = sizeof(ushort);
			m_nCountCosts = Packet_Encoder.GetUInt16(size, index, _packet);
			index += size;

			size = 6;
			m_listCosts = new List<CSPACKET_INVEN_COUNT_INFO>();
			for (int i = 0; i < m_nCountCosts; i++)
			{
				m_listCosts.Add(new CSPACKET_INVEN_COUNT_INFO(Packet_Encoder.GetByte(size, index, _packet)));
				index += size;
			}

		}
	}

	public class Receive_MonsterBookItemUse : ReceivePacket
	{
		public uint m_nItemID;
		public CSPACKET_MONSTERBOOKINFO m_sInfo;

		public Receive_MonsterBookItemUse() { }
		public Receive_MonsterBookItemUse(WorldMap_SM_Protocol _protocol, byte[] _packet) :
			base(_protocol, _packet)
		{
			uint index = 8;

			uint size = sizeof(uint);
			m_nItemID = Packet_Encoder.GetUInt32(size, index, _packet);
			index += size;

			size = 8;
			m_sInfo = new CSPACKET_MONSTERBOOKINFO(Packet_Encoder.GetByte(size, index, _packet));
			index += size;
		}
	}
}
