/*
 * Reads three 4-byte values at offsets 8, 12 and 16: an object id, the amount restored and the
 * resulting HP.
 */
using UnityEngine;
namespace MMO
{
	//몬스터의 공격을받고 귀환할 경우 체력을 되찾아온다
	public class Receive_RecoveryHP : ReceivePacket
	{
		public uint recoveryValue = 0;
		public uint finalHP = 0; // 귀환후 처리 후의 최종 HP

		public Receive_RecoveryHP(WorldMap_SM_Protocol _protocol, byte[] _packet) :
			base(_protocol, _packet)
		{
			uint index = 8;

            uint size = sizeof(uint);
            // objectID is not declared in this class, so this line writes the field inherited from
            // ReceivePacket.
            objectID = Packet_Encoder.GetUInt32(size, index, _packet);//objectID
			index += size;

			size = sizeof(uint);
			recoveryValue = Packet_Encoder.GetUInt32(size, index, _packet);
			index += size;

            size = sizeof(uint);
            finalHP = Packet_Encoder.GetUInt32(size, index, _packet);
			index += size;
		}
	}
}
