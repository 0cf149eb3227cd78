using System.Collections.Generic;
using UnityEngine;


namespace MMO
{
	/// <summary>
	/// Vehicle entry read from a shared cursor; after the fixed header come exactly two 64-bit
	/// equipment ids.
	/// </summary>
	public struct CSPACKET_VEHICLE
	{
		public ulong dbIndex;     // 차량에 대한 고유 ID (탈것 아이템을 가지고 있는게 아닌 탈것만을 가진 형태라 ...)
		public uint id;          // 전송용 차량 소환 아이템에 있는 차량 ID와 다를 수 있으니 사용시 주의
		public ushort level;       // 차량 레벨
		public byte equip;        // 차량 장비 하나의 슬롯만 남은 상태이나 추후 확장을 허용함
		public List<ulong> equipItems;

		public CSPACKET_VEHICLE (ref uint start_point_, byte[] bytes_)
		{
			dbIndex	= Packet_Encoder.GetUInt64 (ref start_point_, bytes_); 
			id	= Packet_Encoder.GetUInt32 (ref start_point_, bytes_);  
			level		= Packet_Encoder.GetUInt16 (ref start_point_, bytes_);   
			equip 		= Packet_Encoder.GetByte (ref start_point_, bytes_);   

			// The count is fixed at 2 and not read from the stream; the equip byte above does not
			// change how many ids are read.
			ushort equip_count = 2;

			equipItems = new List<ulong> ();   
			for(int i=0; i<equip_count; ++i)
				equipItems.Add(Packet_Encoder.GetUInt64(ref start_point_, bytes_));   
		}
	}
}
