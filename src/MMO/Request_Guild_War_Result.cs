/*
 * Sends a header-only request. The buffer length equals BASIC_HEADER_SIZE, and PacketEncoder
 * writes the header bytes into it before returning it.
 */
using System;

namespace MMO
{
    //작업지시서 2조 1024 GC 제거
    public class Request_Guild_War_Result : RequestPacket
    {
        public Request_Guild_War_Result(WorldMap_CM_Protocol _protocol)
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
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
