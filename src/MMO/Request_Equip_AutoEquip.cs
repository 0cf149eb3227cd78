/*
 * Builds an auto-equip request that carries an equip set byte and exactly eight 8-byte item ids.
 * The constructor fixes the slot array at eight entries. PacketEncoder writes the header, the set
 * byte, and then every slot in index order.
 */
using System;
using System.Collections.Generic;

namespace MMO
{
	public class Request_Equip_AutoEquip : RequestPacket
	{
        public CSPACKET_INVEN_EQUIP_AUTOEQUIP_INFO info;

        public Request_Equip_AutoEquip(WorldMap_CM_Protocol _protocol, int _equip_set, List<long> _itemIDs)
        {
            protocol = _protocol;
            header.m_message = (UInt32)protocol;
            header.m_size = RequestPacket._OFFSET + CSPACKET_INVEN_EQUIP_AUTOEQUIP_INFO._SIZE;
            info = new CSPACKET_INVEN_EQUIP_AUTOEQUIP_INFO();
            info.equip_set = (byte)_equip_set;
            info.item_DB_index = new ulong[8];
            int iCount = _itemIDs.Count;
            // Fewer than eight ids are padded with zeros appended to the caller's own list, so 3
            // ids become [a, b, c, 0, 0, 0, 0, 0]. With more than eight, only the first eight are
            // copied.
            if (iCount < 8)
            {
                for (int i = 0; i < 8 - iCount; i++)
                {
                    _itemIDs.Add(0); // default is 0
                }
            }

            for (int i = 0; i < 8; i++)
            {
                info.item_DB_index[i] = (ulong)_itemIDs[i];
            }

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int offset = 0;
            offset += SetByteData(GetHeaderByte(), offset);
            offset += SetByteData(info.equip_set, offset);
            for (int i = 0; i < info.item_DB_index.Length; i++)
            {
                offset += SetByteData(Packet_Encoder.GetBytes(info.item_DB_index[i]), offset);
            }

            return packetByte;
        }
    }
}
