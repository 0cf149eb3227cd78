/*
 * Encodes a request to open a guild raid, carrying an ID and a cost type, and decodes the reply's
 * raid ID and 8-byte finishTime with offset-advancing ref reads.
 */
using UnityEngine;

namespace MMO
{
	public class Request_GuildRaid_Open : RequestPacket
	{
		public uint guildRaidID;
		public byte costType;

		public Request_GuildRaid_Open(WorldMap_CM_Protocol _protocol, uint _id, int _costType):base()
		{
			this.protocol = _protocol;

			//
			header.m_message = (uint)this.protocol;
			// The payload is 5 bytes: the uint ID, then one byte of cost type, in the order
			// PacketEncoder writes them.
			header.m_size = PACKET_REQUEST_HEADER_SIZE + sizeof( uint ) + sizeof( byte );

			guildRaidID = _id;
			// The int is narrowed to a byte without a check, so only its low 8 bits survive: 300
			// is sent as 44.
			costType = (byte)_costType;

			//몇바이트 짜리 패킷 생성할건지 정한다.
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			var offset = 0;

			offset += SetByteData( GetHeaderByte(), offset );
			offset += SetByteData( Packet_Encoder.GetBytes( guildRaidID ), offset );
			offset += SetByteData( costType, offset );

			return packetByte;
		}
	}

	public class Receive_GuildRaid_Open : ReceivePacket
	{
		public uint guildRaidID;
		public ulong finishTime;

		public Receive_GuildRaid_Open(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			var offset = (uint)PACKET_RECEIVE_HEADER_SIZE;

			guildRaidID = Packet_Encoder.GetUInt32(ref offset, _packet );
			finishTime = Packet_Encoder.GetUInt64(ref offset, _packet );
		}
	}
}
