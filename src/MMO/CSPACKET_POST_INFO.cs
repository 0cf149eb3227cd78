/*
 * Decodes one mail entry from a byte buffer into fixed fields, in the order the assignments
 * appear. Numbers are read at the width of their type. The three text fields are read at fixed
 * byte widths of 34, 50 and 62, with no count prefix. Both constructors run the same read sequence
 * through one cursor passed by ref. The array form starts at zero. The ref form starts at the
 * caller's offset and leaves it past the record, so entries packed back to back can be read in a
 * loop.
 */
namespace MMO
{
	public struct CSPACKET_POST_INFO
	{
		public ulong                nPostIdx;
		public string                 wstrSendernickName;
		public uint                nSenderCharType;
		public string                 wstrSenderGuildName;
		public uint                nSenderGuildMark;
		public byte                nPostType;
		public byte                nPostTextIdx;
		public string                 wstrMessage;
		public ulong                nExpireDateUnix;
		public ushort                nItemType;
		public uint                nItemID;
		public uint                nItemValue;
		public byte                nPostRead;

		public CSPACKET_POST_INFO(byte[] _bytes)
		{
			// This local cursor starts at zero and is shared by every reader call through ref.
			// Reordering any line would shift every later field.
			uint nPoint = 0;

			nPostIdx                    = Packet_Encoder.GetUInt64( ref nPoint, _bytes);
			// The 34-byte nickname width matches the 34 bytes that CSPACKET_POST_SENDMSG_INFO
			// writes for a nickname.
			wstrSendernickName                = Packet_Encoder.GetStringToUnicode(34u,    ref nPoint, _bytes);
			nSenderCharType     = Packet_Encoder.GetUInt32( ref nPoint, _bytes);
			wstrSenderGuildName                = Packet_Encoder.GetStringToUnicode(50u,    ref nPoint, _bytes);
			nSenderGuildMark         = Packet_Encoder.GetUInt32( ref nPoint, _bytes);
			nPostType        = Packet_Encoder.GetByte( ref nPoint, _bytes);
			nPostTextIdx        = Packet_Encoder.GetByte( ref nPoint, _bytes);
			wstrMessage                = Packet_Encoder.GetStringToUnicode(62u,    ref nPoint, _bytes);
			nExpireDateUnix          = Packet_Encoder.GetUInt64( ref nPoint, _bytes);
			nItemType           = Packet_Encoder.GetUInt16( ref nPoint, _bytes);
			nItemID        = Packet_Encoder.GetUInt32( ref nPoint, _bytes);
			nItemValue        = Packet_Encoder.GetUInt32( ref nPoint, _bytes);
			nPostRead         = Packet_Encoder.GetByte( ref nPoint, _bytes);
		}

		/// <summary>
		/// Changes to startPoint reach the caller, who uses the new value to find the next record
		/// in the same buffer.
		/// </summary>
		public CSPACKET_POST_INFO(ref uint startPoint, byte[] _bytes)
		{
			nPostIdx                    = Packet_Encoder.GetUInt64( ref startPoint, _bytes);
			wstrSendernickName                = Packet_Encoder.GetStringToUnicode(34u,    ref startPoint, _bytes);
			nSenderCharType     = Packet_Encoder.GetUInt32( ref startPoint, _bytes);
			wstrSenderGuildName                = Packet_Encoder.GetStringToUnicode(50u,    ref startPoint, _bytes);
			nSenderGuildMark         = Packet_Encoder.GetUInt32( ref startPoint, _bytes);
			nPostType        = Packet_Encoder.GetByte( ref startPoint, _bytes);
			nPostTextIdx        = Packet_Encoder.GetByte( ref startPoint, _bytes);
			wstrMessage                = Packet_Encoder.GetStringToUnicode(62u,    ref startPoint, _bytes);
			nExpireDateUnix          = Packet_Encoder.GetUInt64( ref startPoint, _bytes);
			nItemType           = Packet_Encoder.GetUInt16( ref startPoint, _bytes);
			nItemID        = Packet_Encoder.GetUInt32( ref startPoint, _bytes);
			nItemValue        = Packet_Encoder.GetUInt32( ref startPoint, _bytes);
			nPostRead         = Packet_Encoder.GetByte( ref startPoint, _bytes);
		}
	};
};
