/*
 * Asks for another guild's information by its 64-bit index and decodes the reply as one guild
 * detail block followed by a member list. The list is a 16-bit count and then that many member
 * entries, all read from one offset that each constructor advances.
 */
using System;
using System.Collections.Generic;
namespace MMO
{
	public class Request_Guild_Opponent_Info : RequestPacket
	{
		private ulong m_nGuildIdx;

		public Request_Guild_Opponent_Info(WorldMap_CM_Protocol _protocol, ulong guild_guid_)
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

	public class Receive_Guild_Opponent_Info : ReceivePacket
	{
		public CSPACKET_Guild_Detail_Info m_GuildDetailInfo;
		public List<CSPACKET_Guild_Member_Info> m_listMembers;

		public Receive_Guild_Opponent_Info(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			UInt32 offsetIndex = protocolOffsetSize;

			m_GuildDetailInfo = new CSPACKET_Guild_Detail_Info(ref offsetIndex, _packetByte);
			m_listMembers = new List<CSPACKET_Guild_Member_Info>();

			// A count of 0 yields an empty list. The count is unsigned, so it cannot be negative,
			// and at most 65535 entries are read.
			UInt16 count = Packet_Encoder.GetUInt16(ref offsetIndex, _packetByte);
			for (int i = 0; i < count; i++)
			{
				m_listMembers.Add(new CSPACKET_Guild_Member_Info(ref offsetIndex, _packetByte));
			}
		}
	}
}
