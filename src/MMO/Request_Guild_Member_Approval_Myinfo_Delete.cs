/*
 * Request and reply for a message whose only payload is a guild index. The request writes its
 * header and a 64-bit index into a buffer sized in the constructor, and the reply reads one 64-bit
 * value after the header.
 */
using System;
namespace MMO
{
	public class Request_Guild_Member_Approval_Myinfo_Delete : RequestPacket
	{
		private ulong m_nGuildIdx;

		public Request_Guild_Member_Approval_Myinfo_Delete(WorldMap_CM_Protocol _protocol, ulong m_nGuildIdx_)
			: base()
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
			// 16 bytes: 8 for the header and 8 for the ulong index.
			header.m_size = 8 + 8;
			m_nGuildIdx = m_nGuildIdx_;
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offsetIndex = 0;

			// Header
			offsetIndex += SetByteData(GetHeaderByte(), offsetIndex);

			offsetIndex += SetByteData(Packet_Encoder.GetBytes(m_nGuildIdx), offsetIndex);

			return packetByte;
		}
	}

	public class Receive_Guild_Member_Approval_Myinfo_Delete : ReceivePacket
	{
		public ulong m_nGuildIdx;


		public Receive_Guild_Member_Approval_Myinfo_Delete(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			UInt32 offsetIndex = protocolOffsetSize;
			m_nGuildIdx = Packet_Encoder.GetUInt64(ref offsetIndex, _packetByte);
		}
	}
}
