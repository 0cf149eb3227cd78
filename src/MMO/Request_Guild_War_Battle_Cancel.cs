/*
 * Sends a header-only war cancel request and reads back one 32-bit guild war state that follows
 * the reply header.
 */
using System;
namespace MMO
{
	public class Request_Guild_War_Cancel : RequestPacket
	{
		public Request_Guild_War_Cancel(WorldMap_CM_Protocol _protocol)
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

	public class Receive_Guild_War_Cancel : ReceivePacket
	{
		public uint m_nGuildWarState;

		public Receive_Guild_War_Cancel(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			UInt32 offsetIndex = protocolOffsetSize;
			// Unlike the absence and entry replies, this value is 32 bits wide, so it consumes 4
			// bytes after protocolOffsetSize.
			m_nGuildWarState = Packet_Encoder.GetUInt32(ref offsetIndex, _packetByte);
		}
	}
}
