/*
 * Sends a header-only request for guild info and decodes a large reply. The reply holds a detail
 * record and the caller's own member record, then four lists, each preceded by its ushort count.
 * One offset is passed by ref through every read, so each piece starts where the previous one
 * ended.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
    public class Request_Guild_Info : RequestPacket
    {
        public Request_Guild_Info(WorldMap_CM_Protocol _protocol)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            
            header.m_size = 8;

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int offset = 0;

            offset += SetByteData(GetHeaderByte(), offset);

            return packetByte;
        }
    }

    public class Receive_Guild_Info : ReceivePacket
    {
        public CSPACKET_Guild_Detail_Info                       m_GuildInfo;
        public CSPACKET_Guild_Member_Info                       m_MyInfo;
        public List<ulong>                                      m_listSubLeaders;
        public List<CSPACKET_Guild_Member_Info>                 m_listMembers;
        public List<CSPACKET_Guild_War_Unit>                    m_listGuildWarUnit;
        public List<CSPACKET_Guild_War_Setting>                 m_listGuildWarSetting;

        public Receive_Guild_Info(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            // All four lists are created before any parsing, so a zero count leaves that list
            // empty instead of null.
            m_listSubLeaders = new List<ulong>();
            m_listMembers = new List<CSPACKET_Guild_Member_Info>();
            m_listGuildWarUnit = new List<CSPACKET_Guild_War_Unit>();
            m_listGuildWarSetting = new List<CSPACKET_Guild_War_Setting>();

            // Parsing starts after the 8-byte header.
            uint offset = 8;
            
            m_GuildInfo = new CSPACKET_Guild_Detail_Info(ref offset, _packetByte);

            // The caller's own member record comes straight after the detail record, so its
            // position depends on how many bytes that record used.
            m_MyInfo = new CSPACKET_Guild_Member_Info(ref offset, _packetByte);

            // Sub-leaders are raw ulong ids, 8 bytes each. A count of 3 therefore takes 2 + 24
            // bytes.
            ushort nCount = Packet_Encoder.GetUInt16(ref offset, _packetByte);
            for(int i=0; i<nCount; i++) m_listSubLeaders.Add(Packet_Encoder.GetUInt64(ref offset, _packetByte));

            // The same nCount variable is reused for each list, and every list's count must be
            // read just before its items. Reordering these blocks would misread every later field.
            nCount = Packet_Encoder.GetUInt16(ref offset, _packetByte);
            for(int i=0; i<nCount; i++) m_listMembers.Add(new CSPACKET_Guild_Member_Info(ref offset,_packetByte));

            nCount = Packet_Encoder.GetUInt16(ref offset, _packetByte);
            for (int i = 0; i < nCount; i++)
            {
                m_listGuildWarUnit.Add(new CSPACKET_Guild_War_Unit(ref offset, _packetByte));
            }

            // The war settings come last, so nothing is read after this loop.
            nCount = Packet_Encoder.GetUInt16(ref offset, _packetByte);
            for (int i = 0; i < nCount; i++)
            {
                m_listGuildWarSetting.Add(new CSPACKET_Guild_War_Setting(ref offset, _packetByte));
            }

        }
    }
}
