/*
 * Encodes a guild raid unlock request with one 4-byte raid ID after the header, and decodes a
 * reply carrying only that ID, read with the offset-advancing ref overload.
 */
using UnityEngine;

namespace MMO
{
	public class Request_GuildRaid_Unlock : RequestPacket
	{
		public uint guildRaidID;

		public Request_GuildRaid_Unlock(WorldMap_CM_Protocol _protocol, uint _id):base()
		{
			this.protocol = _protocol;

			//
			header.m_message = (uint)this.protocol;
			// The payload is exactly the one uint PacketEncoder writes; adding a field means
			// changing both this size and the encoder.
			header.m_size = PACKET_REQUEST_HEADER_SIZE + sizeof( uint );

			guildRaidID = _id;

			//몇바이트 짜리 패킷 생성할건지 정한다.
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			var offset = 0;

			offset += SetByteData( GetHeaderByte(), offset );
			offset += SetByteData( Packet_Encoder.GetBytes( guildRaidID ), offset );

			return packetByte;
		}
	}

	public class Receive_GuildRaid_Unlock : ReceivePacket
	{
		public uint guildRaidID;

		public Receive_GuildRaid_Unlock(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			var offset = (uint)PACKET_RECEIVE_HEADER_SIZE;

			guildRaidID = Packet_Encoder.GetUInt32(ref offset, _packet );
		}
	}
}
