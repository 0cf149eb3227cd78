/*
 * Parses a use-object notice: the user's object ID, then the used object's ID at header offset
 * plus 4. The parameterless constructor leaves both IDs at 0.
 */
using UnityEngine;

namespace MMO
{
	public class Receive_Use_Object : ReceivePacket
	{
		//
		public uint userObjectID;
		public uint useObjectID;

		//
		public Receive_Use_Object() : base()
		{
		}
		public Receive_Use_Object(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			uint offset = PACKET_RECEIVE_HEADER_SIZE; //8byte
			uint size = 0;

			//
			size = sizeof(uint); //4byte
			userObjectID = Packet_Encoder.GetUInt32(size, offset, _packetByte); offset += size;

			//
			size = sizeof(uint); //4byte
			useObjectID = Packet_Encoder.GetUInt32(size, offset, _packetByte); offset += size;
		}
	}
}
