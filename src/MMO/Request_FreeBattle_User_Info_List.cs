
namespace MMO
{
	//난투전 앱에서 전장 폰 밟을시 사용자 난투전 UI에 뜰 정보 요청
	public class Request_FreeBattle_User_Info_List : RequestPacket
	{
		/// <summary>
		/// Header-only request; the reply carries the list.
		/// </summary>
		public Request_FreeBattle_User_Info_List(WorldMap_CM_Protocol _protocol)
		{
			header.m_message = (uint)_protocol;
			header.m_size = Packet_Encoder.BASIC_HEADER_SIZE;
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offset = 0;

			//헤더 정보
			offset += SetByteData(GetHeaderByte(), offset);

			return packetByte;
		}
	}
}//namespace MMO
