/*
 * Decodes a party-called message. It slices CSPACKET_PARTYCALLED._SIZE bytes from right after the
 * header and passes them to that struct's constructor to fill info.
 */
using System;

namespace MMO
{
	public class Receive_PartyCalled : ReceivePacket
	{
		public CSPACKET_PARTYCALLED info;

		public Receive_PartyCalled(WorldMap_SM_Protocol _protocol, Byte[] _packet) : base(_protocol, _packet)
		{
            UInt32 start_offset = RequestPacket._OFFSET;
			uint size = CSPACKET_PARTYCALLED._SIZE;
			
			info = new CSPACKET_PARTYCALLED( Packet_Encoder.GetByte(size, start_offset, _packet) );
			start_offset += size;
		}
	}
}
