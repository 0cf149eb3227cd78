/*
 * Sends a coupon code as a fixed 33-byte UTF-8 field and receives the matching reply. The reply
 * carries no payload beyond the header, so only its protocol value is kept.
 */
using UnityEngine;

namespace MMO
{
	/// <summary>
	/// 쿠폰 번호 입력 및 사용
	/// 0x00021011
	/// </summary>
	public class Request_Coupon_Use	: RequestPacket
	{
		public string 			Coupon;

		public Request_Coupon_Use(WorldMap_CM_Protocol _protocol, string _coupon) 
		{ 	
            this.protocol = _protocol;
			header.m_message = (uint)_protocol;
			header.m_size = EmSoc.DefSize + 33;
			Coupon = _coupon;
			packetByte = new byte[header.m_size];
		}
		
		public override byte[] PacketEncoder() 
		{	
			int offset = 0;
			offset += SetByteData(GetHeaderByte(), offset);
			// A fresh zeroed 33-byte field. The UTF-8 bytes of the code fill its start and the
			// rest stay zero, so a 10-character ASCII code leaves 23 zero bytes after it.
			byte[] couponBytes = new byte[33];
			System.Text.Encoding.UTF8.GetBytes(Coupon, 0, Coupon.Length, couponBytes, 0);
			offset += SetByteData(couponBytes, offset);
			return packetByte;
		}
	}

	/// <summary>
    /// GS->CS 쿠폰 번호 입력 및 사용
	/// 0x00021011
	/// </summary>
	public class Receive_Coupon_Use : ReceivePacket
	{
        public Receive_Coupon_Use() : base() { }
        public Receive_Coupon_Use(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{		
            this.protocol = _protocol;
		}
	}
}
