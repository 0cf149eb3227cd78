
/*
 * Creates a request that carries nothing beyond the basic header. m_message is set from the
 * protocol and the buffer is sized to the header alone.
 */
namespace MMO
{
	public class Request_FreeBattle_Reward : RequestPacket
	{
		public Request_FreeBattle_Reward(WorldMap_CM_Protocol _protocol)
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
