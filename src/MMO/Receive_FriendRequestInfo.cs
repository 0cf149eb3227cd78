/*
 * Decodes a reply whose payload is a single byte after the header. Packet_Encoder.GetBool turns
 * that byte into the bExist flag.
 */
using System;

namespace MMO
{
	public class Receive_FriendRequestInfo : ReceivePacket
	{
		public bool bExist;

		public Receive_FriendRequestInfo()
		{

		}

		public Receive_FriendRequestInfo(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
            UInt32 start_offset = RequestPacket._OFFSET;
			uint size = sizeof(Byte);

			bExist = Packet_Encoder.GetBool(size, start_offset, _packet);
			start_offset += size;
		}
	}
}
