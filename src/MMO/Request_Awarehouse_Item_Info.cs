namespace MMO
{
    /// <summary>
    /// C->S 창고 아이템 리스트 확인
    /// </summary>
    public class Request_Awarehouse_Item_Info : RequestPacket
    {
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_CM_게임 서버에 통신하는 프로토콜</param>
        public Request_Awarehouse_Item_Info(WorldMap_CM_Protocol _protocol)
        {
            header.m_message = (uint)_protocol;
            // Header-only request; there is no body.
            header.m_size = SizeOfHeader;

            packetByte = new byte[header.m_size];
        }

        /// <summary>
        /// 전달 할 패킷을 패킷바이트[]에 기록
        /// </summary>
        public override byte[] PacketEncoder()
        {
            int now = 0;

            // Only the header is written into the buffer.
            now += SetByteData(GetHeaderByte(), now);

            return packetByte;
        }
    }
}
