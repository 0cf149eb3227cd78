/*
 * Sends one 32-bit cheat key value after the header and reads back a guild war status block from
 * the reply.
 */
using System;
namespace MMO
{
	public class Request_Guild_War_Cheatkey : RequestPacket
	{
		private uint m_nCheatKey;

		public Request_Guild_War_Cheatkey(WorldMap_CM_Protocol _protocol, uint cheat_key_)
			: base()
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
			// 0x0C is 12 bytes: the 8-byte header plus the 4-byte uint key, matching the 8 + n
			// sizing of the other requests.
			header.m_size = 0x0C;
			m_nCheatKey = cheat_key_;
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offsetIndex = 0;

			// Header
			offsetIndex += SetByteData(GetHeaderByte(), offsetIndex);

			offsetIndex += SetByteData(Packet_Encoder.GetBytes(m_nCheatKey), offsetIndex);

			return packetByte;
		}
	}

	public class Receive_Guild_War_Cheatkey : ReceivePacket
	{
		public CSPACKET_Guild_War_Status m_GuildWarStatus;

		public Receive_Guild_War_Cheatkey(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			UInt32 offsetIndex = protocolOffsetSize;
			m_GuildWarStatus = new CSPACKET_Guild_War_Status(ref offsetIndex, _packetByte);
		}
	}
}
