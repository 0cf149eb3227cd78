/*
 * Parses the enter notice, whose only payload is a 2-byte indunID read right after the receive
 * header.
 */
using UnityEngine;

namespace MMO
{
	public class Receive_Indun_Enter : ReceivePacket
	{
		//
		public ushort indunID;

		public Receive_Indun_Enter(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base( _protocol, _packetByte)
		{
			uint offset = PACKET_RECEIVE_HEADER_SIZE; //8byte
			uint size = 0;

			//
			size = sizeof(ushort); //2byte
			indunID = Packet_Encoder.GetUInt16( size, offset, _packetByte ); offset += size;
		}
	}
}
