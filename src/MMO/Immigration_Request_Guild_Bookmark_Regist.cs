/*
 * Registers a bookmark by sending a 64-bit guild index after the 8-byte header. The reply carries
 * one guild info record, which is decoded right after the header.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Guild_Bookmark_Regist : RequestPacket
    {
        ulong                   m_nGuildIdx;

        public Request_Guild_Bookmark_Regist(WorldMap_CM_Protocol _protocol, ulong m_nGuildIdx_)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            
            // Header 8 plus ulong index 8 gives a 16-byte buffer, filled by the header write and
            // then the index write.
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

    public class Receive_Guild_Bookmark_Regist : ReceivePacket
    {
        public CSPACKET_Guild_Info m_GuildInfo;

        public Receive_Guild_Bookmark_Regist(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint offset = 8;

            // The record is read from offset 8; how many bytes it uses is up to
            // CSPACKET_Guild_Info.
            m_GuildInfo = new CSPACKET_Guild_Info(ref offset, _packetByte);
        }
    }
}
