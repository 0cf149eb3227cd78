namespace MMO
{
    /// <summary>
    /// 창고 장비 보관 요청 
    /// </summary>
    public class Request_Awarehouse_Equip_Keep : RequestPacket
    {
        /// <summary>
        /// 보관시킬 아이템 DB Idx
        /// </summary>
        private ulong nItemDBIdx;

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_CM_게임 서버에 통신하는 프로토콜</param>
        /// <param name="_itemDbIdx">보관시킬 아이템 DB Idx</param>
        public Request_Awarehouse_Equip_Keep(WorldMap_CM_Protocol _protocol, ulong _itemDbIdx)
        {
            header.m_message = (uint)_protocol;
            // Header plus an 8-byte ulong item index.
            header.m_size = (uint)(SizeOfHeader + Packet_Encoder.LONG_SIZE);

            nItemDBIdx = _itemDbIdx;

            packetByte = new byte[header.m_size];
        }

        /// <summary>
        /// 전달 할 패킷을 패킷바이트[]에 기록
        /// </summary>
        public override byte[] PacketEncoder()
        {
            int now = 0;

            now += SetByteData(GetHeaderByte(), now);
            // Header first, then the 8-byte index.
            now += SetByteData(Packet_Encoder.GetBytes(nItemDBIdx), now);

            return packetByte;
        }
    }

    /// <summary>
    /// 창고 장비 보관 응답
    /// </summary>
    public class Receive_Awarehouse_Equip_Keep : ReceivePacket
    {
        /// <summary>
        /// 보관시킬 아이템 DB Idx
        /// </summary>
        public ulong nItemDBIdx;

        /// <summary>
        /// 생성자
        /// </summary>
        public Receive_Awarehouse_Equip_Keep() : base() { }
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_SM_게임 서버에 통신하는 프로토콜</param>
        /// <param name="_packet">패킷데이터[]</param>
        public Receive_Awarehouse_Equip_Keep(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            // The reply carries only the 8-byte item index after the header.
            uint now = SizeOfHeader;
            uint size = Packet_Encoder.LONG_SIZE;

            nItemDBIdx = Packet_Encoder.GetUInt64(size, now, _packet);
            now += size;
        }
    }
}
