/*
 * Encodes an enter request made of a header plus a 4-byte roomKey, which defaults to 0 when
 * omitted. The parameterless constructor sets neither the header nor the buffer itself.
 */
using UnityEngine;

namespace MMO
{
	public class Request_Indun_Enter : RequestPacket
	{
		//
		public uint roomKey;

		//
		public Request_Indun_Enter() : base()
		{
		}

		public Request_Indun_Enter( WorldMap_CM_Protocol _protocol, uint _roomKey = 0)
		{
			this.protocol = _protocol;

			//
			header.m_message = (uint)this.protocol;
			header.m_size = PACKET_REQUEST_HEADER_SIZE + sizeof(uint);

			//
			roomKey = _roomKey;

			//몇바이트 짜리 패킷 생성할건지 정한다.
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int nOffset = 0;

			//
			nOffset += SetByteData(GetHeaderByte(), nOffset);

			//
			nOffset += SetByteData(Packet_Encoder.GetBytes(roomKey), nOffset);

			return packetByte;
		}
	}
}
