namespace MMO
{
    /// <summary>
    /// 창고 수량형 아이템 정보
    /// </summary>
    public class Receive_Awarehouse_CountItem_Qty_Changed : ReceivePacket
    {
        /// <summary>
        /// 아이템 아이디
        /// </summary>
        public uint nItemId;
        /// <summary>
        /// 옵션 값
        /// </summary>
        public int nValue;
        /// <summary>
        /// 아이템 수량
        /// </summary>
        public ushort nItemQty;

        /// <summary>
        /// 생성자
        /// </summary>
        public Receive_Awarehouse_CountItem_Qty_Changed() : base() { }
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_SM_게임 서버에 통신하는 프로토콜</param>
        /// <param name="_packet">패킷데이터[]</param>
        public Receive_Awarehouse_CountItem_Qty_Changed(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            // Body layout is uint id (4), int value (4), ushort qty (2): 10 bytes after the
            // header.
            uint now = SizeOfHeader;
            uint size = Packet_Encoder.INT_SIZE;

            nItemId = Packet_Encoder.GetUInt32(size, now, _packet);
            now += size;
            // The second field is the same width as the first, so the size is reset to 4.
            size = Packet_Encoder.INT_SIZE;

            nValue = Packet_Encoder.GetInt(size, now, _packet);
            now += size;
            // The quantity is 2 bytes wide, so size must change before this read.
            size = Packet_Encoder.SHORT_SIZE;

            nItemQty = Packet_Encoder.GetUInt16(size, now, _packet);
            now += size;

        }
    }
}
