namespace MMO
{
    /// <summary>
    /// 보조장비 승급 요청
    /// </summary>
    public class Request_Vehicle_Upgrade : RequestPacket
    {
        public ulong vehicleIndex;

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_CM_게임 서버에 통신하는 프로토콜</param>
        public Request_Vehicle_Upgrade(WorldMap_CM_Protocol _protocol, ulong _index)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            // Header plus an 8-byte ulong index; the buffer below is sized from this total.
            header.m_size = (uint)(SizeOfHeader + 8); //header 8byte + index 8

            vehicleIndex = _index;

            // PacketEncoder fills this fixed buffer and returns it, so its length must equal
            // header.m_size.
            packetByte = new byte[header.m_size];
        }

        /// <summary>
        /// 전달 할 패킷을 패킷바이트[]에 기록
        /// </summary>
        public override byte[] PacketEncoder()
        {
            int now = 0;

            // Header bytes at offset 0, index right after; order matches the size sum above.
            now += SetByteData(GetHeaderByte(), now);
            now += SetByteData(Packet_Encoder.GetBytes(vehicleIndex), now);

            return packetByte;
        }
    }

    /// <summary>
    /// Receive 클라이언트 서버 보조장비 승급 요청
    /// </summary>
    public class Receive_Vehicle_Upgrade : ReceivePacket
    {
        /// <summary>
        /// 보조장비 정보
        /// </summary>
        public CSPACKET_VEHICLE vehicleInfo;

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_SM_게임 서버에 통신하는 프로토콜</param>
        /// <param name="_byte">패킷데이터[]</param>
        public Receive_Vehicle_Upgrade(WorldMap_SM_Protocol _protocol, byte[] _byte) : base(_protocol, _byte)
        {
            uint now = SizeOfHeader;

            // The vehicle record advances now by its own length through the ref parameter.
            vehicleInfo = new CSPACKET_VEHICLE(ref now, _byte);
        }
    }
}
