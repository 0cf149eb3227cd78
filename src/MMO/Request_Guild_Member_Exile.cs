/*
 * Request and reply for expelling a member from the guild, each carrying one 64-bit user index
 * after the header. The reply's index is read starting at the base class's protocolOffsetSize.
 */
using System;
namespace MMO
{
	/// <summary>
	/// 길드에서 추방 요청
	/// </summary>
	public class Request_Guild_Member_Exile : RequestPacket
	{
		private ulong m_nUserIdx;

		public Request_Guild_Member_Exile(WorldMap_CM_Protocol _protocol, ulong user_guid_)
			: base()
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
			header.m_size = 8 + 8;
			m_nUserIdx = user_guid_;
			// The buffer must be allocated after m_size is set, because PacketEncoder fills this
			// same array in place and returns it.
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offsetIndex = 0;

			// Header
			offsetIndex += SetByteData(GetHeaderByte(), offsetIndex);

			offsetIndex += SetByteData(Packet_Encoder.GetBytes(m_nUserIdx), offsetIndex);

			return packetByte;
		}
	}

	public class Receive_Guild_Member_Exile : ReceivePacket
	{
		public ulong m_nUserIdx;


		public Receive_Guild_Member_Exile(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			UInt32 offsetIndex = protocolOffsetSize;
			m_nUserIdx = Packet_Encoder.GetUInt64(ref offsetIndex, _packetByte);
		}
	}
}
