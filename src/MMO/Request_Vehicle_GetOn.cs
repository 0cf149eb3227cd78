namespace MMO
{
    /// <summary>
    /// 보조장비 타기 요청
    /// </summary>
    public class Request_Vehicle_GetOn : RequestPacket
    {
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_CM_게임 서버에 통신하는 프로토콜</param>
        public Request_Vehicle_GetOn(WorldMap_CM_Protocol _protocol)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            // This request carries no body; the header alone is the whole packet.
            header.m_size = (uint)(SizeOfHeader); //header 8byte

            // The buffer holds only the header bytes.
            packetByte = new byte[header.m_size];
        }

        /// <summary>
        /// 전달 할 패킷을 패킷바이트[]에 기록
        /// </summary>
        public override byte[] PacketEncoder()
        {
            int now = 0;

            // Only the header is written; now is advanced but not otherwise used.
            now += SetByteData(GetHeaderByte(), now);

            return packetByte;
        }
    }

    /// <summary>
    /// Receive 클라이언트 서버 보조장비 타기 요청
    /// </summary>
    public class Receive_Vehicle_GetOn : ReceivePacket
    {
        /// <summary>
        /// 보조장비 오브젝트 아이디
        /// </summary>
        public uint vehicleID;

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_SM_게임 서버에 통신하는 프로토콜</param>
        /// <param name="_byte">패킷데이터[]</param>
        public Receive_Vehicle_GetOn(WorldMap_SM_Protocol _protocol, byte[] _byte) : base(_protocol, _byte)
        {
            uint now = SizeOfHeader;
            // objectID comes from the base class and is read first; the vehicle id follows it, 4
            // bytes each, 8 in all after the header.
            objectID = Packet_Encoder.GetUInt32(ref now, _byte);
            vehicleID = Packet_Encoder.GetUInt32(ref now, _byte);

        }
    }
}
