/*
 * Sends a level-up request for a unit, identified by a ushort type and a uint id wrapped in
 * CSPACKET_Guild_Unit. It decodes the reply into the guild's wealth info followed by the updated
 * war unit.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Guild_Level_Up_Unit : RequestPacket
    {
        CSPACKET_Guild_Unit         m_GuildUnit;

        public Request_Guild_Level_Up_Unit(WorldMap_CM_Protocol _protocol, ushort unit_type_, uint unit_id_)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            
            m_GuildUnit = new CSPACKET_Guild_Unit(unit_type_, unit_id_);
            // The buffer size is the 8-byte header plus whatever length the unit record reports.
            // That is why the record is created first.
            header.m_size = (uint)(8 + m_GuildUnit.GetPacketSize());

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int offset = 0;

            offset += SetByteData(GetHeaderByte(), offset);
            offset += m_GuildUnit.SetByte(this, offset);

            return packetByte;
        }
    }

    public class Receive_Guild_Level_Up_Unit : ReceivePacket
    {
        public CSPACKET_Guild_Wealth_Info            m_WealthInfo;
        public CSPACKET_Guild_War_Unit              m_GuildWarUnit;

        public Receive_Guild_Level_Up_Unit(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            uint offset = 8;

            // The wealth record is read first, and the war unit starts wherever it ended.
            m_WealthInfo = new CSPACKET_Guild_Wealth_Info(ref offset, _packetByte);
            m_GuildWarUnit = new CSPACKET_Guild_War_Unit(ref offset, _packetByte);
        }

    }
}
