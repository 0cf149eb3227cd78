/*
 * Encodes a guild raid reserve request carrying one raid ID, and decodes the reply: the raid ID
 * followed by a 16-byte address block passed to SOCKADDR_IN.
 */
using UnityEngine;

namespace MMO
{
	public class Request_GuildRaid_Reserve : RequestPacket
	{
		public uint guildRaidID;

		public Request_GuildRaid_Reserve(WorldMap_CM_Protocol _protocol, uint _id) : base()
		{
			this.protocol = _protocol;

			//
			header.m_message = (uint)this.protocol;
			header.m_size = PACKET_REQUEST_HEADER_SIZE + sizeof(uint);

			guildRaidID = _id;

			//몇바이트 짜리 패킷 생성할건지 정한다.
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			var offset = 0;

			offset += SetByteData(GetHeaderByte(), offset);
			offset += SetByteData(Packet_Encoder.GetBytes(guildRaidID), offset);

			return packetByte;
		}
	}

	public class Receive_GuildRaid_Reserve : ReceivePacket
	{
		public uint guildRaidID;
		public SOCKADDR_IN address;

		public Receive_GuildRaid_Reserve(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			var offset = (uint)PACKET_RECEIVE_HEADER_SIZE;

			guildRaidID = Packet_Encoder.GetUInt32(ref offset, _packet);
			// The ref read has already moved offset past the ID, so the 16 address bytes start at
			// header offset plus 4.
			address = new SOCKADDR_IN(Packet_Encoder.GetByte(16, offset, _packet));
		}
	}
}
