using System.Collections.Generic;


namespace MMO
{
    /// <summary>
    /// Receive 클라이언트 서버 탈 것 정보 요청
    /// </summary>
    public class Receive_VehicleInfo : ReceivePacket
    {
        /// <summary>
        /// Vehicle 수
        /// </summary>
        public ushort count;

        /// <summary>
        /// Vehicle 수만큼 판다스 구조체 리스트 
        /// </summary>
        public List<CSPACKET_VEHICLE> lst_vehicleInfo;

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">워드맵_SM_게임 서버에 통신하는 프로토콜</param>
        /// <param name="_byte">패킷데이터[]</param>
        public Receive_VehicleInfo(WorldMap_SM_Protocol _protocol, byte[] _byte) : base(_protocol, _byte)
        {
            // Reading starts right after the header; every field below is read in wire order, so
            // reordering these reads shifts every later field.
            uint now = SizeOfHeader;

            count = Packet_Encoder.GetUInt16(ref now, _byte);

            lst_vehicleInfo = new List<CSPACKET_VEHICLE>();

            // The loop runs count times and each entry advances now by its own length; a count of
            // zero leaves the list empty.
            for(int i=0; i<count; i++)
                lst_vehicleInfo.Add(new CSPACKET_VEHICLE(ref now, _byte));

        }
    }
}
