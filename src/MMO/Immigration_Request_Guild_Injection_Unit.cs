/*
 * Sends a unit injection request made of a ushort type and two uint values wrapped in
 * CSPACKET_Guild_Unit_Injection. It decodes the reply into three records read in sequence: an
 * inventory item, a war unit and a character injection record.
 */
using UnityEngine;

namespace MMO
{
    public class Request_Guild_Injection_Unit : RequestPacket
    {
        CSPACKET_Guild_Unit_Injection m_UnitInjection;

        public Request_Guild_Injection_Unit(WorldMap_CM_Protocol _protocol,
            ushort              injection_type_,
            uint                injection_id_, 
            uint                injdection_value_)
        {
            protocol = _protocol;

            header.m_message = (uint)protocol;
            
            // The record has to be built before the size line, since GetPacketSize reads it. The
            // buffer is then allocated to exactly the header plus that size.
            m_UnitInjection = new CSPACKET_Guild_Unit_Injection(injection_type_, injection_id_, injdection_value_);
            header.m_size = (uint)(8 + m_UnitInjection.GetPacketSize());

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int offset = 0;

            offset += SetByteData(GetHeaderByte(), offset);
            // SetByte writes the record into this request's packetByte just after the 8 header
            // bytes.
            offset += m_UnitInjection.SetByte(this, offset);
            
            return packetByte;
        }
    }

    public class Receive_Guild_Injection_Unit : ReceivePacket
    {
        public CSPACKET_Guild_Char_Inven_Item m_ItemInfo;
        public CSPACKET_Guild_War_Unit              m_WarUnitInfo;
        public CSPACKET_Guild_Char_Unit_Injection      m_CharUnitInjection;


        public Receive_Guild_Injection_Unit(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            // The three records share one offset. The item record's length decides where the war
            // unit begins, which in turn decides where the injection record begins, so the read
            // order has to match the server's layout.
            uint offset = 8;

            m_ItemInfo = new CSPACKET_Guild_Char_Inven_Item(ref offset, _packetByte);
            m_WarUnitInfo = new CSPACKET_Guild_War_Unit(ref offset, _packetByte);
            m_CharUnitInjection = new CSPACKET_Guild_Char_Unit_Injection(ref offset, _packetByte);
        }

    }
}
