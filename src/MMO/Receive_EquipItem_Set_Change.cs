/*
 * Decodes an equipment-set change reply: the payload is one 2-byte unsigned equip_set value, read
 * at RequestPacket._OFFSET right after the header.
 */
using System;

namespace MMO
{
	public class Receive_EquipItem_Set_Change : ReceivePacket
	{
		public ushort equip_set;
		public Receive_EquipItem_Set_Change(WorldMap_SM_Protocol _protocol, Byte[] _packet) : base(_protocol, _packet)
		{
			UInt32 start_offset = RequestPacket._OFFSET;
            uint size = sizeof(UInt16);

            equip_set = Packet_Encoder.GetUInt16(size, start_offset, _packet);
            start_offset += size;
        }
	}
}
