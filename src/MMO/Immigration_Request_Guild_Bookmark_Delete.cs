/*
 * Sends a 64-bit guild index with a bookmark-delete request, and reads the reply back as the
 * single guild index it carries. Both classes follow the same sequence: the constructor fixes the
 * size, then PacketEncoder writes the header followed by the payload.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Guild_Bookmark_Delete : RequestPacket
    {
        ulong                   m_nGuildIdx;

        public Request_Guild_Bookmark_Delete(WorldMap_CM_Protocol _protocol, ulong m_nGuildIdx_)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            
            // 8 header bytes plus 8 for the ulong guild index.
            header.m_size = 8 + 8;

            m_nGuildIdx = m_nGuildIdx_;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int offset = 0;

            offset += SetByteData(GetHeaderByte(), offset);
            offset += SetByteData(Packet_Encoder.GetBytes(m_nGuildIdx), offset);

            return packetByte;
        }
    }

    public class Receive_Guild_Bookmark_Delete : ReceivePacket
    {
        public ulong                   m_nGuildIdx;

        public Receive_Guild_Bookmark_Delete(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            // Reading starts at byte 8, past the header, so the ulong index comes from bytes 8 to
            // 15.
            uint offset = 8;

            m_nGuildIdx = Packet_Encoder.GetUInt64(ref offset, _packetByte);
        }
    }
}
