/*
 * Decodes a free-battle summary: four 4-byte counters, a 2-byte reward count, that many 5-byte
 * reward records, then a 4-byte rank. Each is read at a running offset that starts past the basic
 * header.
 */
using System.Collections.Generic;

namespace MMO
{
	//난투전 랭킹 정보 UI에서 사용
	public class Receive_FreeBattle_Info : ReceivePacket
	{
		public uint m_nBattlePower;			//전투력
		public uint m_nScore;				//점수
		public uint m_nKillCount;			//킬수
		public uint m_nDeathCount;			//죽은 횟수

		public ushort countReward;
		public List<CSPACKET_FREEBATTLE_REWARD> m_listReward;		// 보상 정보

		public uint m_nRank;				//난투전 랭킹

		public Receive_FreeBattle_Info() { }
		public Receive_FreeBattle_Info(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint offset = Packet_Encoder.BASIC_HEADER_SIZE;
			uint size = 0;

			size = 4;
			m_nBattlePower = Packet_Encoder.GetUInt32(size, offset, _packet);
			offset += size;

			size = 4;
			m_nScore = Packet_Encoder.GetUInt32(size, offset, _packet);
			offset += size;

			size = 4;
			m_nKillCount = Packet_Encoder.GetUInt32(size, offset, _packet);
			offset += size;

			size = 4;
			m_nDeathCount = Packet_Encoder.GetUInt32(size, offset, _packet);
			offset += size;

			size = 2;
			countReward = Packet_Encoder.GetUInt16(size, offset, _packet);
			offset += size;

			// The list is created before the loop, so with countReward 0 it is empty rather than
			// null.
			m_listReward = new List<CSPACKET_FREEBATTLE_REWARD>();
			size = 5;
			for (int i = 0; i < countReward; i++)
			{
				m_listReward.Add(new CSPACKET_FREEBATTLE_REWARD(Packet_Encoder.GetByte(size, offset, _packet)));
				offset += size;
			}

			// The rank comes after the variable-length reward list, so where it sits depends on
			// countReward; with 2 rewards it starts 16 + 2 + 10 = 28 bytes past the header.
			size = 4;
			m_nRank = Packet_Encoder.GetUInt32(size, offset, _packet);
			offset += size;

		}// public Receive_FreeBattle_Info(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)

	}//public class Receive_FreeBattle_Info : ReceivePacket
}//namespace MMO
