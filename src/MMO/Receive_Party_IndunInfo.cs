/*
 * Parses a party instance notice by copying one fixed 20-byte block after the header and passing
 * it to the CSPACKET_PARTYINDUNINFO constructor.
 */
using UnityEngine;

namespace MMO
{
	public class Receive_Party_IndunInfo : ReceivePacket
	{
		//
		public CSPACKET_PARTYINDUNINFO partyIndunInfo;

			  //
		public Receive_Party_IndunInfo(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base( _protocol, _packetByte)
		{
			uint offset = PACKET_RECEIVE_HEADER_SIZE; //8byte
			uint size = 0;

			//
			size = 20; //20byte
			partyIndunInfo = new CSPACKET_PARTYINDUNINFO(
				Packet_Encoder.GetByte( size, offset, _packetByte ) ); offset += size;
		}
	}
}
