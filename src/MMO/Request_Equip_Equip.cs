/*
 * Builds an equip request. The constructor fills a CSPACKET_INVEN_EQUIP_EQUIP_INFO and sizes the
 * buffer as the header plus that struct's _SIZE. PacketEncoder writes the header, the 8-byte item
 * id, then equip_set and equip_type as single bytes.
 */
using System;

namespace MMO
{
	public class Request_Equip_Equip : RequestPacket
	{
        public  CSPACKET_INVEN_EQUIP_EQUIP_INFO info;

        public Request_Equip_Equip(WorldMap_CM_Protocol _protocol, int _equip_set, int _partType, long _item_DB_index)
        {
            protocol = _protocol;
            header.m_message = (UInt32)protocol;
            header.m_size = RequestPacket._OFFSET + CSPACKET_INVEN_EQUIP_EQUIP_INFO._SIZE;
            info = new CSPACKET_INVEN_EQUIP_EQUIP_INFO();
            info.item_DB_index = (ulong)_item_DB_index;
            info.equip_set = (byte)_equip_set;
            // Both bytes keep only the low 8 bits of their ints, so 256 would be sent as 0.
            info.equip_type = (byte)_partType;
            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int offset = 0;
            offset += SetByteData(GetHeaderByte(), offset);
            // On the wire the item id comes first, unlike the order in which the constructor
            // assigns the fields.
            offset += SetByteData(Packet_Encoder.GetBytes(info.item_DB_index), offset);
            offset += SetByteData(info.equip_set, offset);
            offset += SetByteData(info.equip_type, offset);
            return packetByte;
        }
    }
}
