/*
 * Decodes a packet holding a score and a counted run of fixed 42-byte user records. All fields are
 * read in order after the basic header, using a running offset.
 */
using System.Collections.Generic;

namespace MMO
{
	//접속시 사용자 리스트 정보Receive_FreeBattle_AllUserInfo(), 킬수/스코어 변화
	public class Receive_FreeBattle_AllUserInfo : ReceivePacket
	{
		public uint m_nScore;			//점수
		public ushort count;
		public List<CSPACKET_FREEBATTLE_USER_INFO> m_listInfo;	//사용자들 정보

		public Receive_FreeBattle_AllUserInfo() { }
		public Receive_FreeBattle_AllUserInfo(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint offset = Packet_Encoder.BASIC_HEADER_SIZE;
			uint size = 0;

			size = 4;
			m_nScore = Packet_Encoder.GetUInt32(size, offset, _packet);
			offset += size;

			size = 2;
			count = Packet_Encoder.GetUInt16(size, offset, _packet);
			offset += size;

			m_listInfo = new List<CSPACKET_FREEBATTLE_USER_INFO>();
			// Each user record takes 42 bytes, so with count 3 the records start at header+6, +48
			// and +90, and the body ends 132 bytes past the header.
			size = 42;
			for (int i = 0; i < count; i++)
			{
				m_listInfo.Add(new CSPACKET_FREEBATTLE_USER_INFO(Packet_Encoder.GetByte(size, offset, _packet)));
				offset += size;
			}
		}

	}//public class Receive_FreeBattle_AllUserInfo : ReceivePacket
}//namespace MMO
