/*
 * Decodes an auto-equip reply. The fixed CSPACKET_INVEN_EQUIP_AUTOEQUIP_RLT._SIZE bytes after the
 * header are sliced out and passed to that struct's byte-array constructor, which fills info.
 */
using System;

namespace MMO
{
	public class Receive_Equip_AutoEquip : ReceivePacket
	{
		public CSPACKET_INVEN_EQUIP_AUTOEQUIP_RLT info;

		public Receive_Equip_AutoEquip(WorldMap_SM_Protocol _protocol, Byte[] _packet) : base(_protocol, _packet)
		{
            UInt32 start_offset = RequestPacket._OFFSET;
            uint size = CSPACKET_INVEN_EQUIP_AUTOEQUIP_RLT._SIZE;

            info = new CSPACKET_INVEN_EQUIP_AUTOEQUIP_RLT(Packet_Encoder.GetByte(size, start_offset, _packet));
            start_offset += size;
        }
	}
}
