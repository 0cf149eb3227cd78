#if PLATFORM_WEBGL || UNITY_WEBGL
using UnityEngine.Networking;
#endif


namespace MMO
{	
    /// <summary>
    /// [명령어]   
    /// [설명] 길드원 기부 결과
    /// </summary>
    /// <since>2018-1-24</since>
	public class Receive_Guild_Donation : ReceivePacket
    {
        public uint nDonationType;
        public ulong nDonationQty;
        public ulong nFinalQty;
        public ulong nFinalCharGuildPoint;
        public ulong nFinalCharGuildContribution;
        public ulong nFinalGuildGold;
        public ulong nFinalGuildSeal;

		public Receive_Guild_Donation(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			uint offset = Packet_Encoder.BASIC_HEADER_SIZE;
			this.nDonationType = Packet_Encoder.GetUInt32(ref offset, _packetByte);
            this.nDonationQty = Packet_Encoder.GetUInt64(ref offset, _packetByte);
            this.nFinalQty = Packet_Encoder.GetUInt64(ref offset, _packetByte);
            this.nFinalCharGuildPoint = Packet_Encoder.GetUInt64(ref offset, _packetByte);
            this.nFinalCharGuildContribution = Packet_Encoder.GetUInt64(ref offset, _packetByte);
            this.nFinalGuildGold = Packet_Encoder.GetUInt64(ref offset, _packetByte);
            this.nFinalGuildSeal = Packet_Encoder.GetUInt64(ref offset, _packetByte);
		}
	}
}//namespace MMO
