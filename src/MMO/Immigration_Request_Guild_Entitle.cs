/*
 * Sends an entitle request carrying one 64-bit user id, and decodes the reply into one guild
 * authority record. It uses the same 16-byte request layout as the dismiss request.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Guild_Entitle : RequestPacket
    {
        ulong                                               m_nUserIdx;

        public Request_Guild_Entitle(WorldMap_CM_Protocol _protocol, ulong m_nUserIdx_)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            
            // 8 header bytes plus the 8-byte user id give a 16-byte buffer.
            header.m_size = 8 + 8;

            m_nUserIdx = m_nUserIdx_;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int offset = 0;

            offset += SetByteData(GetHeaderByte(), offset);
            offset += SetByteData(Packet_Encoder.GetBytes(m_nUserIdx), offset);

            return packetByte;
        }
    }

    public class Receive_Guild_Entitle : ReceivePacket
    {
        public CSPACKET_Guild_Auth                   m_GuildAuth;

        public Receive_Guild_Entitle(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint offset = 8;

            // The record starts at byte 8, immediately after the header.
            m_GuildAuth = new CSPACKET_Guild_Auth(ref offset, _packetByte);
        }
    }
}
