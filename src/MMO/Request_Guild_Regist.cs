/*
 * Registers a guild. The request wraps name, mark id, join type, introduction and notice into one
 * CSPACKET_Guild_Regist payload. The reply is read as a guild detail block, a member entry and a
 * wealth block, in that order.
 */
using System;
namespace MMO
{
	/// <summary>
	/// 길드 등록 요청 (길드 홈)
	/// </summary>
	public class Request_Guild_Regist : RequestPacket
	{
		private CSPACKET_Guild_Regist m_GuildRegist;

		public Request_Guild_Regist(WorldMap_CM_Protocol _protocol, string name_, uint mark_id_, string join_type_, string introduction_, string notice_)
			: base()
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
			m_GuildRegist = new CSPACKET_Guild_Regist(name_, mark_id_, join_type_, introduction_, notice_);
			// The size is taken from the payload object built just above, so that object must be
			// created before m_size is set; 8 bytes are added for the header.
			header.m_size = (uint)(8 + m_GuildRegist.GetPacketSize());
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offsetIndex = 0;

			// Header
			offsetIndex += SetByteData(GetHeaderByte(), offsetIndex);

			offsetIndex += m_GuildRegist.SetByte(this, offsetIndex);

			return packetByte;
		}
	}

	public class Receive_Guild_Regist : ReceivePacket
	{
		public CSPACKET_Guild_Detail_Info m_GuildDetailInfo;
		public CSPACKET_Guild_Member_Info m_GuildMyInfo;
		public CSPACKET_Guild_Wealth_Info m_WealthInfo;

		public Receive_Guild_Regist(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			UInt32 offsetIndex = protocolOffsetSize;
			m_GuildDetailInfo = new CSPACKET_Guild_Detail_Info(ref offsetIndex, _packetByte);
			m_GuildMyInfo = new CSPACKET_Guild_Member_Info(ref offsetIndex, _packetByte);
			m_WealthInfo = new CSPACKET_Guild_Wealth_Info(ref offsetIndex, _packetByte);
		}
	}
}
