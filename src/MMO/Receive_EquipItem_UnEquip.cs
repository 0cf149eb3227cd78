/*
 * Decodes an unequip reply. The CSPACKET_EQUIPITEM_UNEQUIP_RLT._SIZE bytes after the header are
 * sliced out with Packet_Encoder.GetByte and passed to that struct's byte-array constructor to
 * fill info.
 */
using System;

namespace MMO
{
	public class Receive_EquipItem_UnEquip : ReceivePacket
	{
		public CSPACKET_EQUIPITEM_UNEQUIP_RLT info;

		public Receive_EquipItem_UnEquip(WorldMap_SM_Protocol _protocol, Byte[] _packet) : base(_protocol, _packet)
		{
            UInt32 start_offset = RequestPacket._OFFSET;
            uint size = CSPACKET_EQUIPITEM_UNEQUIP_RLT._SIZE;

            info = new CSPACKET_EQUIPITEM_UNEQUIP_RLT(Packet_Encoder.GetByte(size, start_offset, _packet));
            start_offset += size;
        }
	}
}
