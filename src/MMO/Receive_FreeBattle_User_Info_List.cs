using System.Collections.Generic;

namespace MMO
{
	//난투전 앱에서 전장 폰 밟을시 사용자 난투전 UI에 뜰 정보
	public class Receive_FreeBattle_User_Info_List : ReceivePacket
	{
		public ushort nCount;
		public List<CSPACKET_FREEBATTLE_USER_DETAIL_INFO> m_list;

		public Receive_FreeBattle_User_Info_List() { }
		public Receive_FreeBattle_User_Info_List(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint offset = Packet_Encoder.BASIC_HEADER_SIZE;
			uint size = 0;

			size = 2;
			nCount = Packet_Encoder.GetUInt16(size, offset, _packet);
			offset += size;

			m_list = new List<CSPACKET_FREEBATTLE_USER_DETAIL_INFO>();
			// Entries are a fixed 48 bytes each; 5 users take 240 bytes.
			size = 48;
			for (int i = 0; i < nCount; i++)
			{
				m_list.Add(new CSPACKET_FREEBATTLE_USER_DETAIL_INFO(Packet_Encoder.GetByte(size, offset, _packet)));
				offset += size;
			}

		}// public Receive_FreeBattle_User_Info_List(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)

	}//public class Receive_FreeBattle_User_Info_List : ReceivePacket
}//namespace MMO
