/*
 * Builds an equipment-set change request. The constructor sizes packetByte as the header plus 2
 * bytes. PacketEncoder writes the header and then equip_set into that buffer and returns it.
 */
using System;

namespace MMO
{
	public class Request_EquipItem_Set_Change : RequestPacket
	{
        public ushort equip_set;

        public Request_EquipItem_Set_Change(WorldMap_CM_Protocol _protocol, int _equip_set)
        {
            protocol = _protocol;
            header.m_message = (UInt32)protocol;            
            header.m_size = RequestPacket._OFFSET + sizeof(UInt16);
            // The int is narrowed to 16 bits, so 65537 would be sent as 1.
            equip_set = (ushort)_equip_set;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int offset = 0;
            offset += SetByteData(GetHeaderByte(), offset);
            offset += SetByteData(Packet_Encoder.GetBytes(equip_set), offset);

            return packetByte;
        }
    }
}
