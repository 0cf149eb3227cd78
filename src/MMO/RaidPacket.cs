/*
 * Decodes a raid info reply made of two uints after the header, and encodes a raid info request
 * that carries one portal ID. The request's byte layout must match the size its constructor sets.
 */
using UnityEngine;

namespace MMO
{
	public class Receive_Raid_Info : ReceivePacket
	{
		//
		public uint raid_id;
		public uint remain_open_time;

		public Receive_Raid_Info(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			uint offset = PACKET_RECEIVE_HEADER_SIZE; //8byte
			uint size = 0;

			//
			size = sizeof(uint); //4byte
			raid_id = Packet_Encoder.GetUInt32(size, offset, _packetByte); offset += size;
			size = sizeof(uint); //4byte
			// Read at header offset plus 4, right after raid_id; the payload ends 8 bytes past the
			// header.
			remain_open_time = Packet_Encoder.GetUInt32(size, offset, _packetByte); offset += size;
		}
	}

	public class Request_Raid_Info : RequestPacket
	{
		//
		public uint portal_id;

		//
		public Request_Raid_Info() : base()
		{
		}

		/// <summary>
		/// portal_id defaults to 0 when the caller omits it.
		/// </summary>
		public Request_Raid_Info(WorldMap_CM_Protocol _protocol, uint _portal_id = 0)
		{
			this.protocol = _protocol;

			//
			header.m_message = (uint)this.protocol;
			// One uint of payload for portal_id; PacketEncoder must write exactly this many bytes
			// after the header.
			header.m_size = PACKET_REQUEST_HEADER_SIZE + sizeof(uint) ;

			//
			portal_id = _portal_id;

			//몇바이트 짜리 패킷 생성할건지 정한다.
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int nOffset = 0;

			//
			nOffset += SetByteData(GetHeaderByte(), nOffset);

			//
			nOffset += SetByteData(Packet_Encoder.GetBytes(portal_id), nOffset);

			return packetByte;
		}
	}
}
