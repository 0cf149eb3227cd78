#if PLATFORM_WEBGL || UNITY_WEBGL
using UnityEngine.Networking;
#endif


namespace MMO
{	
    /// <summary>
    /// [명령어]   
    /// [설명] 해당 길드의 전 전적 정보
    /// </summary>
    /// <since>2018-1-24</since>
	public class Receive_Guild_War_Result : ReceivePacket
    {
        public CSPACKET_Guild_War_History m_GuildWarResult;  //길드전 결과

		public Receive_Guild_War_Result(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			uint offset = Packet_Encoder.BASIC_HEADER_SIZE;
			m_GuildWarResult = new CSPACKET_Guild_War_History(ref offset, _packetByte);
		}
	}
}//namespace MMO
