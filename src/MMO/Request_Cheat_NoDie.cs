/*
 * Builds a 12-byte packet: the 8-byte header followed by nCode as four bytes from Packet_Encoder.
 * PacketEncoder writes both in order into the buffer allocated in the constructor.
 */
using UnityEngine;

namespace MMO
{
	//치트키
	public class Request_Cheat_NoDie : RequestPacket
	{
		public uint nCode;

		public Request_Cheat_NoDie()
		{
			
		}

		public Request_Cheat_NoDie(WorldMap_CM_Protocol _protocol, int _code)
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
			header.m_size = 12u;
			
			nCode = (uint)_code;
			
			packetByte = new byte[this.header.m_size];
		}
		
		public override byte[] PacketEncoder()
		{
			int _currentByte = 0;//바이트 복사하기위한
			
			_currentByte += SetByteData(GetHeaderByte(), _currentByte);
			_currentByte += SetByteData(Packet_Encoder.GetBytes(nCode), _currentByte);
			
			return packetByte;
		}
	}
}
