/*
 * Parses two gimmick object notices: a ready notice with both object IDs and an 8-byte hold time,
 * and a cancel notice with the user and gimmick object IDs, read by offset-advancing ref
 * overloads.
 */
using UnityEngine;

namespace MMO
{
	public class Receive_Use_Object_Ready : ReceivePacket
	{
		public uint userObjectID;
		public uint useObjectID;
		public ulong objectHoldTime;

		public Receive_Use_Object_Ready(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			uint nOffset = PACKET_RECEIVE_HEADER_SIZE;
			uint size = sizeof(uint);
			userObjectID = Packet_Encoder.GetUInt32(size, nOffset, _packetByte); nOffset += size;
			size = sizeof(uint);
			useObjectID = Packet_Encoder.GetUInt32(size, nOffset, _packetByte); nOffset += size;
			size = sizeof(ulong);
			// objectHoldTime starts at header offset plus 8, after the two uints, and the payload
			// ends 16 bytes past the header.
			objectHoldTime = Packet_Encoder.GetUInt64(size, nOffset, _packetByte); nOffset += size;
		}
	}

	public class Receive_Use_Object_Cancel : ReceivePacket
	{
		public uint userObjectID;
		public uint gimmickObjectID;

		public Receive_Use_Object_Cancel(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			uint nOffset = PACKET_RECEIVE_HEADER_SIZE;

			userObjectID = Packet_Encoder.GetUInt32(ref nOffset, _packetByte);
			gimmickObjectID = Packet_Encoder.GetUInt32(ref nOffset, _packetByte);
		}
	}
}
