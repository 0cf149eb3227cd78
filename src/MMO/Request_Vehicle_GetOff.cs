namespace MMO
{
    /// <summary>
    /// 보조장비 내리기 요청 header만
    /// </summary>
    public class Request_Vehicle_GetOff : RequestPacket
    {

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_CM_게임 서버에 통신하는 프로토콜</param>
        public Request_Vehicle_GetOff(WorldMap_CM_Protocol _protocol)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            // Header only; nothing follows it on the wire.
            header.m_size = (uint)(SizeOfHeader); //header 8byte 

            // Buffer sized to the header alone.
            packetByte = new byte[header.m_size];
        }

        /// <summary>
        /// 전달 할 패킷을 패킷바이트[]에 기록
        /// </summary>
        public override byte[] PacketEncoder()
        {
            int now = 0;

            // The header is the only content written.
            now += SetByteData(GetHeaderByte(), now);

            return packetByte;
        }
    }

    /// <summary>
    /// Receive 클라이언트 서버 보조장비 내리기 요청
    /// </summary>
    public class Receive_Vehicle_GetOff : ReceivePacket
    {
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_SM_게임 서버에 통신하는 프로토콜</param>
        /// <param name="_byte">패킷데이터[]</param>
        public Receive_Vehicle_GetOff(WorldMap_SM_Protocol _protocol, byte[] _byte) : base(_protocol, _byte)
        {
            uint now = SizeOfHeader;
            // The reply carries only the 4-byte objectID, which is stored in the base-class field.
            objectID = Packet_Encoder.GetUInt32(ref now, _byte);
        }
    }
}
