/*
 * Encodes a leave request made of the header alone. The constructor sizes the buffer to the header
 * size, and PacketEncoder fills it with the header bytes and returns that same array.
 */
using UnityEngine;

namespace MMO
{
	public class Request_Indun_Leave : RequestPacket
	{
		//
		public Request_Indun_Leave() : base()
		{
		}

		public Request_Indun_Leave(WorldMap_CM_Protocol _protocol)
		{
			this.protocol = _protocol; ;

			//
			header.m_message = (uint)this.protocol;
			header.m_size = PACKET_REQUEST_HEADER_SIZE;

			//몇바이트 짜리 패킷 생성할건지 정한다.
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int nOffset = 0;

			//
			nOffset += SetByteData(GetHeaderByte(), nOffset);

			return packetByte;
		}
	}
}
