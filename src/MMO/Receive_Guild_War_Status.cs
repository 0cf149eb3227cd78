#if PLATFORM_WEBGL || UNITY_WEBGL
using UnityEngine.Networking;
#endif

namespace MMO
{	
    /// <summary>
    /// [명령어]   
    /// [설명] 길드전 현황 정보
    /// </summary>
    /// <since>2018-3-4</since>
	public class Receive_Guild_War_Status : ReceivePacket
    {
        public CSPACKET_Guild_War_Status m_GuildWarStatus;

		public Receive_Guild_War_Status(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			uint offset = Packet_Encoder.BASIC_HEADER_SIZE;

			this.m_GuildWarStatus = new CSPACKET_Guild_War_Status(ref offset, _packetByte);
		}
	}
}//namespace MMO
