#if PLATFORM_WEBGL || UNITY_WEBGL
using UnityEngine.Networking;
#endif


namespace MMO
{	
    /// <summary>
    /// [명령어]   
    /// [설명] 출석 리스트 정보 - 길드원 순간 필드에서 사용 
    /// </summary>
    /// <since>2018-1-24</since>
	public class Receive_Guild_Attendance_Info : ReceivePacket
    {
        public uint nCurCount;
        public uint nMaxCount;
        public uint nCurPoint;
        public bool bAttendanceAble;

		public Receive_Guild_Attendance_Info(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			uint offset = Packet_Encoder.BASIC_HEADER_SIZE;
			this.nCurCount = Packet_Encoder.GetUInt32(ref offset, _packetByte);
            this.nMaxCount = Packet_Encoder.GetUInt32(ref offset, _packetByte);
            this.nCurPoint = Packet_Encoder.GetUInt32(ref offset, _packetByte);
            this.bAttendanceAble = Packet_Encoder.GetBool(ref offset, _packetByte);
		}
	}
}//namespace MMO
