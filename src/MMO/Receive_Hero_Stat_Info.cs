/*
 * Decodes a hero stat info reply. The layout is all_point (4 bytes), then remain_point (4 bytes),
 * then two CSPACKET_HEROINFO_STAT blocks, basic first and allocated second. Each block is sliced
 * at its fixed size and passed to the struct constructor.
 */
using System;

namespace MMO
{
	public class Receive_Hero_Stat_Info : ReceivePacket
	{
		public UInt32 all_point;
		public UInt32 remain_point;
		public CSPACKET_HEROINFO_STAT basic_stat_point;
		public CSPACKET_HEROINFO_STAT alloc_stat_point;

		public Receive_Hero_Stat_Info(WorldMap_SM_Protocol _protocol, Byte[] _bytes) : base(_protocol, _bytes)
		{
			UInt32 start_offset = RequestPacket._OFFSET;
            UInt32 size = sizeof(UInt32);

            all_point = Packet_Encoder.GetUInt32(size, start_offset, _bytes);
			start_offset += size;

			size = sizeof(UInt32);
			remain_point = Packet_Encoder.GetUInt32(size, start_offset, _bytes);
			start_offset += size;

			// The basic block starts at _OFFSET+8 and the allocated block at _OFFSET+8+_SIZE.
			size = CSPACKET_HEROINFO_STAT._SIZE;
			byte[] data = Packet_Encoder.GetByte(size, start_offset, _bytes);			
			basic_stat_point = new CSPACKET_HEROINFO_STAT(data);
			start_offset += size;

			size = CSPACKET_HEROINFO_STAT._SIZE;
			data = Packet_Encoder.GetByte(size, start_offset, _bytes);
			alloc_stat_point = new CSPACKET_HEROINFO_STAT(data);
			start_offset += size;
		}
	}
}
