using UnityEngine;
using System;

namespace MMO
{
	public class ReceivePacket
	{
		// 패킷 헤더 크기: m_size(4) + m_message(4) = 8 byte, 본문은 여기서 시작한다.
		public const int DEFAULT_INDEX = 8;
		protected const int HeaderSize = 8;
		protected const int SizeOfHeader = 8;
		protected const int PACKET_RECEIVE_HEADER_SIZE = 8;
		protected const int protocolOffsetSize = 8;

		protected PACKETHEADER header;

		public WorldMap_SM_Protocol protocol;
		
		public uint objectID;

		public ReceivePacket()
		{

		}

		/// <summary>
		/// Every received packet starts with an 8-byte header: a 4-byte size, then a 4-byte message
		/// ID.
		/// </summary>
		public ReceivePacket(WorldMap_SM_Protocol _protocol, byte[] packetByte)
		{
			// header.m_size 추출하는 부분
			byte[] headerbyte = new byte[4];
			System.Array.Copy(packetByte, 0, headerbyte, 0, 4);
			header.m_size = Packet_Encoder.GetUint32 (headerbyte);
			
			// header.m_message 추출하는 부분
			headerbyte = new byte[4];
			System.Array.Copy(packetByte, 4, headerbyte, 0, 4);
			header.m_message = Packet_Encoder.GetUint32 (headerbyte);
			
			protocol = _protocol;
		}
	}
}
