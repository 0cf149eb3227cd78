/*
 * Requests the guild's unit list with a header-only packet. The reply is laid out as a
 * growth-target block, a count-prefixed unit list, a count-prefixed setting list and a final
 * injection block. All reads share one offset, so the final block's position depends on both list
 * lengths.
 */
using System;
using System.Collections.Generic;
namespace MMO
{
	/// <summary>
	/// 길드 유닛 목록 요청
	/// </summary>
	public class Request_Guild_Tower_Info : RequestPacket
	{
		public Request_Guild_Tower_Info(WorldMap_CM_Protocol _protocol)
			: base()
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
			// There is no payload: the packet is exactly the 8-byte header.
			header.m_size = 8 + 0;
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offsetIndex = 0;

			// Header
			offsetIndex += SetByteData(GetHeaderByte(), offsetIndex);

			return packetByte;
		}
	}

	public class Receive_Guild_Tower_Info : ReceivePacket
	{
		public CSPACKET_Guild_Grow_Target m_GuildGrowTarget;
		public List<CSPACKET_Guild_War_Unit> m_listGuildWarUnit;
		public List<CSPACKET_Guild_War_Setting> m_listGuildWarSetting;
		public CSPACKET_Guild_Char_Unit_Injection m_GuildUnitInjection;


		public Receive_Guild_Tower_Info(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			UInt32 offsetIndex = protocolOffsetSize;

			m_GuildGrowTarget = new CSPACKET_Guild_Grow_Target(ref offsetIndex, _packetByte);
			m_listGuildWarUnit = new List<CSPACKET_Guild_War_Unit>();
			m_listGuildWarSetting = new List<CSPACKET_Guild_War_Setting>();

			UInt16 count = Packet_Encoder.GetUInt16(ref offsetIndex, _packetByte);
			for (int i = 0; i < count; i++)
			{
				m_listGuildWarUnit.Add(new CSPACKET_Guild_War_Unit(ref offsetIndex, _packetByte));
			}

			count = Packet_Encoder.GetUInt16(ref offsetIndex, _packetByte);
			for (int i = 0; i < count; i++)
			{
				m_listGuildWarSetting.Add(new CSPACKET_Guild_War_Setting(ref offsetIndex, _packetByte));
			}

			// This block is read last. For example, with 2 units and 0 settings it starts after
			// the growth block, two count fields and two unit entries.
			m_GuildUnitInjection = new CSPACKET_Guild_Char_Unit_Injection(ref offsetIndex, _packetByte);
		}
	}
}
