/*
 * Sends a list of 64-bit user indices for war participation and decodes the full war overview in
 * reply. The request is a 16-bit count followed by one 8-byte index per user. The reply opens with
 * a 32-bit war state, a history block and a matching block. It then repeats one layout for each
 * guild: a summary, a count-prefixed member list, a count-prefixed unit list, a count-prefixed
 * setting list and a 32-bit maximum battle count. All reads share one offset, so every field after
 * the first list depends on the earlier counts.
 */
using System;
using System.Collections.Generic;
namespace MMO
{
	public class Request_Guild_War_Participation : RequestPacket
	{
		private List<ulong> m_listUserIdx;

		public Request_Guild_War_Participation(WorldMap_CM_Protocol _protocol, List<ulong> lst_user_guid_)
			: base()
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
			// The caller's list is kept by reference, not copied. Adding users after construction
			// leaves the buffer sized for the old count, so the list must not change before
			// PacketEncoder runs.
			m_listUserIdx = lst_user_guid_;
			// The size is 8 header bytes, 2 for the count and 8 per user. For example, 3 users
			// give 8 + 2 + 24 = 34 bytes.
			header.m_size = (uint)(8 + (2 + (8 * m_listUserIdx.Count)));
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offsetIndex = 0;

			// Header
			offsetIndex += SetByteData(GetHeaderByte(), offsetIndex);

			// The count is written as a ushort, so the list must hold at most 65535 entries for
			// the prefix to match the entries that follow.
			offsetIndex += SetByteData(Packet_Encoder.GetBytes((ushort)m_listUserIdx.Count), offsetIndex);
			for (int i = 0; i < m_listUserIdx.Count; i++)
			{
				offsetIndex += SetByteData(Packet_Encoder.GetBytes(m_listUserIdx[i]), offsetIndex);
			}

			return packetByte;
		}
	}

	public class Receive_Guild_War_Participation : ReceivePacket
	{
		public uint m_nGuildWarState;
		public CSPACKET_Guild_War_History m_GuildWarHistory;
		public CSPACKET_Guild_War_Matching_Info m_GuildWarMatchingInfo;
		public CSPACKET_Guild_Info_Summary m_MyGuildInfo;
		public List<CSPACKET_Guild_Member_Summary> m_listMyGuildMembers = new List<CSPACKET_Guild_Member_Summary>();
		public List<CSPACKET_Guild_War_Unit> m_listMyGuildWarUnit = new List<CSPACKET_Guild_War_Unit>();
		public List<CSPACKET_Guild_War_Setting> m_listMyGuildWarSetting = new List<CSPACKET_Guild_War_Setting>();
		public uint m_nMyMaxBattleCnt; // 아군 모든 유저 모두 참가비를 냈을 시 받게 될 전투 횟수
		public CSPACKET_Guild_Info_Summary m_DestGuildInfo;
		public List<CSPACKET_Guild_Member_Summary> m_listDestGuildMembers = new List<CSPACKET_Guild_Member_Summary>();
		public List<CSPACKET_Guild_War_Unit> m_listDestGuildWarUnit = new List<CSPACKET_Guild_War_Unit>();
		public List<CSPACKET_Guild_War_Setting> m_listDestGuildWarSetting = new List<CSPACKET_Guild_War_Setting>();
		public uint m_nDestMaxBattleCnt; // 적군 모든 유저 모두 참가비를 냈을 시 받게 될 전투 횟수

		public Receive_Guild_War_Participation(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			UInt32 offsetIndex = protocolOffsetSize;
			m_nGuildWarState = Packet_Encoder.GetUInt32(ref offsetIndex, _packetByte);
			m_GuildWarHistory = new CSPACKET_Guild_War_History(ref offsetIndex, _packetByte);
			m_GuildWarMatchingInfo = new CSPACKET_Guild_War_Matching_Info(ref offsetIndex, _packetByte);

			m_MyGuildInfo = new CSPACKET_Guild_Info_Summary(ref offsetIndex, _packetByte);
			UInt16 count = Packet_Encoder.GetUInt16(ref offsetIndex, _packetByte);
			for (int i = 0; i < count; i++)
			{
				m_listMyGuildMembers.Add(new CSPACKET_Guild_Member_Summary(ref offsetIndex, _packetByte));
			}
			count = Packet_Encoder.GetUInt16(ref offsetIndex, _packetByte);
			for (int i = 0; i < count; i++)
			{
				m_listMyGuildWarUnit.Add(new CSPACKET_Guild_War_Unit(ref offsetIndex, _packetByte));
			}
			count = Packet_Encoder.GetUInt16(ref offsetIndex, _packetByte);
			for (int i = 0; i < count; i++)
			{
				m_listMyGuildWarSetting.Add(new CSPACKET_Guild_War_Setting(ref offsetIndex, _packetByte));
			}
			m_nMyMaxBattleCnt = Packet_Encoder.GetUInt32(ref offsetIndex, _packetByte);

			// The dest guild's half starts right after m_nMyMaxBattleCnt and uses the same order
			// as the "my" half.
			m_DestGuildInfo = new CSPACKET_Guild_Info_Summary(ref offsetIndex, _packetByte);
			count = Packet_Encoder.GetUInt16(ref offsetIndex, _packetByte);
			for (int i = 0; i < count; i++)
			{
				m_listDestGuildMembers.Add(new CSPACKET_Guild_Member_Summary(ref offsetIndex, _packetByte));
			}
			count = Packet_Encoder.GetUInt16(ref offsetIndex, _packetByte);
			for (int i = 0; i < count; i++)
			{
				m_listDestGuildWarUnit.Add(new CSPACKET_Guild_War_Unit(ref offsetIndex, _packetByte));
			}
			count = Packet_Encoder.GetUInt16(ref offsetIndex, _packetByte);
			for (int i = 0; i < count; i++)
			{
				m_listDestGuildWarSetting.Add(new CSPACKET_Guild_War_Setting(ref offsetIndex, _packetByte));
			}
			m_nDestMaxBattleCnt = Packet_Encoder.GetUInt32(ref offsetIndex, _packetByte);
		}
	}
}
