/*
 * Sends a header-only request for guild war participation info. The 8-byte size holds no payload,
 * so PacketEncoder writes just the header into the buffer.
 */
namespace MMO
{
	public class Request_Guild_War_Participation_Info : RequestPacket
	{
		public Request_Guild_War_Participation_Info(WorldMap_CM_Protocol _protocol)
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
}
