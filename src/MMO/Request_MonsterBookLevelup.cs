/*
 * Builds a 12-byte request with the item id written as 4 bytes after the 8-byte header.
 */
using UnityEngine;

namespace MMO
{
	public class Request_MonsterBookLevelup : RequestPacket
	{
		public uint m_nItemID;

		public Request_MonsterBookLevelup(WorldMap_CM_Protocol _protocol, int _itemID)
		{
			header.m_message = (uint)_protocol;
			header.m_size = 12;//Header 4 + 8
			// A negative int wraps to a large value when cast to uint.
			m_nItemID = (uint)_itemID;

			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int index = 0;
			index += SetByteData(GetHeaderByte(), index);
			index += SetByteData(Packet_Encoder.GetBytes(m_nItemID), index);

			return packetByte;
		}
	}
}
