/*
 * Builds a header-only ready request for the client to send, and parses a contribution notice
 * whose payload is an object ID followed by a uint value, read back to back after the receive
 * header.
 */
using UnityEngine;

namespace MMO
{
	public class Request_Indun_Ready : RequestPacket
	{
		//
		public Request_Indun_Ready() : base()
		{
		}

		public Request_Indun_Ready(WorldMap_CM_Protocol _protocol)
		{
			this.protocol = _protocol;

			//
			header.m_message = (uint)this.protocol;
			// Header-only packet: the size covers the header alone, so PacketEncoder writes
			// nothing after it.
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

	public class Receive_Indun_Contribution : ReceivePacket
	{
		public uint value;

		public Receive_Indun_Contribution(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			uint offset = PACKET_RECEIVE_HEADER_SIZE;
			uint size = 0;

			size = sizeof(uint);
			objectID = Packet_Encoder.GetUInt32(size, offset, _packetByte); offset += size;
			size = sizeof(uint);
			value = Packet_Encoder.GetUInt32(size, offset, _packetByte); offset += size;
		}
	}
}
