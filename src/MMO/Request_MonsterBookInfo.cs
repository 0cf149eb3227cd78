using UnityEngine;

namespace MMO
{
	public class Request_MonsterBookInfo : RequestPacket
	{
		public uint m_nGroupId; //0 (보스) : 보스 1 (수호망) : 방어 2 (필드몬스터) : 일반 3 (몰리닉 잔존부대) : 페이즈 1 4 (티르고나) : 페이즈 2

		public Request_MonsterBookInfo(WorldMap_CM_Protocol _protocol, int _groupID)
		{
			header.m_message = (uint)_protocol;
			// 8 header bytes + 4-byte group ID = 12.
			header.m_size = 12;//Header 4 + 8
			m_nGroupId = (uint)_groupID;

			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int index = 0;
			index += SetByteData(GetHeaderByte(), index);
			index += SetByteData(Packet_Encoder.GetBytes(m_nGroupId), index);

			return packetByte;
		}
	}
}
