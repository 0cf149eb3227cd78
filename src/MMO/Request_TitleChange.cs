using System.Text;

namespace MMO
{
    /// <summary>
    /// [설명] 사용할 타이틀 변경을 서버에 요청
    /// </summary>
    public class Request_TitleChange : RequestPacket
    {
        public uint title_id;
		public Request_TitleChange(WorldMap_CM_Protocol _protocol, int _title_id)
		{
			protocol = _protocol;
			header.m_message = (uint)_protocol;
			// The body is the 4-byte title id.
			header.m_size = Packet_Encoder.BASIC_HEADER_SIZE + 4;
            // The int is cast to uint, keeping the same bits.
            title_id = (uint)_title_id;
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offset = 0;

			//헤더 정보
			offset += SetByteData(GetHeaderByte(), offset);

            //title_id
            offset += SetByteData(Packet_Encoder.GetBytes(title_id), offset);

			return packetByte;
		}
    }// public class Request_TitleChange : RequestPacket
}
