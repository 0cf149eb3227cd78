/*
 * Builds a sell request. The constructor copies the item ids into item_list and sizes the buffer
 * as the header plus a 2-byte count plus 8 bytes per id. PacketEncoder then writes the header,
 * item_count and each id in list order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
	public class Request_Inven_Equip_SellItem : RequestPacket
	{
		public ushort item_count;
		public ulong[] item_list;

		public Request_Inven_Equip_SellItem(WorldMap_CM_Protocol _protocol, List<long> _items)
		{
			protocol = _protocol;
			header.m_message = (UInt32)protocol;
            // For 3 items the size is _OFFSET + 2 + 24 = _OFFSET + 26 bytes.
            header.m_size = (uint)(RequestPacket._OFFSET + sizeof(UInt16) + (sizeof(UInt64) * _items.Count));

			item_count = (ushort)_items.Count;
            item_list = new ulong[_items.Count];
			for (int i = 0; i < item_count; i++)
			{
                item_list[i] = (ulong)_items[i];
			}

            packetByte = new byte[header.m_size];
		}

        public override byte[] PacketEncoder()
        {
            int offset = 0;
            offset += SetByteData(GetHeaderByte(), offset);
            offset += SetByteData(Packet_Encoder.GetBytes(item_count), offset);
            for (int i = 0; i < item_count; i++)
            {
                offset += SetByteData(Packet_Encoder.GetBytes(item_list[i]), offset);
            }

            return packetByte;
        }
    }
}
