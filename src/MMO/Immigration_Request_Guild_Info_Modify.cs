/*
 * Sends guild changes for the mark id, join type, introduction and notice, wrapped in a
 * CSPACKET_Guild_Modify. The reply decodes the same structure. The request's size is not fixed; it
 * comes from the modify record.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Guild_Info_Modify : RequestPacket
    {
        CSPACKET_Guild_Modify               m_ModifyInfo;

        public Request_Guild_Info_Modify(WorldMap_CM_Protocol _protocol,
            uint                markid_, string             joinType_, 
            string              introduction_, string       notice_)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;

            m_ModifyInfo = new CSPACKET_Guild_Modify(markid_, joinType_, introduction_, notice_);
            
            // The size can only be computed after m_ModifyInfo exists, because GetPacketSize
            // reports that record's length. The total is the 8-byte header plus that length.
            header.m_size = (uint)(8 + m_ModifyInfo.GetPacketSize());

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int offset = 0;

            offset += SetByteData(GetHeaderByte(), offset);
            // SetByte is given this request and the current offset, and returns how many bytes it
            // added.
            offset += m_ModifyInfo.SetByte(this, offset);
            
            return packetByte;
        }
    }

    public class Receive_Guild_Info_Modify : ReceivePacket
    {
        public CSPACKET_Guild_Modify            m_ModifyInfo;

        public Receive_Guild_Info_Modify(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint offset = 8;
            
            m_ModifyInfo = new CSPACKET_Guild_Modify(ref offset, _packetByte);
        }
    }
}
