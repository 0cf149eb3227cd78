namespace MMO
{
    /// <summary>
    /// 보조장비 소환 요청
    /// </summary>
    public class Request_Vehicle_Summon : RequestPacket
    {
        /// <summary>
        /// Unlike change, level-up and promote, this index is a 4-byte uint.
        /// </summary>
        public uint vehicleIndex;

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_CM_게임 서버에 통신하는 프로토콜</param>
        public Request_Vehicle_Summon(WorldMap_CM_Protocol _protocol, uint _index)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            // Header plus 4 bytes, because the index here is a uint rather than a ulong.
            header.m_size = (uint)(SizeOfHeader + 4); //header 8byte + index 4

            vehicleIndex = _index;

            // Buffer length must match the 4-byte index; widening the field also needs this size
            // changed.
            packetByte = new byte[header.m_size];
        }

        /// <summary>
        /// 전달 할 패킷을 패킷바이트[]에 기록
        /// </summary>
        public override byte[] PacketEncoder()
        {
            int now = 0;

            // Header first, then the 4-byte index.
            now += SetByteData(GetHeaderByte(), now);
            now += SetByteData(Packet_Encoder.GetBytes(vehicleIndex), now);

            return packetByte;
        }
    }

    /// <summary>
    /// Receive 클라이언트 서버 보조장비 소환 요청
    /// </summary>
    public class Receive_Vehicle_Summon : ReceivePacket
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
        public Receive_Vehicle_Summon(WorldMap_SM_Protocol _protocol, byte[] _byte) : base(_protocol, _byte)
        {
            uint now = SizeOfHeader;

            vehicleInfo = new CSPACKET_VEHICLE(ref now, _byte);
        }
    }
}
