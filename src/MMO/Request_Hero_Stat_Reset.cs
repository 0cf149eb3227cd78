/*
 * Builds a header-only stat reset request. The buffer is RequestPacket._OFFSET bytes long, and
 * PacketEncoder writes just the header into it.
 */
using System;

namespace MMO
{
	public class Request_Hero_Stat_Reset : RequestPacket
	{
        public Request_Hero_Stat_Reset(WorldMap_CM_Protocol _protocol)
        {
            protocol = _protocol;
            header.m_message = (UInt32)protocol;
            header.m_size = RequestPacket._OFFSET;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int offset = 0;
            offset += SetByteData(GetHeaderByte(), offset);
            return packetByte;
        }
    }
}
