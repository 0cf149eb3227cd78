/*
 * Reports a finished guild war battle and reads its outcome. The request packs the enemy nickname,
 * score, destroyed guard and tower counts and a success flag into one attack-result payload. The
 * reply holds two 32-bit counters followed by two reward blocks of the same type.
 */
using System;
namespace MMO
{
	public class Request_Guild_War_Battle_Result : RequestPacket
	{
		private CSPACKET_Guild_War_Attack_Result m_GuildWarAttackResult;

		public Request_Guild_War_Battle_Result(WorldMap_CM_Protocol _protocol, string enemy_nick_name_, uint score_, uint destroy_guard_, uint destroy_tower_, ushort is_success_)
			: base()
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
			// The fifth argument is always 0 here; callers cannot set it through this constructor.
			m_GuildWarAttackResult = new CSPACKET_Guild_War_Attack_Result(enemy_nick_name_, score_, destroy_guard_, destroy_tower_, 0, is_success_);
			header.m_size = (uint)(8 + m_GuildWarAttackResult.GetPacketSize());
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int offsetIndex = 0;

			// Header
			offsetIndex += SetByteData(GetHeaderByte(), offsetIndex);

			offsetIndex += m_GuildWarAttackResult.SetByte(this, offsetIndex);


			return packetByte;
		}
	}

	public class Receive_Guild_War_Battle_Result : ReceivePacket
	{
		public uint m_nStar;
		public uint m_nDestroy;
		public CSPACKET_GUILD_WAR_REWARD m_rewardInfo;
		public CSPACKET_GUILD_WAR_REWARD m_Finalinfo;


		public Receive_Guild_War_Battle_Result(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			UInt32 offsetIndex = protocolOffsetSize;
			m_nStar = Packet_Encoder.GetUInt32(ref offsetIndex, _packetByte);
			m_nDestroy = Packet_Encoder.GetUInt32(ref offsetIndex, _packetByte);
			// m_rewardInfo and m_Finalinfo share one type and are read back to back, so their
			// order in the reply decides which field gets which block.
			m_rewardInfo = new CSPACKET_GUILD_WAR_REWARD(ref offsetIndex, _packetByte);
            m_Finalinfo = new CSPACKET_GUILD_WAR_REWARD(ref offsetIndex, _packetByte);
        }
	}
}
