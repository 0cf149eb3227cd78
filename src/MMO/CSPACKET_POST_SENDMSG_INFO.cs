/*
 * Builds the send-mail payload. SetByte copies the nickname into a zero-filled 34-byte buffer and
 * the message into a 402-byte buffer, appends both to the packet and returns the offset after
 * them.
 */
using System.Text;

namespace MMO
{
	public struct CSPACKET_POST_SENDMSG_INFO
	{
		private string         wstrNickName;
		private string        wstrFullMessage;

		public CSPACKET_POST_SENDMSG_INFO(string nick_name_, string msg_)
		{
			this.wstrNickName = nick_name_;
			this.wstrFullMessage = msg_;
		}

		public int SetByte(RequestPacket packet_, int start_point_)
		{
			
			int dataSize = 34;
			byte[] value = new byte[dataSize];
			// Encoding.Unicode uses 2 bytes per char, so at most 17 chars fit. A longer nickname
			// makes GetBytes throw ArgumentException, and a shorter one leaves trailing zero bytes
			// as padding.
			Encoding.Unicode.GetBytes(wstrNickName, 0, wstrNickName.Length, value, 0);
			start_point_ += packet_.SetByteData(value, start_point_);

			dataSize = 402;
			value = new byte[dataSize];
			// Same rule for the message: 402 bytes hold at most 201 chars.
			Encoding.Unicode.GetBytes(wstrFullMessage, 0, wstrFullMessage.Length, value, 0);
			start_point_ += packet_.SetByteData(value, start_point_);
			
			return start_point_;
		}

	};
};
