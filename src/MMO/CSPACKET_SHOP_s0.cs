/*
 * Carries in-app purchase and mission-package messages. Reply structs read their fields from a ref
 * position in a shared buffer. The two request structs write each string as a ushort character
 * count followed by its NUL-terminated Unicode bytes, and their GetPacketSize computes that same
 * per-string size: 2 bytes of count plus (length + 1) × 2 bytes of text.
 */
using UnityEngine;
using System.Text;
using LitJson;

namespace MMO
{
	///////////////////////////////////////////////
	public struct CSPACKET_SHOP_INAPP_RESERVE_RESULT_SO7
	{
		/// <summary>
		/// /< 계정 아이디
		/// </summary>
		public ulong nAccountID;
		/// <summary>
		/// /< 게임 유저 아이디
		/// </summary>
		public ulong nGameUserID;
		/// <summary>
		/// /< 월드 아이디
		/// </summary>
		public uint nWorldID;
		/// <summary>
		/// /< 가격
		/// </summary>
		public uint nPrice;
		/// <summary>
		/// /< 상품 아이디
		/// </summary>
		public string wstrProductID;				// 32
		/// <summary>
		/// /< 주문 아이디
		/// </summary>
		public string wstrOrderID;					// 31
		/// <summary>
		/// /< 사인
		/// </summary>
		public string wstrSign;						// 128

		// 생성자
		public CSPACKET_SHOP_INAPP_RESERVE_RESULT_SO7( ref uint start_point_, byte[] bytes_ )
		{
			// Numbers come first in fixed widths, then the three strings; the ref position carries
			// each read's end on to the next one.
			nAccountID			= Packet_Encoder.GetUInt64( ref start_point_, bytes_ );
			nGameUserID			= Packet_Encoder.GetUInt64( ref start_point_, bytes_ );
			nWorldID			= Packet_Encoder.GetUInt32( ref start_point_, bytes_ );
			nPrice				= Packet_Encoder.GetUInt32( ref start_point_, bytes_ );
			// GetString gets no width argument, so each string's extent is decided by the reader,
			// not by the width noted beside the field.
			wstrProductID		= Packet_Encoder.GetString( ref start_point_, bytes_ );
			wstrOrderID			= Packet_Encoder.GetString( ref start_point_, bytes_ );
			wstrSign			= Packet_Encoder.GetString( ref start_point_, bytes_ );
		}
	}//


	///////////////////////////////////////////////
	public struct CSPACKET_SHOP_INAPP_COMPLETE_INFO
	{
		public string			wstrOrderID;						// 32
		public string			wstrReceipt;						// 384
		
		///////////////////////////////////////////
		public CSPACKET_SHOP_INAPP_COMPLETE_INFO( string wstrOrderID, string wstrReceipt )
		{
			this.wstrOrderID    = wstrOrderID;
			this.wstrReceipt	= wstrReceipt;
		}
		/////////////////////////////////////////
		public int GetPacketSize()
		{
			//	구조체 내의 사이즈는 유니코드 기준이다.
			return	2 + ((wstrOrderID.Length+1)*2) +
				2 + ((wstrReceipt.Length+1)*2);
		}
		
		/////////////////////////////////////////////
		public int SetByte( RequestPacket packet_, int start_point_ )
		{
			// Writes the order id and then the receipt, each as a ushort count of characters
			// including the terminator, followed by the text with a NUL added. start_point_ grows
			// by what each SetByteData call reports. For order id "AB12" (4 chars) the count is 5
			// and the text takes 10 bytes, 12 with the count, which matches GetPacketSize's 2 +
			// (4+1)*2.
			ushort tempSize;
			// A string of 65535 characters or more wraps in the ushort cast.
			tempSize	= (ushort)(wstrOrderID.Length+1);
			start_point_ += packet_.SetByteData( Packet_Encoder.GetBytes( tempSize ), start_point_ );
			start_point_ += packet_.SetByteData( Packet_Encoder.GetBytesToUniCode_AddNull( wstrOrderID ), start_point_ );
			
			tempSize	= (ushort)(wstrReceipt.Length+1);
			start_point_ += packet_.SetByteData( Packet_Encoder.GetBytes( tempSize ), start_point_ );
			start_point_ += packet_.SetByteData( Packet_Encoder.GetBytesToUniCode_AddNull( wstrReceipt ), start_point_ );
			
			// Returns the absolute end position rather than the number of bytes written, so a
			// caller can start the next write from it.
			return start_point_;
		}		
	}//

	//====================================================================================================
	// (START) 원스토어 인앱 비컨슘형 아이템 추가작업 
	public struct IAP_ONESTORE_NOCONSUME_INFO
	{
		public string			wstrReceipt;						// 384
		public string			wstrProductID;						// 32
		
		public IAP_ONESTORE_NOCONSUME_INFO(string wstrReceipt, string wstrProductID)
		{
			this.wstrReceipt	= wstrReceipt;
			this.wstrProductID 	= wstrProductID;
		}
		
		/// <summary>
		/// A 10-char receipt and a 5-char product id give (2 + 22) + (2 + 12) = 38 bytes.
		/// </summary>
		public uint GetPacketSize()
		{
			//	구조체 내의 사이즈는 유니코드 기준이다.
			return  (uint)(2 + ((wstrReceipt.Length+1)*2) +
				(2 + ((wstrProductID.Length+1)*2)));
		}
		
		public int SetByte( RequestPacket packet_, int start_point_ )
		{
			ushort tempSize;
			
			// The receipt goes first here, the reverse of the complete-info struct, so the two
			// bodies aren't interchangeable.
			tempSize	= (ushort)(wstrReceipt.Length+1);
			start_point_ += packet_.SetByteData( Packet_Encoder.GetBytes( tempSize ), start_point_ );
			start_point_ += packet_.SetByteData( Packet_Encoder.GetBytesToUniCode_AddNull( wstrReceipt ), start_point_ );
			
			tempSize	= (ushort)(wstrProductID.Length+1);
			start_point_ += packet_.SetByteData( Packet_Encoder.GetBytes( tempSize ), start_point_ );
			start_point_ += packet_.SetByteData( Packet_Encoder.GetBytesToUniCode_AddNull( wstrProductID ), start_point_ );
			
			return start_point_;
		}
	}
	// (END) 원스토어 인앱 비컨슘형 아이템 추가작업 
	//====================================================================================================
	///////////////////////////////////////////////
	public struct CSPACKET_SHOP_INAPP_COMPLETE_RESULT
	{
		// 생성자
		public CSPACKET_SHOP_INAPP_COMPLETE_RESULT( ref uint start_point_, byte[] bytes_ )
		{
		}
	}//

	/// <summary>
	/// Parses a mission package change reply as two consecutive 32-bit ids read from the caller's
	/// position.
	/// </summary>
	public struct  CSPACKET_SHOP_MISSION_PACKAGE_CHANGE_INFO
	{
		// 미션 패키지 id
		public uint		m_nPackageId;
		// 미션 id
		public uint		m_nMissionId;

		// 생성자
		public CSPACKET_SHOP_MISSION_PACKAGE_CHANGE_INFO( ref uint start_point_, byte[] bytes_ )
		{
			m_nPackageId		= Packet_Encoder.GetUInt32( ref start_point_, bytes_ );
			// 미션 id
			m_nMissionId		= Packet_Encoder.GetUInt32( ref start_point_, bytes_ );
		}
	};
}
