namespace MMO
{
    /// <summary>
    /// 길드 명성 랭크 확인 요청
    /// </summary>
    public class Request_Rank_Guild_Honor_List : RequestPacket
    {
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_CM_게임 서버에 통신하는 프로토콜</param>
        public Request_Rank_Guild_Honor_List(WorldMap_CM_Protocol _protocol)
		{
			header.m_message = (uint)_protocol;
			// Hard-coded 8 equals a header-only packet.
			header.m_size = 8;

			packetByte = new byte[header.m_size];
		}

		/// <summary>
		/// 전달 할 패킷을 패킷바이트[]에 기록
		/// </summary>
		public override byte[] PacketEncoder()
		{
			int now = 0;

			now += SetByteData(GetHeaderByte(), now);

			return packetByte;
		}
	}
}
