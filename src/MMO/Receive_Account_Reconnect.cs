/*
 * Decodes a reconnect reply: the only payload is one 2-byte unsigned value, read into result from
 * right after the header.
 */
using System;

namespace MMO
{
	public class Receive_Account_Reconnect : ReceivePacket
	{
        public UInt16 result;

        public Receive_Account_Reconnect(WorldMap_SM_Protocol _protocol, Byte[] _packet) : base(_protocol, _packet)
		{
			UInt32 start_offset = RequestPacket._OFFSET;

			uint size = sizeof(UInt16);
			result = Packet_Encoder.GetUInt16(size, start_offset, _packet);
			start_offset += size;
		}
	}
}
