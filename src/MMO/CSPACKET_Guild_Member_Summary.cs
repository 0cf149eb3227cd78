namespace MMO
{
	/// <summary>
	/// One roster entry read in place from a shared buffer; the field order below is the wire
	/// order, so reordering or dropping a read shifts every later field and every entry after it.
	/// </summary>
	public struct CSPACKET_Guild_Member_Summary
	{
		public ulong userIdx; // 계정 고유 번호
		public string nickName; // 닉네임
		public ulong charIdx; // 캐릭터 고유 번호
		public uint charType; // 캐릭터 타입
		public uint charLevel; // 캐릭터 레벨
		public uint battlePower; // 전투력
		public uint memberGrade; // 길드원 등급 = 직책
		public uint rewardGold; // 보상 골드
		public string attack1Nick; // 1차 공격 대상 닉네임
		public ushort attack1Star; // 1차 공격 성공 파괴율
		public uint attack1Destroy; // 1차 공격 성공 파괴개수
		public string attack2Nick; // 2차 공격 대상 닉네임
		public ushort attack2Star; // 2차 공격 성공 파괴율
		public uint attack2Destroy; // 2차 공격 성공 파괴개수
		public uint fightCount;	// 공성전 참가 횟수
		public ushort isDefence;	// 수비 했는지
	
		/// <summary>
		/// startPoint is advanced past this entry, so the caller can read the next entry straight
		/// after it.
		/// </summary>
		public CSPACKET_Guild_Member_Summary(ref uint startPoint, byte[] _bytes)
		{
			userIdx = Packet_Encoder.GetUInt64(ref startPoint, _bytes); 
			// Strings are variable length, so no later field has a fixed offset; the entry can
			// only be read front to back.
			nickName = Packet_Encoder.GetString(ref startPoint, _bytes); 
			charIdx = Packet_Encoder.GetUInt64(ref startPoint, _bytes); 
			charType = Packet_Encoder.GetUInt32(ref startPoint, _bytes); 
			charLevel = Packet_Encoder.GetUInt32(ref startPoint, _bytes); 
			battlePower = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
			memberGrade = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
			rewardGold = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
			attack1Nick = Packet_Encoder.GetString(ref startPoint, _bytes);			
			attack1Star = Packet_Encoder.GetUInt16(ref startPoint, _bytes);
			attack1Destroy = Packet_Encoder.GetUInt32(ref startPoint, _bytes);			
			attack2Nick = Packet_Encoder.GetString(ref startPoint, _bytes);
			attack2Star = Packet_Encoder.GetUInt16(ref startPoint, _bytes);
			attack2Destroy = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
			fightCount = Packet_Encoder.GetUInt32(ref startPoint, _bytes);
			isDefence = Packet_Encoder.GetUInt16(ref startPoint, _bytes);
		}
	}
}
