/*
 * Sends a header-only guild war entry application and reads back one 16-bit m_nEntryWar value from
 * the reply.
 */
using System;
namespace MMO
{
	/// <summary>
	/// 길드 전 참가 신청
	/// </summary>
	public class Request_Guild_War_Entry : RequestPacket
	{
		public Request_Guild_War_Entry(WorldMap_CM_Protocol _protocol)
			: base()
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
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

	public class Receive_Guild_War_Entry : ReceivePacket
	{
		public ushort m_nEntryWar;

		public Receive_Guild_War_Entry(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			UInt32 offsetIndex = protocolOffsetSize;
			// Only 2 bytes are consumed after protocolOffsetSize. Any bytes the reply carries
			// beyond them are not read by this constructor.
			m_nEntryWar = Packet_Encoder.GetUInt16(ref offsetIndex, _packetByte);
		}
	}
}
