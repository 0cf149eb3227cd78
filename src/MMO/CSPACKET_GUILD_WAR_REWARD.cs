namespace MMO
{

	/// <summary>
	/// Three 64-bit reward values for one member, 24 bytes in all, read in this order.
	/// </summary>
	public struct CSPACKET_GUILD_WAR_REWARD
	{
		public ulong mMemberContribution; // 개인 기여도
		public ulong nMemberGold; // 개인 보상 골드
		public ulong nMemberGuildPoint; // 개인 보상 길드 포인트

		public CSPACKET_GUILD_WAR_REWARD(ref uint startPoint, byte[] _bytes)
		{
			mMemberContribution = Packet_Encoder.GetUInt64 (ref startPoint, _bytes);
			nMemberGold = Packet_Encoder.GetUInt64 (ref startPoint, _bytes);
			nMemberGuildPoint = Packet_Encoder.GetUInt64 (ref startPoint, _bytes);
		}
	}
}
