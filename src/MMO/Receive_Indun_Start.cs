/*
 * Parses the start notice: six ushort date and time parts, then a uint play_time.
 */
using UnityEngine;

namespace MMO
{
	public class Receive_Indun_Start : ReceivePacket
	{
		//
		public ushort year;
		public ushort month;
		public ushort day;
		public ushort hour;
		public ushort minute;
		public ushort second;
		public uint play_time;

		public Receive_Indun_Start(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base( _protocol, _packetByte)
		{
			uint nOffset = PACKET_RECEIVE_HEADER_SIZE; //8byte
			uint size = 0;

			//
			size = sizeof(ushort); //2byte
			year = Packet_Encoder.GetUInt16( size, nOffset, _packetByte ); nOffset += size;
			month = Packet_Encoder.GetUInt16( size, nOffset, _packetByte ); nOffset += size;
			day = Packet_Encoder.GetUInt16( size, nOffset, _packetByte ); nOffset += size;
			hour = Packet_Encoder.GetUInt16( size, nOffset, _packetByte ); nOffset += size;
			minute = Packet_Encoder.GetUInt16( size, nOffset, _packetByte ); nOffset += size;
			second = Packet_Encoder.GetUInt16( size, nOffset, _packetByte ); nOffset += size;
			size = sizeof(uint); //4byte
			play_time = Packet_Encoder.GetUInt32( size, nOffset, _packetByte ); nOffset += size;

		}
     }
}
