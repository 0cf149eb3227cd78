/*
 * Builds a header-only request for the stat window data. The buffer is exactly
 * RequestPacket._OFFSET bytes, and PacketEncoder fills it with the header and returns it.
 */
using System;

namespace MMO
{
    public class Request_Hero_StatWindow_AllInfos : RequestPacket
    {
        public Request_Hero_StatWindow_AllInfos(WorldMap_CM_Protocol _protocol)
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
