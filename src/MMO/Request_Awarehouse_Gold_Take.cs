namespace MMO
{
    /// <summary>
    /// C->S 창고의 골드 인출
    /// </summary>
    public class Request_Awarehouse_Gold_Take : RequestPacket
    {
        /// <summary>
        /// 인출할 액수
        /// </summary>
        private ulong nTakeGold;

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_CM_게임 서버에 통신하는 프로토콜</param>
        /// <param name="_gold">인출할 금액</param>
        public Request_Awarehouse_Gold_Take(WorldMap_CM_Protocol _protocol, ulong _gold)
        {
            header.m_message = (uint)_protocol;
            // Header plus one 8-byte ulong amount.
            header.m_size = (uint)(SizeOfHeader + Packet_Encoder.LONG_SIZE);

            nTakeGold = _gold;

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
            now += SetByteData(Packet_Encoder.GetBytes(nTakeGold), now);

            return packetByte;
        }
    }

    /// <summary>
    /// S->C 인출 응답
    /// </summary>
    public class Receive_Awarehouse_Gold_Take : ReceivePacket
    {
        /// <summary>
        /// 인출할 금액
        /// </summary>
        public ulong nTakeGold;

        /// <summary>
        /// 인출 후 창고 남은 금액
        /// </summary>
		public ulong nAwarehouseFinalGold;

        /// <summary>
        /// 인출 후 캐릭터 남은 금액
        /// </summary>
		public ulong nCharFinalGold;

        /// <summary>
        /// 생성자
        /// </summary>
        public Receive_Awarehouse_Gold_Take() : base() { }
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_SM_게임 서버에 통신하는 프로토콜</param>
        /// <param name="_packet">패킷데이터[]</param>
        public Receive_Awarehouse_Gold_Take(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            // Reply holds three ulongs in order: amount taken, vault total, character total; 24
            // bytes after the header.
            uint now = SizeOfHeader;
            uint size = Packet_Encoder.LONG_SIZE;

            // A single 8-byte size covers all three reads.
            nTakeGold = Packet_Encoder.GetUInt64(size, now, _packet);
            now += size;

            nAwarehouseFinalGold = Packet_Encoder.GetUInt64(size, now, _packet);
            now += size;

            nCharFinalGold = Packet_Encoder.GetUInt64(size, now, _packet);
            now += size;
        }
    }
}
