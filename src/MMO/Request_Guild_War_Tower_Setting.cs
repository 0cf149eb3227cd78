using System.Collections.Generic;

namespace MMO
{
	/// <summary>
	/// [명령어] 
	/// [설명] 길드 전 작업지시서 2조 908번 - 타워, 보석 배치 설정(클 -> 게임서버)
	/// </summary>
	/// <since>2018-01-18</since>
	public class Request_Guild_War_Tower_Setting : RequestPacket
	{
		/// <summary>
		/// Held by reference, so changes to the caller's list before PacketEncoder runs are sent.
		/// </summary>
		private List<CSPACKET_Guild_War_Setting> m_listGuildWarSetting;

		public Request_Guild_War_Tower_Setting(WorldMap_CM_Protocol _protocol, List<CSPACKET_Guild_War_Setting> lst_tower_setting_)
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
			this.m_listGuildWarSetting = lst_tower_setting_;
			// 10 covers the header and the 2-byte count; each setting adds GetPacketSize() bytes,
			// so two settings need 10 + 2 × GetPacketSize().
			header.m_size = 10 + CSPACKET_Guild_War_Setting.GetPacketSize() * (uint)lst_tower_setting_.Count;
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offset = 0;

			//헤더 정보
			offset += SetByteData(GetHeaderByte(), offset);

			//배치한 타워정보
			offset += SetByteData(Packet_Encoder.GetBytes((ushort)m_listGuildWarSetting.Count), offset);
			// SetByte returns the new absolute offset, so it is assigned here rather than added.
			for(int i = 0; i < m_listGuildWarSetting.Count; i++)
			{
				offset = m_listGuildWarSetting[i].SetByte(this, offset);
			}

			return packetByte;
		}
	}// public class Request_Guild_War_Tower_Setting : RequestPacket
} // namespace MMO
