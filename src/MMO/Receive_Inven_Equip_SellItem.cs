/*
 * Decodes a sell reply: the 8-byte final_gold, a 2-byte item_count, and then item_count 8-byte
 * item ids collected into item_list in arrival order.
 */
using System;
using System.Collections.Generic;

namespace MMO
{
	public class Receive_Inven_Equip_SellItem : ReceivePacket
	{
		public ulong final_gold;
		public ushort item_count;
        public List<ulong> item_list;

		public Receive_Inven_Equip_SellItem(WorldMap_SM_Protocol _protocol, Byte[] _bytes) : base(_protocol, _bytes)
		{
			UInt32 start_offset = RequestPacket._OFFSET;
			uint size = sizeof(UInt64);

            final_gold = Packet_Encoder.GetUInt64(size, start_offset, _bytes);
            start_offset += size;

			size = sizeof(UInt16);
			item_count = Packet_Encoder.GetUInt16(size, start_offset, _bytes);
			start_offset += size;

            item_list = new List<ulong>();
            size = sizeof(UInt64);
            // For 3 ids the payload is 8 + 2 + 3*8 = 34 bytes, and the ids start at _OFFSET+10. A
            // count of 0 leaves item_list empty.
            for (int i = 0; i < item_count; i++)
			{
				item_list.Add(Packet_Encoder.GetUInt64(size, start_offset, _bytes));
                start_offset += size;
			}	
		}
	}
}
