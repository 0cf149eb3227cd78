/*
 * Builds a header-only request. The buffer is sized to the basic header, and PacketEncoder writes
 * the header bytes into it and returns that same buffer.
 */
using System;

namespace MMO
{
    //작업지시서 2조 1024 GC 제거
    public class Request_DungeonLeavePortalWarp : RequestPacket
    {
        public Request_DungeonLeavePortalWarp(WorldMap_CM_Protocol _protocol)
        {
            protocol = _protocol;
			header.m_message = (uint)_protocol;
			header.m_size = Packet_Encoder.BASIC_HEADER_SIZE;
			packetByte = new byte[header.m_size];
        }

		public override byte[] PacketEncoder()
		{
			int offset = 0;
			
			//헤더 정보
			offset += SetByteData(GetHeaderByte(), offset);

			return packetByte;
		}
    }
} // namespace MMO
