/*
 * Reads an 8-byte post index and a 402-byte full message, the same message width that
 * CSPACKET_POST_SENDMSG_INFO writes.
 */
namespace MMO
{
	public struct CSPACKET_POST_READ_INFO
	{
		public ulong                nPostIdx;
		public string                 wstrFullMessage;

		public CSPACKET_POST_READ_INFO(byte[] _bytes)
		{
			uint nPoint = 0;

			nPostIdx                    = Packet_Encoder.GetUInt64( ref nPoint, _bytes);
			wstrFullMessage                = Packet_Encoder.GetStringToUnicode(402u,    ref nPoint, _bytes);
		}
	};
};
