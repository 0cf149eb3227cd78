namespace MMO
{
    /// <summary>
    /// 캐릭터 경험치 랭크 확인 요청
    /// </summary>
    public class Request_Rank_Character_Exp_List : RequestPacket
    {
        /// <summary>
        /// 캐릭터 타입
        /// </summary>
        private uint nCharacterType;

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_CM_게임 서버에 통신하는 프로토콜</param>
        public Request_Rank_Character_Exp_List(WorldMap_CM_Protocol _protocol, int characterType)
		{
			header.m_message = (uint)_protocol;
			// Hard-coded 12 is the 8-byte header plus the 4-byte type.
			header.m_size = 12;

			packetByte = new byte[header.m_size];

			// The int is cast to uint as is; negative values wrap around.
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
