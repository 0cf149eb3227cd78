/*
 * Holds one quick-slot entry, either parsed from a packet in slot, item, cooldown order or built
 * locally with a zero cooldown.
 */
using UnityEngine;

namespace MMO
{
	///////////////////////////////////////////////
	public struct CSPACKET_QUICKSLOT_INFO
	{
		public ushort slotIndex;
		public uint itemID;
		public uint coolTime;

		public CSPACKET_QUICKSLOT_INFO( ref uint _startPoint, byte[] _packet )
		{
			slotIndex	= Packet_Encoder.GetUInt16( ref _startPoint, _packet );
			itemID		= Packet_Encoder.GetUInt32( ref _startPoint, _packet );
			coolTime	= Packet_Encoder.GetUInt32( ref _startPoint, _packet );
		}

		public CSPACKET_QUICKSLOT_INFO( int _index, int _itemID )
		{
			// The casts don't range-check; in the default unchecked context an index outside
			// 0..65535 wraps.
			slotIndex	= ( ushort )_index;
			itemID		= ( uint )_itemID;
			coolTime	= 0;
		}
	};//
}
