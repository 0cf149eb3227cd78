/*
 * Pairs a header-only guild raid info request with its reply parser. The reply is read with ref
 * overloads of Packet_Encoder, and the code relies on each call moving the offset past its value,
 * since no explicit addition follows.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
	public class Request_GuildRaidInfo : RequestPacket
	{
		public Request_GuildRaidInfo(WorldMap_CM_Protocol _protocol) : base()
		{
			this.protocol = _protocol;

			//
			header.m_message = (uint)this.protocol;
			header.m_size = PACKET_REQUEST_HEADER_SIZE;

			//몇바이트 짜리 패킷 생성할건지 정한다.
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			var offset = 0;

			offset += SetByteData( GetHeaderByte(), offset );

			return packetByte;
		}
	}

	public class Receive_GuildRaidInfo : ReceivePacket
	{
		public uint guildRaidID;
		public ulong finishTime;
		public List<uint> lst_GuildRaidUnlock;

		public Receive_GuildRaidInfo(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			var offset = (uint)PACKET_RECEIVE_HEADER_SIZE;

			guildRaidID = Packet_Encoder.GetUInt32(ref offset, _packet );
			finishTime = Packet_Encoder.GetUInt64(ref offset, _packet );

			// A 2-byte count precedes the unlock IDs. With count 3 the payload is 4 + 8 + 2 + 12 =
			// 26 bytes, and a count of 0 gives an empty list.
			var count = Packet_Encoder.GetUInt16(ref offset, _packet);

			lst_GuildRaidUnlock = new List<uint>();
			for (var i = 0; i < count; i++)
			{
				lst_GuildRaidUnlock.Add(Packet_Encoder.GetUInt32(ref offset, _packet));
			}
		}
	}
}
