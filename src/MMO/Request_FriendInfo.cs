/*
 * Builds a friend list request with no payload. header.m_size is just RequestPacket._OFFSET, and
 * PacketEncoder writes only the header bytes.
 */
using System;

namespace MMO
{
	public class Request_FriendInfo : RequestPacket
	{
		public Request_FriendInfo(WorldMap_CM_Protocol _protocol)
		{
			header.m_message = (UInt32)_protocol;
			header.m_size = RequestPacket._OFFSET;
			packetByte = new Byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offset = 0;
			offset += SetByteData(GetHeaderByte(), offset);

			return packetByte;
		}
	}
}
