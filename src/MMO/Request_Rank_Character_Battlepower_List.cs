namespace MMO
{
    /// <summary>
    /// 캐릭터 전투력 랭크 확인 요청
    /// </summary>
    public class Request_Rank_Character_Battlepower_List : RequestPacket
    {
        private uint nCharacterType;
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_CM_게임 서버에 통신하는 프로토콜</param>
        /// <param name="characterType">캐릭터 타입</param>
        public Request_Rank_Character_Battlepower_List(WorldMap_CM_Protocol _protocol, int characterType)
		{
			header.m_message = (uint)_protocol;
			// Hard-coded 12 is the 8-byte header plus the 4-byte uint type; it stays right only
			// while the header is 8 bytes.
			header.m_size = 12;

			packetByte = new byte[header.m_size];

			// The cast keeps the int's bit pattern, so a negative value becomes a large uint.
			nCharacterType = (uint)characterType;
		}

		/// <summary>
		/// 전달 할 패킷을 패킷바이트[]에 기록
		/// </summary>
		public override byte[] PacketEncoder()
		{
			int now = 0;

			now += SetByteData(GetHeaderByte(), now);
			now += SetByteData(Packet_Encoder.GetBytes(nCharacterType), now);

			return packetByte;
		}
	}
}
