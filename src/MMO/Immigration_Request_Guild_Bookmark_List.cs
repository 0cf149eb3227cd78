/*
 * Requests the guild bookmark list with a request that is header only. It decodes the reply as a
 * ushort count followed by that many guild info records, read one after another from a shared
 * offset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
    public class Request_Guild_Bookmark_List : RequestPacket
    {
        public Request_Guild_Bookmark_List(WorldMap_CM_Protocol _protocol)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            
            // No payload follows, so the buffer holds only the 8-byte header.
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

    public class Receive_Guild_Bookmark_List : ReceivePacket
    {
        public List<CSPACKET_Guild_Info> m_listBookmark = new List<CSPACKET_Guild_Info>();

        public Receive_Guild_Bookmark_List(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint offset = 8;

            // Because the list is created when the field is declared, a count of 0 still leaves an
            // empty list rather than null.
            ushort nCount = Packet_Encoder.GetUInt16(ref offset, _packetByte);
            for (int i = 0; i < nCount; i++)
            {
                m_listBookmark.Add(new CSPACKET_Guild_Info(ref offset, _packetByte));
            }

        }
    }
}
