/*
 * Sends a header-only request for the caller's own pending applications. It decodes the reply into
 * a 64-bit guild index, then a ushort count, then that many guild info records.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
    public class Request_Guild_Member_Approval_Myinfo : RequestPacket
    {
        public Request_Guild_Member_Approval_Myinfo(WorldMap_CM_Protocol _protocol)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            
            // The header is the only thing sent, so the buffer is 8 bytes.
            header.m_size = 8 ;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int offset = 0;

            offset += SetByteData(GetHeaderByte(), offset);

            return packetByte;
        }
    }

    public class Receive_Guild_Member_Approval_Myinfo : ReceivePacket
    {
        public ulong                m_nGuildIdx;
        public List<CSPACKET_Guild_Info>                m_listApprovalInfo = new List<CSPACKET_Guild_Info>();

        public Receive_Guild_Member_Approval_Myinfo(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint offset = 8;

            // The guild index takes bytes 8 to 15, which puts the count at 16 and 17 and the
            // records from 18 onward. The list is created when declared, so a count of 0 leaves it
            // empty.
            m_nGuildIdx = Packet_Encoder.GetUInt64(ref offset, _packetByte);
            ushort nCount = Packet_Encoder.GetUInt16(ref offset, _packetByte);
            for (int i = 0; i < nCount; i++)
            {
                m_listApprovalInfo.Add(new CSPACKET_Guild_Info(ref offset, _packetByte));
            }

        }
    }
}
