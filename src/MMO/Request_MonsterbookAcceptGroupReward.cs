/*
 * Builds a 12-byte request: the 8-byte header, then the group id as a 4-byte value.
 */
using UnityEngine;

namespace MMO
{
	public class Request_MonsterbookAcceptGroupReward : RequestPacket
	{
		public uint m_nGroupID;

		public Request_MonsterbookAcceptGroupReward(WorldMap_CM_Protocol _protocol, int _groupID)
		{
			header.m_message = (uint)_protocol;
			header.m_size = 12;//Header 4 + 8
			// The int group id is cast to uint, so a negative id wraps to a large value.
			m_nGroupID = (uint)_groupID;

			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int index = 0;
			index += SetByteData(GetHeaderByte(), index);
			index += SetByteData(Packet_Encoder.GetBytes(m_nGroupID), index);

			return packetByte;
		}
	}
}
