using UnityEngine;
using System;

namespace MMO
{
	public class RequestPacket
	{
		// 패킷 헤더 크기: m_size(4) + m_message(4) = 8 byte
		public const int _OFFSET = 8;
		public const int HeaderSize = 8;
		protected const int SizeOfHeader = 8;
		protected const int PACKET_REQUEST_HEADER_SIZE = 8;
		protected const int CommonHeaderSize = 8;

		public WorldMap_CM_Protocol protocol;
		
		protected PACKETHEADER header;
		
		protected int headerSize;
		
		protected byte[] packetByte;		

		public RequestPacket()
		{

		}

		public virtual byte[] PacketEncoder() { return null; }

		/// <summary>
		/// Builds the 8-byte header: m_size in bytes 0–3, then m_message in bytes 4–7.
		/// </summary>
		public byte[] GetHeaderByte()
		{
			byte[] b = new byte[8];//해더는 항상 8바이트
			byte[] b2 = new byte[4];			
			
			b2 = Packet_Encoder.GetBytes(header.m_size);

			byte[] b3 = new byte[4];
			b3 = Packet_Encoder.GetBytes(header.m_message);
			
			System.Array.Copy(b2, 0, b, 0, b2.Length);
			System.Array.Copy(b3, 0, b, b2.Length, b3.Length);
			
			return b;
		}		
		
		public int SetByteData(byte[] _b, int _startPoint)
		{
			// Copies only what still fits in packetByte, but returns the full input length, so the
			// caller's offset moves on past any truncated bytes.
			int _scopPoint = packetByte.Length - _startPoint;
			if(_scopPoint >= _b.Length)
			{
				_scopPoint = _b.Length;
			}

			System.Array.Copy(_b, 0, packetByte, _startPoint, _scopPoint);
			return _b.Length;
		}

		public int SetByteData(byte _b, int _startPoint)
		{
			packetByte[_startPoint] = _b;
			return 1;
		}
	}
}
