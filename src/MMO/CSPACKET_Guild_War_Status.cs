/*
 * Reads the guild war state and two 64-bit time values in order, moving the shared startPoint
 * forward past all three fields.
 */
namespace MMO
{
	public struct CSPACKET_Guild_War_Status
	{
		public uint guildWarState;//길드전 상태
		public ulong startDate; // 길드전 시작 시간 (마지막 갱신 시간)
		public ulong endDate;

		public CSPACKET_Guild_War_Status(ref uint startPoint, byte[] _bytes)
		{
			guildWarState = Packet_Encoder.GetUInt32 (ref startPoint, _bytes);
			startDate = Packet_Encoder.GetUInt64 (ref startPoint, _bytes);
			endDate = Packet_Encoder.GetUInt64 (ref startPoint, _bytes);
		}
	}
}
