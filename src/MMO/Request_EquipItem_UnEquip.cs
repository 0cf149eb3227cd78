/*
 * Builds an unequip request whose payload is two single bytes, equip_set then equip_type.
 * PacketEncoder writes them after the header into the buffer sized in the constructor.
 */
using System;

namespace MMO
{
	public class Request_EquipItem_UnEquip : RequestPacket
	{
        public CSPACKET_EQUIPITEM_UNEQUIP_INFO info;

        public Request_EquipItem_UnEquip(WorldMap_CM_Protocol _protocol, int _equip_set, int _partType)
        {
            protocol = _protocol;
            header.m_message = (UInt32)protocol;
            header.m_size = RequestPacket._OFFSET + CSPACKET_EQUIPITEM_UNEQUIP_INFO._SIZE;
            // Both ints are cast to byte, so only 0 to 255 pass through unchanged; 257 would be
            // sent as 1.
            info.equip_set = (byte)_equip_set;
            info.equip_type = (byte)_partType;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int offset = 0;
            offset += SetByteData(GetHeaderByte(), offset);
            offset += SetByteData(info.equip_set, offset);
            offset += SetByteData(info.equip_type, offset);
            return packetByte;
        }
    }
}
