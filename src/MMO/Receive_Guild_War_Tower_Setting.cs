using System.Collections.Generic;

namespace MMO
{
	/// <summary>
	/// [명령어] Receive_Guild_War_Tower_Setting
	/// [설명] 길드전 작업지시서 2조 908번 - 타워, 보석 배치 설정
	/// </summary>
	/// <since>2018-01-18</since>
	public class Receive_Guild_War_Tower_Setting : ReceivePacket
	{
		public uint m_nGuildWarState;       //길드전 상태
		/// <summary>
		/// Filled only by the constructor; an empty list means the server sent a count of 0.
		/// </summary>
		private List<CSPACKET_Guild_War_Setting> m_listGuildWarSetting = new List<CSPACKET_Guild_War_Setting>(); //길드가 배치한 타워


		public Receive_Guild_War_Tower_Setting(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			uint offset = Packet_Encoder.BASIC_HEADER_SIZE;

			// The state comes before the list, so this order must match the server layout.
			this.m_nGuildWarState = Packet_Encoder.GetUInt32(ref offset, _packetByte);

			// The 2-byte count sets how many settings follow; each one advances the offset itself.
			ushort count = Packet_Encoder.GetUInt16(ref offset, _packetByte);
			for(int i=0; i< count; i++)
				this.m_listGuildWarSetting.Add(new CSPACKET_Guild_War_Setting(ref offset, _packetByte));
		}
	} // public class Receive_Guild_War_Tower_Setting : ReceivePacket
}//namespace MMO
