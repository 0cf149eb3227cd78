/*
 * Holds the approval-exists reply, which reads one bool, and the battle start pair. The start
 * request sends a target nickname as a 16-bit character count followed by 2 bytes per character
 * and a trailing null. The reply is read as two mirrored halves, the "my" side and then the "dest"
 * side, each a battle member block, a count-prefixed unit list and a count-prefixed setting list.
 */
using System;
using System.Collections.Generic;
namespace MMO
{
	/// <summary>
	/// 가입 승인 정보 존재 여부 응답
	/// </summary>
	public class Receive_Guild_Member_Approval_Exist_Info : ReceivePacket
	{
		public bool bExistApprovalInfo;

		public Receive_Guild_Member_Approval_Exist_Info(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			UInt32 offsetIndex = protocolOffsetSize;
			bExistApprovalInfo = Packet_Encoder.GetBool(ref offsetIndex, _packetByte);
		}
	}

	public class Request_Guild_War_Battle_Start : RequestPacket
	{
		private string m_wstrTargetNick;

		public Request_Guild_War_Battle_Start(WorldMap_CM_Protocol _protocol, string target_nick_)
			: base()
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
			m_wstrTargetNick = target_nick_;
			// The size is 8 header bytes, a 2-byte length, and 2 bytes per character plus 2 for
			// the null. For example, "Abc" gives 8 + 2 + 4 * 2 = 18. target_nick_ must not be
			// null, since .Length is read here.
			header.m_size = (uint)(8 + 2 + (m_wstrTargetNick.Length + 1) * 2);
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offsetIndex = 0;

			// Header
			offsetIndex += SetByteData(GetHeaderByte(), offsetIndex);

			// The length counts the terminating null, so "Abc" is sent as 4.
			ushort nickLength = (ushort)(m_wstrTargetNick.Length + 1);
			offsetIndex += SetByteData(Packet_Encoder.GetBytes(nickLength), offsetIndex);
			offsetIndex += SetByteData(Packet_Encoder.GetBytesToUniCode_AddNull(m_wstrTargetNick), offsetIndex);

			return packetByte;
		}
	}

	public class Receive_Guild_War_Battle_Start : ReceivePacket
	{
		public CSPACKET_Guild_Battle_Member m_myInfo;
		/// <summary>
		/// The lists are created at declaration, so they are empty rather than null when a count is
		/// 0.
		/// </summary>
		public List<CSPACKET_Guild_War_Unit> m_listMyGuildWarUnit = new List<CSPACKET_Guild_War_Unit>();
		public List<CSPACKET_Guild_War_Setting> m_listMyGuildWarSetting = new List<CSPACKET_Guild_War_Setting>();
		
		public CSPACKET_Guild_Battle_Member m_destInfo;
		public List<CSPACKET_Guild_War_Unit> m_listDestGuildWarUnit = new List<CSPACKET_Guild_War_Unit>();
		public List<CSPACKET_Guild_War_Setting> m_listDestGuildWarSetting = new List<CSPACKET_Guild_War_Setting>();

		public Receive_Guild_War_Battle_Start(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			UInt32 offsetIndex = protocolOffsetSize;

			m_myInfo = new CSPACKET_Guild_Battle_Member(ref offsetIndex, _packetByte);
			UInt16 count = Packet_Encoder.GetUInt16(ref offsetIndex, _packetByte);
			for (int i = 0; i < count; i++)
			{
				m_listMyGuildWarUnit.Add(new CSPACKET_Guild_War_Unit(ref offsetIndex, _packetByte));
			}
			count = Packet_Encoder.GetUInt16(ref offsetIndex, _packetByte);
			for (int i = 0; i < count; i++)
			{
				m_listMyGuildWarSetting.Add(new CSPACKET_Guild_War_Setting(ref offsetIndex, _packetByte));
			}
		
			// The dest half begins right after the last setting entry of the my half, so a
			// miscounted my list shifts every dest field.
			m_destInfo = new CSPACKET_Guild_Battle_Member(ref offsetIndex, _packetByte);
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
		}
	}
}
