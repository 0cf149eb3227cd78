/*
 * Builds a request made of the basic header plus a 4-byte region code.
 */
using System;
using System.Text;

namespace MMO
{
    //작업지시서 2조 1024 GC 제거
    public class Request_DungeonPortalWarp : RequestPacket
    {
        public uint nRegionCode;
        public Request_DungeonPortalWarp(WorldMap_CM_Protocol _protocol, uint _regionCode)
        {
            protocol = _protocol;
			header.m_message = (uint)_protocol;
			// The extra 4 bytes hold nRegionCode. m_size is set before packetByte is allocated, so
			// the length in the header matches the buffer it describes.
			header.m_size = Packet_Encoder.BASIC_HEADER_SIZE + 4;
			nRegionCode = _regionCode;
			packetByte = new byte[header.m_size];
        }
		public override byte[] PacketEncoder()
		{
			int offset = 0;
			
			//헤더 정보
			offset += SetByteData(GetHeaderByte(), offset);

			offset += SetByteData(Packet_Encoder.GetBytes(nRegionCode), offset);
			
			return packetByte;
		}
    }
} // namespace MMO
