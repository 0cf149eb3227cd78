namespace MMO
{
    /// <summary>
    /// 보조장비 변경 요청 
    /// </summary>
    public class Request_Vehicle_Change : RequestPacket
    {
        public ulong vehicleIndex;

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_CM_게임 서버에 통신하는 프로토콜</param>
        public Request_Vehicle_Change(WorldMap_CM_Protocol _protocol, ulong _index)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            // Wire size is the header plus an 8-byte ulong index; packetByte is sized from this,
            // so changing the index type needs both updated.
            header.m_size = (uint)(SizeOfHeader + 8); //header 8byte + index 8

            vehicleIndex = _index;

            // The buffer is sized once here; PacketEncoder writes into it and returns it rather
            // than allocating anew.
            packetByte = new byte[header.m_size];
        }

        /// <summary>
        /// 전달 할 패킷을 패킷바이트[]에 기록
        /// </summary>
        public override byte[] PacketEncoder()
        {
            int now = 0;

            // Header goes first at offset 0, and SetByteData returns the bytes written, so the
            // index lands right after the header.
            now += SetByteData(GetHeaderByte(), now);
            now += SetByteData(Packet_Encoder.GetBytes(vehicleIndex), now);

            return packetByte;
        }
    }

    /// <summary>
    /// Receive 클라이언트 서버 보조장비 변경 요청
    /// </summary>
    public class Receive_Vehicle_Change : ReceivePacket
    {
        /// <summary>
        /// 보조장비 인덱스
        /// </summary>
        public ulong vehicleIndex;

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_SM_게임 서버에 통신하는 프로토콜</param>
        /// <param name="_byte">패킷데이터[]</param>
        public Receive_Vehicle_Change(WorldMap_SM_Protocol _protocol, byte[] _byte) : base(_protocol, _byte)
        {
            // Only the 8-byte index follows the header in this reply.
            uint now = SizeOfHeader;

            vehicleIndex = Packet_Encoder.GetUInt64(ref now, _byte);
        }
    }
}
