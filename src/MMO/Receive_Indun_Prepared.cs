/*
 * Parses the prepared notice: two uints after the receive header, portalID first and then roomKey
 * at header offset plus 4. Swapping the reads would swap the values.
 */
using UnityEngine;

namespace MMO
{
	public class Receive_Indun_Prepared : ReceivePacket
	{
		//
		public uint portalID;
		public uint roomKey;

		//
		public Receive_Indun_Prepared(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			uint offset = PACKET_RECEIVE_HEADER_SIZE; //8byte
			uint size = 0;

			//
			size = sizeof(uint); //4byte
			portalID = Packet_Encoder.GetUInt32(size, offset, _packetByte); offset += size;

			//
			size = sizeof(uint); //4byte
			roomKey = Packet_Encoder.GetUInt32(size, offset, _packetByte); offset += size;
		}
    }
}
