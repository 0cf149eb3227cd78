/*
 * Sends a unit choice as a unit type and unit id packed in CSPACKET_Guild_Unit, and reads the
 * reply back as the same structure after the header.
 */
using System;
namespace MMO
{
	/// <summary>
	/// 길드 유닛 선택 요청
	/// </summary>
	public class Request_Guild_Setting_Unit : RequestPacket
	{
		private CSPACKET_Guild_Unit m_GuildUnit;

		public Request_Guild_Setting_Unit(WorldMap_CM_Protocol _protocol, ushort unit_type_, uint unit_id_)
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

			// SetByte receives this packet so the unit can write its fields into packetByte at the
			// current offset. The buffer was sized from GetPacketSize of the same object.
			offsetIndex += m_GuildUnit.SetByte(this, offsetIndex);

			return packetByte;
		}
	}

	public class Receive_Guild_Setting_Unit : ReceivePacket
	{
		public CSPACKET_Guild_Unit m_GuildUnit;


		public Receive_Guild_Setting_Unit(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			UInt32 offsetIndex = protocolOffsetSize;
			m_GuildUnit = new CSPACKET_Guild_Unit(ref offsetIndex, _packetByte);
		}
	}
}
