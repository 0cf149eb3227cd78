namespace MMO
{
    /// <summary>
    /// C->S 창고에 골드 보관
    /// </summary>
    public class Request_Awarehouse_Gold_Keep : RequestPacket
    {
        /// <summary>
        /// 보관한 액수
        /// </summary>
        private ulong nKeepGld;

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_CM_게임 서버에 통신하는 프로토콜</param>
        /// <param name="_gold">보관할 금액</param>
        public Request_Awarehouse_Gold_Keep(WorldMap_CM_Protocol _protocol, ulong _gold)
        {
            header.m_message = (uint)_protocol;
            // Header plus one 8-byte ulong amount.
            header.m_size = (uint)(SizeOfHeader + Packet_Encoder.LONG_SIZE);

            nKeepGld = _gold;

            packetByte = new byte[header.m_size];
        }

        /// <summary>
        /// 전달 할 패킷을 패킷바이트[]에 기록
        /// </summary>
        public override byte[] PacketEncoder()
        {
            int now = 0;

            now += SetByteData(GetHeaderByte(), now);
            // Header first, then the 8-byte amount.
            now += SetByteData(Packet_Encoder.GetBytes(nKeepGld), now);

            return packetByte;
        }
    }

    /// <summary>
    /// S->C 보관 응답
    /// </summary>
    public class Receive_Awarehouse_Gold_Keep : ReceivePacket
    {
        /// <summary>
        /// 보관한 골드
        /// </summary>
        public ulong nKeepGold;

        /// <summary>
        /// 보관 후 창고 남은 금액
        /// </summary>
        public ulong nAwarehouseFinalGold;

        /// <summary>
        /// 보관 후 캐릭터 남은 금액
        /// </summary>
		public ulong nCharFinalGold;

        /// <summary>
        /// 생성자
        /// </summary>
        public Receive_Awarehouse_Gold_Keep() : base() { }
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_SM_게임 서버에 통신하는 프로토콜</param>
        /// <param name="_packet">패킷데이터[]</param>
        public Receive_Awarehouse_Gold_Keep(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            // Reply holds three ulongs in order: amount kept, vault total, character total; 24
            // bytes after the header.
            uint now = SizeOfHeader;
            uint size = Packet_Encoder.LONG_SIZE;

            // All three fields share the 8-byte size, so it is set once.
            nKeepGold = Packet_Encoder.GetUInt64(size, now, _packet);
            now += size;

            nAwarehouseFinalGold = Packet_Encoder.GetUInt64(size, now, _packet);
            now += size;

            nCharFinalGold = Packet_Encoder.GetUInt64(size, now, _packet);
            now += size;
        }
    }
}
