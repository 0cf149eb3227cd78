/*
 * Sends a header-only request. The 8-byte size covers just the header, so PacketEncoder writes
 * nothing after it.
 */
using UnityEngine;

namespace MMO
{
    //강화를 위한 인벤토리 정보를 받아온다
    public class Request_HERO_INVENINFO : RequestPacket
    {
		public Request_HERO_INVENINFO(WorldMap_CM_Protocol _protocol)
		{
			protocol = _protocol;

			header.m_message = (uint)protocol;
			header.m_size = 8;//Header 4 + 2 + 2
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int index = 0;
			index += SetByteData(GetHeaderByte(), index);

			return packetByte;
		}
	}
}
