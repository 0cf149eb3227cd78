/*
 * Decodes the equipment inventory reply: a 2-byte item_count, then item_count fixed-size
 * CSPACKET_EQUIPITEMINFO records read in sequence into m_list.
 */
using System;
using System.Collections.Generic;

namespace MMO
{
	public class Receive_Inven_Equip_Info : ReceivePacket
	{
		public ushort item_count;
		public List<CSPACKET_EQUIPITEMINFO> m_list;

		public Receive_Inven_Equip_Info(WorldMap_SM_Protocol _protocol, Byte[] _bytes) : base(_protocol, _bytes)
		{
			UInt32 start_offset = RequestPacket._OFFSET;
            uint size = sizeof(UInt16);

            item_count = Packet_Encoder.GetUInt16(size, start_offset, _bytes);
            start_offset += size;

			size = CSPACKET_EQUIPITEMINFO._SIZE;
			m_list = new List<CSPACKET_EQUIPITEMINFO>();
			// A count of 0 leaves m_list empty. Because the count is unsigned 16-bit, at most
			// 65535 items arrive.
			for (int i = 0; i < item_count; i++)
			{
                m_list.Add(new CSPACKET_EQUIPITEMINFO(Packet_Encoder.GetByte(size, start_offset, _bytes)));
				start_offset += size;
			}		
		}
	}
}
