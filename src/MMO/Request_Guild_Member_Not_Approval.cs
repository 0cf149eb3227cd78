/*
 * Request and reply for cancelling a join approval, each holding a single 64-bit user index. The
 * request lays the index out directly after the header in a 16-byte buffer.
 */
using System;
namespace MMO
{
	/// <summary>
	/// 가입 승인 취소 요청
	/// </summary>
	public class Request_Guild_Member_Not_Approval : RequestPacket
	{
		private ulong m_nUserIdx;

		public Request_Guild_Member_Not_Approval(WorldMap_CM_Protocol _protocol, ulong user_guid_)
			: base()
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
			header.m_size = 8 + 8;
			m_nUserIdx = user_guid_;
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offsetIndex = 0;

			// Header
			offsetIndex += SetByteData(GetHeaderByte(), offsetIndex);

			// The index fills the last 8 bytes of the 16-byte buffer, so nothing is written after
			// it and offsetIndex is not used again.
			offsetIndex += SetByteData(Packet_Encoder.GetBytes(m_nUserIdx), offsetIndex);

			return packetByte;
		}
	}

	public class Receive_Guild_Member_Not_Approval : ReceivePacket
	{
		public ulong m_nUserIdx;


		public Receive_Guild_Member_Not_Approval(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			UInt32 offsetIndex = protocolOffsetSize;
			m_nUserIdx = Packet_Encoder.GetUInt64(ref offsetIndex, _packetByte);
		}
	}
}
