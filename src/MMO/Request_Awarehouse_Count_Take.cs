namespace MMO
{
    /// <summary>
    /// 창고 수량형 아이템 인출 요청 
    /// </summary>
    public class Request_Awarehouse_Count_Take : RequestPacket
    {
        /// <summary>
        /// 인출시킬 아이템 Id
        /// </summary>
        private uint nItemId;

        /// <summary>
        /// 인출시킬 아이템 수량
        /// </summary>
        private ushort nItemQty;

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_CM_게임 서버에 통신하는 프로토콜</param>
        /// <param name="_itemId">인출시킬 아이템 Id</param>
        /// <param name="_itemQty">인출시킬 아이템 수량</param>
        public Request_Awarehouse_Count_Take(WorldMap_CM_Protocol _protocol, uint _itemId, ushort _itemQty)
        {
            header.m_message = (uint)_protocol;
            // Header plus a 4-byte id and a 2-byte quantity.
            header.m_size = (uint)(SizeOfHeader + Packet_Encoder.INT_SIZE + Packet_Encoder.SHORT_SIZE);

            nItemId = _itemId;
            nItemQty = _itemQty;

            packetByte = new byte[header.m_size];
        }

        /// <summary>
        /// 전달 할 패킷을 패킷바이트[]에 기록
        /// </summary>
        public override byte[] PacketEncoder()
        {
            int now = 0;

            now += SetByteData(GetHeaderByte(), now);
            // The id is written before the quantity; this is the wire order.
            now += SetByteData(Packet_Encoder.GetBytes(nItemId), now);
            now += SetByteData(Packet_Encoder.GetBytes(nItemQty), now);

            return packetByte;
        }
    }

    /// <summary>
    /// 창고 수량형 아이템 인출 응답
    /// </summary>
    public class Receive_Awarehouse_Count_Take : ReceivePacket
    {
        /// <summary>
        /// 생성자
        /// </summary>
        public Receive_Awarehouse_Count_Take() : base() { }
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_SM_게임 서버에 통신하는 프로토콜</param>
        /// <param name="_packet">패킷데이터[]</param>
		public Receive_Awarehouse_Count_Take(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
        }
    }
}
