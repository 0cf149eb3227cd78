/*
 * Sends a leave-guild request with no payload and reads back a 16-bit result code that follows the
 * reply header.
 */
using System;
namespace MMO
{
	/// <summary>
	/// 길드 탈퇴 요청
	/// </summary>
	public class Request_Guild_Member_Unregist : RequestPacket
	{
		public Request_Guild_Member_Unregist(WorldMap_CM_Protocol _protocol)
			: base()
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
			// The packet is header only: 8 bytes and no payload, so PacketEncoder writes just the
			// header.
			header.m_size = 8 + 0;
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offsetIndex = 0;

			// Header
			offsetIndex += SetByteData(GetHeaderByte(), offsetIndex);

			return packetByte;
		}
	}

	public class Receive_Guild_Member_Unregist : ReceivePacket
	{
		/// <summary>
		/// This is the raw 16-bit code as the server sends it; nothing here maps it to an outcome.
		/// </summary>
		public ushort m_nResult;

		public Receive_Guild_Member_Unregist(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			UInt32 offsetIndex = protocolOffsetSize;
			m_nResult = Packet_Encoder.GetUInt16(ref offsetIndex, _packetByte);
		}
	}
}
