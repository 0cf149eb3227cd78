/*
 * Builds the guild authority request, which carries one 64-bit user id, and decodes the reply into
 * a list of authority records. The request's constructor sizes and allocates packetByte, and
 * PacketEncoder later fills it. The reply is decoded once, inside its constructor, by moving an
 * offset forward from just past the 8-byte header.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
    public class Request_Guild_Authority : RequestPacket
    {
        ulong                                               m_nUserIdx;

        public Request_Guild_Authority(WorldMap_CM_Protocol _protocol, ulong user_guid_)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            
            // The 8-byte header plus the 8-byte ulong id gives 16, so the encoder's two writes
            // fill the buffer exactly.
            header.m_size = 8 + 8;

            m_nUserIdx = user_guid_;
            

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

    public class Receive_Guild_Authority : ReceivePacket
    {
        public List<CSPACKET_Guild_Auth>                   m_listGuildAuth;

        public Receive_Guild_Authority(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint offset = 8;

            // A ushort record count comes first. Each CSPACKET_Guild_Auth takes offset by ref, and
            // the loop relies on that to start the next record where the previous one ended. A
            // count of 0 leaves the list empty but not null.
            ushort nCount = Packet_Encoder.GetUInt16(ref offset, _packetByte);
            m_listGuildAuth = new List<CSPACKET_Guild_Auth>();
            for(int i=0; i<nCount; i++)
                m_listGuildAuth.Add(new CSPACKET_Guild_Auth(ref offset, _packetByte));

        }
    }
}
