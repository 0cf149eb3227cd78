/*
 * Sends a header-only war absence request and reads a single 16-bit m_nEntryWar value from the
 * reply, the same layout as the war entry reply.
 */
using System;
namespace MMO
{
	public class Request_Guild_War_Absence : RequestPacket
	{
		public Request_Guild_War_Absence(WorldMap_CM_Protocol _protocol)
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

	public class Receive_Guild_War_Absence : ReceivePacket
	{
		/// <summary>
		/// This is a raw 16-bit value; nothing in this file interprets it.
		/// </summary>
		public ushort m_nEntryWar;

		public Receive_Guild_War_Absence(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			UInt32 offsetIndex = protocolOffsetSize;
			m_nEntryWar = Packet_Encoder.GetUInt16(ref offsetIndex, _packetByte);
		}
	}
}
