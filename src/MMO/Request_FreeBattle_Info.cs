
/*
 * Builds a header-only request whose buffer is exactly the basic header size; PacketEncoder writes
 * the header and returns that buffer.
 */
namespace MMO
{
	public class Request_FreeBattle_Info : RequestPacket
	{
		public Request_FreeBattle_Info(WorldMap_CM_Protocol _protocol)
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
