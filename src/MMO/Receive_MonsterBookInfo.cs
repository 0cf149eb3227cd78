/*
 * Parses a monster book reply: a 1-byte reward flag, a 2-byte entry count, then that many 8-byte
 * CSPACKET_MONSTERBOOKINFO records read back to back.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
	//몬스터북 처리후 정보를 리턴한다
	public class Receive_MonsterBookInfo : ReceivePacket
	{
		public bool m_bGetGroupReward;
		public ushort m_nCount;
		public List<CSPACKET_MONSTERBOOKINFO> m_list;


		/// <summary>
		/// The parameterless constructor leaves every field at its default, so m_list stays null.
		/// </summary>
		public Receive_MonsterBookInfo() { }
		public Receive_MonsterBookInfo(WorldMap_SM_Protocol _protocol, byte[] _packet) :
			base(_protocol, _packet)
		{
			uint index = 8;

			uint size = sizeof(bool); // 보상을 받았는지 여부
            m_bGetGroupReward = Packet_Encoder.GetBool(size, index, _packet);
			index += size;

			size = sizeof(ushort);
			m_nCount = Packet_Encoder.GetUInt16(size, index, _packet);
			index += size;

			size = 8;
			m_list = new List<CSPACKET_MONSTERBOOKINFO>();
			// A count of 0 yields an empty list. With a count of 3, the records are read from
			// bytes 11 through 34.
			for (int i = 0; i < m_nCount; i++)
			{
				m_list.Add(new CSPACKET_MONSTERBOOKINFO(Packet_Encoder.GetByte(size, index, _packet)));
				index += size;
			}

		}
	}
}
