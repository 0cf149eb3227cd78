/*
 * Hands the fixed 12-byte block at offset 8 to CSPACKET_OTHERHEROINFO, whose constructor decodes
 * it, so this length must match that record's layout.
 */
using UnityEngine;

namespace MMO
{
	//;랭킹보기시 사용 (상대방 장비 아이템 개념)
	public class Receive_Map_Hero_Info : ReceivePacket
    {
		public CSPACKET_OTHERHEROINFO heroInfo;

		public Receive_Map_Hero_Info(WorldMap_SM_Protocol _protocol, byte[] _bytes) :
			base(_protocol, _bytes)
		{
			uint index = 8;

			uint size = 12;
			heroInfo = new CSPACKET_OTHERHEROINFO(Packet_Encoder.GetByte(size, index, _bytes));
			index += size;
			
		}
	}
}
