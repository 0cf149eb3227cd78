/*
 * Decodes a 20-byte currency record: a 4-byte wealth_id, then add_value at offset 4 and
 * total_value at offset 12. The byte-array constructor reads a buffer that starts at the record.
 * The ref constructor reads from startPoint and leaves it 20 bytes further on, so consecutive
 * records can be decoded in turn.
 */
using System;

namespace MMO {
	//------------------------------------------------------------------------
	/* 재화 정보 */
	public struct	CSPACKET_WEALTHINFO {
		public const int _SIZE = (int)PacketSize.SIZE_WEALTHINFO; // 4 + 8 + 8
		public UInt32	wealth_id;
		public UInt64	add_value;
		public UInt64	total_value;

		public	CSPACKET_WEALTHINFO( byte[] _bytes ) {
			UInt32 point = 0;

			UInt32 size = 4;
			wealth_id = Packet_Encoder.GetUInt32( size, point, _bytes );
			point = point + size;

			size = 8;
			add_value = Packet_Encoder.GetUInt64( size, point, _bytes );
			point = point + size;

			size = 8;
			total_value = Packet_Encoder.GetUInt64( size, point, _bytes );
			point = point + size;
		}
		
		public	CSPACKET_WEALTHINFO( ref UInt32 startPoint, byte[] _bytes ) {
			wealth_id			= Packet_Encoder.GetUInt32( ref startPoint, _bytes );
			add_value			= Packet_Encoder.GetUInt64( ref startPoint, _bytes );
			total_value			= Packet_Encoder.GetUInt64( ref startPoint, _bytes );
		}
	};
}
