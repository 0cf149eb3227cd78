/*
 * Parses one guild-battle member record from a byte buffer, with the constructor reading every
 * field in wire order through a shared startPoint cursor that each Packet_Encoder call and nested
 * record constructor moves forward. The fixed header fields are followed by four count-prefixed
 * lists and a fixed three-entry skill selection. The caller's startPoint ends just past this
 * record, so the next record can be read straight after it.
 */
using System.Collections.Generic;

namespace MMO
{
	public struct CSPACKET_Guild_Battle_Member
	{
		public uint charType;
		public uint charLevel;
		public uint battlePower;
		public string nickName;
		/// <summary>
		/// 0 = novice, 1 = Normal, 2 = middle, 3 = advance
		/// </summary>
		public byte jobStep;
		
		public List<CSPACKET_EQUIPITEMINFO> m_listEquips;
		public uint[] m_selectSkill;//0 = basic, 1 = battle, 2 = passive
		public List<CSPACKET_SKILLINFO> m_listSkill;
		public List<CSPACKET_SKILLBOOKITEMINFO> m_listSkillBook;
		public List<CSPACKET_STATUS_INFO> m_listStatus;

		public CSPACKET_Guild_Battle_Member(ref uint startPoint, byte[] _bytes)
		{
			charType = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
			charLevel = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
			battlePower = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
			nickName = Packet_Encoder.GetString(ref startPoint, _bytes);
			jobStep = Packet_Encoder.GetByte(ref startPoint, _bytes);
			
			// Each list is preceded by its own ushort count, so each can hold up to 65535 entries;
			// a count of zero leaves an empty list rather than null.
			ushort list_count = Packet_Encoder.GetUInt16(ref startPoint, _bytes);
			m_listEquips = new List<CSPACKET_EQUIPITEMINFO>();
			for (int i = 0; i < list_count; ++i)
				m_listEquips.Add(new CSPACKET_EQUIPITEMINFO(ref startPoint, _bytes));

			// These three values have no count prefix on the wire, so the reader always consumes
			// exactly three uints here.
			m_selectSkill = new uint[3];
			for (int i = 0; i < 3; ++i)
				m_selectSkill[i] = Packet_Encoder.GetUInt32(ref startPoint, _bytes);

			list_count = Packet_Encoder.GetUInt16(ref startPoint, _bytes);
			m_listSkill = new List<CSPACKET_SKILLINFO>();
			for (int i = 0; i < list_count; ++i)
				m_listSkill.Add(new CSPACKET_SKILLINFO(ref startPoint, _bytes));

			list_count = Packet_Encoder.GetUInt16(ref startPoint, _bytes);
			m_listSkillBook = new List<CSPACKET_SKILLBOOKITEMINFO>();
			for (int i = 0; i < list_count; ++i)
				m_listSkillBook.Add(new CSPACKET_SKILLBOOKITEMINFO(ref startPoint, _bytes));

			list_count = Packet_Encoder.GetUInt16(ref startPoint, _bytes);
			m_listStatus = new List<CSPACKET_STATUS_INFO>();
			for (int i = 0; i < list_count; ++i)
				m_listStatus.Add(new CSPACKET_STATUS_INFO(ref startPoint, _bytes));
		}
	}
}
