/*
 * Builds a recommended-friend request with a 2-byte payload. m_nRefresh is 1 when Refresh is true
 * and 0 otherwise, and PacketEncoder writes it after the header.
 */
using System;

namespace MMO
{
	public class Request_RecommendFriendInfo : RequestPacket
	{
		public UInt16 m_nRefresh;

		public Request_RecommendFriendInfo(WorldMap_CM_Protocol _protocol, bool Refresh)
		{
			header.m_message = (UInt32)_protocol;
			header.m_size = RequestPacket._OFFSET + sizeof(UInt16);
			if( Refresh )
			{
				m_nRefresh = 1;
			}
			else
			{
				m_nRefresh = 0;
			}
			packetByte = new Byte[header.m_size];

		}
		public override byte[] PacketEncoder()
		{
			int offset = 0;
			offset += SetByteData(GetHeaderByte(), offset);

			offset += SetByteData(Packet_Encoder.GetBytes( m_nRefresh), offset);

			return packetByte;
		}
	}
}
