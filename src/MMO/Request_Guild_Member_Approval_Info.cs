/*
 * Sends a header-only request for pending member approvals. It decodes the reply as a ushort count
 * followed by that many approval records, all read from a shared offset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
    public class Request_Guild_Member_Approval_Info : RequestPacket
    {
        public Request_Guild_Member_Approval_Info(WorldMap_CM_Protocol _protocol)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            
            // No payload is sent, so the whole buffer is the 8-byte header.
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

    public class Receive_Guild_Member_Approval_Info : ReceivePacket
    {
        public List<CSPACKET_Guild_Approval_Info>                m_listApprovalInfo = new List<CSPACKET_Guild_Approval_Info>();

        public Receive_Guild_Member_Approval_Info(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint offset = 8;

            // The count is read first, at bytes 8 and 9. Each CSPACKET_Guild_Approval_Info takes
            // offset by ref, and the loop depends on that to move past each record. Since the list
            // is created when declared, a count of 0 gives an empty list.
            ushort nCount = Packet_Encoder.GetUInt16(ref offset, _packetByte);
            for (int i = 0; i < nCount; i++)
            {
                m_listApprovalInfo.Add(new CSPACKET_Guild_Approval_Info(ref offset, _packetByte));
            }

        }
    }
}
