
namespace MMO
{
	//주기적으로 보낸다. (1 초에 한번) 앱에서 전장폰 이름 위에 인원수 표시
	public class Receive_FreeBattle_Room_User_Count : ReceivePacket
	{
		public ushort m_nCurCount;

		public Receive_FreeBattle_Room_User_Count() { }
		public Receive_FreeBattle_Room_User_Count(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint offset = Packet_Encoder.BASIC_HEADER_SIZE;
			uint size = 0;

			// This is the only field, so the offset is not advanced afterwards.
			size = 2;
			m_nCurCount = Packet_Encoder.GetUInt16(size, offset, _packet);
		}

	}//public class Receive_FreeBattle_Room_User_Count : ReceivePacket
}//namespace MMO
