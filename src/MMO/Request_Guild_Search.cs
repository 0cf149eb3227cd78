/*
 * Requests a filtered guild list and decodes the result. The request packs the name, three
 * join-type strings, the two rank values, level, the member-count range and from_ into one
 * search-info payload whose size sets the buffer. The reply is a 16-bit count followed by that
 * many guild info entries.
 */
using System;
using System.Collections.Generic;
namespace MMO
{
	/// <summary>
	/// 길드 목록 요청 (길드 홈)
	/// </summary>
	public class Request_Guild_Search : RequestPacket
	{
		private CSPACKET_Guild_Search_Info m_GuildSeachInfo;

		public Request_Guild_Search(WorldMap_CM_Protocol _protocol, string guild_name_, string join_type_A_, string join_type_B_, string join_type_C_, uint expRank, uint warRank, uint level_, uint mem_min_, uint mem_max_, uint from_)
			: base()
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
			// A null name is replaced by an empty string before the payload is built, so a search
			// without a name still encodes. The join-type strings get no such substitution.
			guild_name_ = guild_name_ ?? string.Empty;
			m_GuildSeachInfo = new CSPACKET_Guild_Search_Info(guild_name_, join_type_A_, join_type_B_, join_type_C_, expRank, warRank, level_, mem_min_, mem_max_, from_);
			header.m_size = (uint)(8 + m_GuildSeachInfo.GetPacketSize());
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offsetIndex = 0;

			// Header
			offsetIndex += SetByteData(GetHeaderByte(), offsetIndex);

			offsetIndex += m_GuildSeachInfo.SetByte(this, offsetIndex);

			return packetByte;
		}
	}

	public class Receive_Guild_Search : ReceivePacket
	{
		public List<CSPACKET_Guild_Info> m_listGuildInfo;

		public Receive_Guild_Search(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			UInt32 offsetIndex = protocolOffsetSize;
			m_listGuildInfo = new List<CSPACKET_Guild_Info>();

			UInt16 count = Packet_Encoder.GetUInt16(ref offsetIndex, _packetByte);
			for (int i = 0; i < count; i++)
			{
				m_listGuildInfo.Add(new CSPACKET_Guild_Info(ref offsetIndex, _packetByte));
			}
		}
	}
}
