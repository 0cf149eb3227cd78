/*
 * Sends a join request that names a guild by its 64-bit index, and decodes two different replies.
 * The _A reply is read strictly in order from one shared offset: three fixed blocks (registration,
 * guild details, the member's own entry), then four lists, each preceded by a 16-bit count. The _M
 * reply holds only a registration block followed by guild info. Each CSPACKET constructor advances
 * the offset by ref, so any change to the server's field order must be mirrored here.
 */
using System;
using System.Collections.Generic;
namespace MMO
{
	/// <summary>
	/// 길드 가입 요청 / 가입 승인 / 
	/// </summary>
	public class Request_Guild_Member_Regist : RequestPacket
	{
		private ulong m_nGuildIdx;

		public Request_Guild_Member_Regist(WorldMap_CM_Protocol _protocol, ulong guild_guid_)
			: base()
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
			header.m_size = 8 + 8;
			m_nGuildIdx = guild_guid_;
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offsetIndex = 0;

			// Header
			offsetIndex += SetByteData(GetHeaderByte(), offsetIndex);

			offsetIndex += SetByteData(Packet_Encoder.GetBytes(m_nGuildIdx), offsetIndex);

			return packetByte;
		}
	}

	public class Receive_Guild_Member_Regist_A : ReceivePacket
	{
		public CSPACKET_Guild_Member_Regist m_GuildMemberRegist;
		public CSPACKET_Guild_Detail_Info m_GuildDetailInfo;
		public CSPACKET_Guild_Member_Info m_MyInfo;    // 자신의 길드 내 정보
		public List<ulong> m_listSubLeaders;
		public List<CSPACKET_Guild_Member_Info> m_listMembers;
		public List<CSPACKET_Guild_War_Unit> m_listGuildWarUnit;
		public List<CSPACKET_Guild_War_Setting> m_listGuildWarSetting;

		public Receive_Guild_Member_Regist_A(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			UInt32 offsetIndex = protocolOffsetSize;

			m_GuildMemberRegist = new CSPACKET_Guild_Member_Regist(ref offsetIndex, _packetByte);
			m_GuildDetailInfo = new CSPACKET_Guild_Detail_Info(ref offsetIndex, _packetByte);
			m_MyInfo = new CSPACKET_Guild_Member_Info(ref offsetIndex, _packetByte);

			m_listSubLeaders = new List<ulong>();
			m_listMembers = new List<CSPACKET_Guild_Member_Info>();
			m_listGuildWarUnit = new List<CSPACKET_Guild_War_Unit>();
			m_listGuildWarSetting = new List<CSPACKET_Guild_War_Setting>();

			// Each list is a UInt16 count followed by that many entries. A count of 0 leaves the
			// list empty but still consumes the 2 count bytes. For example, a count of 2 here
			// reads 2 + 16 bytes for two ulongs.
			UInt16 count = Packet_Encoder.GetUInt16(ref offsetIndex, _packetByte);
			for (int i = 0; i < count; i++)
			{
				m_listSubLeaders.Add(Packet_Encoder.GetUInt64(ref offsetIndex, _packetByte));
			}

			// The member list starts right where the sub-leader list ended, so a wrong sub-leader
			// count shifts every later field.
			count = Packet_Encoder.GetUInt16(ref offsetIndex, _packetByte);
			for (int i = 0; i < count; i++)
			{
				m_listMembers.Add(new CSPACKET_Guild_Member_Info(ref offsetIndex, _packetByte));
			}

			count = Packet_Encoder.GetUInt16(ref offsetIndex, _packetByte);
			for (int i = 0; i < count; i++)
			{
				m_listGuildWarUnit.Add(new CSPACKET_Guild_War_Unit(ref offsetIndex, _packetByte));
			}

			count = Packet_Encoder.GetUInt16(ref offsetIndex, _packetByte);
			for (int i = 0; i < count; i++)
			{
				m_listGuildWarSetting.Add(new CSPACKET_Guild_War_Setting(ref offsetIndex, _packetByte));
			}
		}
	}

	public class Receive_Guild_Member_Regist_M : ReceivePacket
	{
		public CSPACKET_Guild_Member_Regist m_GuildMemberRegist;
		public CSPACKET_Guild_Info m_GuildInfo;

		public Receive_Guild_Member_Regist_M(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			// This reply has no lists; its two blocks are read back to back.
			UInt32 offsetIndex = protocolOffsetSize;

			m_GuildMemberRegist = new CSPACKET_Guild_Member_Regist(ref offsetIndex, _packetByte);
			m_GuildInfo = new CSPACKET_Guild_Info(ref offsetIndex, _packetByte);
		}
	}
}
