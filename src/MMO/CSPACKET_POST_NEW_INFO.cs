/*
 * Reads a one-byte post type followed by a 4-byte count. It reads either from offset zero or from
 * a caller-held cursor, which is left past the record.
 */
namespace MMO
{
	public struct CSPACKET_POST_NEW_INFO
	{
		public byte                nPostType;
		public uint             nPostQty;
		public CSPACKET_POST_NEW_INFO(byte[] _bytes)
		{
			uint nPoint = 0;
			nPostType        = Packet_Encoder.GetByte( ref nPoint, _bytes);
			nPostQty        = Packet_Encoder.GetUInt32( ref nPoint, _bytes);
		}

		public CSPACKET_POST_NEW_INFO(ref uint startPoint, byte[] _bytes)
		{
			nPostType        = Packet_Encoder.GetByte( ref startPoint, _bytes);
			nPostQty        = Packet_Encoder.GetUInt32( ref startPoint, _bytes);
		}
	};
};
