
namespace MMO
{
    /// <summary>
    /// [설명] 타이틀 정보를 서버에 요청
    /// </summary>
    public class Request_TitleInfo : RequestPacket
    {
		/// <summary>
		/// Header-only request for the title list.
		/// </summary>
		public Request_TitleInfo(WorldMap_CM_Protocol _protocol)
		{
			protocol = _protocol;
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
    }// public class Request_TitleInfo : RequestPacket
} // namespace MMO
