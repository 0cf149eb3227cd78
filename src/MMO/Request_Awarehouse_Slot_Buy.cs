namespace MMO
{
    /// <summary>
    /// 창고 슬롯 구매 요청
    /// </summary>
    public class Request_Awarehouse_Slot_Buy : RequestPacket
    {
        /// <summary>
        /// 구매 교환권 슬롯 수량
        /// UINT16
        /// </summary>
		private ushort nSlotQty;

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_CM_게임 서버에 통신하는 프로토콜</param>
        /// <param name="_slotCount">구매 슬롯 수량</param>
        public Request_Awarehouse_Slot_Buy(WorldMap_CM_Protocol _protocol, int _slotCount)
        {
            header.m_message = (uint)_protocol;
            // Header plus a 2-byte ushort slot quantity.
            header.m_size = (uint)(SizeOfHeader + Packet_Encoder.SHORT_SIZE);

            // The cast keeps only the low 16 bits, so values above 65535 wrap around; for example,
            // 65536 becomes 0.
            nSlotQty = (ushort)_slotCount;

            packetByte = new byte[header.m_size];
        }

        /// <summary>
        /// 전달 할 패킷을 패킷바이트[]에 기록
        /// </summary>
        public override byte[] PacketEncoder()
        {
            int now = 0;

            now += SetByteData(GetHeaderByte(), now);
            // Header first, then the 2-byte quantity.
            now += SetByteData(Packet_Encoder.GetBytes(nSlotQty), now);

            return packetByte;
        }
    }

    /// <summary>
    /// S->C 구매 응답
    /// </summary>
    public class Receive_Awarehouse_Slot_Buy : ReceivePacket
    {
        /// <summary>
        /// 구매 슬롯 수량
        /// UINT16
        /// </summary>
		public ushort nSlotQty;

        /// <summary>
        /// 구매 후 슬롯 수량
        /// UINT16
        /// </summary>
		public ushort nFinalBuySlotQty;

        /// <summary>
        /// 생성자
        /// </summary>
        public Receive_Awarehouse_Slot_Buy() : base() { }
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_SM_게임 서버에 통신하는 프로토콜</param>
        /// <param name="_packet">패킷데이터[]</param>
        public Receive_Awarehouse_Slot_Buy(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            uint now = SizeOfHeader;
            uint size = Packet_Encoder.SHORT_SIZE;

            // Both fields are ushort, so one size of 2 serves both reads.
            nSlotQty = Packet_Encoder.GetUInt16(size, now, _packet);
            now += size;

            nFinalBuySlotQty = Packet_Encoder.GetUInt16(size, now, _packet);
            now += size;
        }
    }
}
