/*
 * Requests unlocking a unit identified by type and id, using the same CSPACKET_Guild_Unit payload
 * as the unit setting request. The reply is a wealth block followed by one war unit entry.
 */
using System;
namespace MMO
{
	/// <summary>
	/// 길드 유닛 잠금 해제 요청
	/// </summary>
	public class Request_Guild_Unlock_Unit : RequestPacket
	{
		private CSPACKET_Guild_Unit m_GuildUnit;

		public Request_Guild_Unlock_Unit(WorldMap_CM_Protocol _protocol, ushort unit_type_, uint unit_id_)
			: base()
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
			m_GuildUnit = new CSPACKET_Guild_Unit(unit_type_, unit_id_);
			header.m_size = (uint)(8 + m_GuildUnit.GetPacketSize());
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offsetIndex = 0;

			// Header
			offsetIndex += SetByteData(GetHeaderByte(), offsetIndex);

			offsetIndex += m_GuildUnit.SetByte(this, offsetIndex);

			return packetByte;
		}
	}

	public class Receive_Guild_Unlock_Unit : ReceivePacket
	{
		public CSPACKET_Guild_Wealth_Info m_WealthInfo;
		public CSPACKET_Guild_War_Unit m_GuildWarUnit;

		public Receive_Guild_Unlock_Unit(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			UInt32 offsetIndex = protocolOffsetSize;

			// The wealth block comes first and the war unit starts where it ends, so these two
			// reads cannot be reordered.
			m_WealthInfo = new CSPACKET_Guild_Wealth_Info(ref offsetIndex, _packetByte);
			m_GuildWarUnit = new CSPACKET_Guild_War_Unit(ref offsetIndex, _packetByte);
		}
	}
}
