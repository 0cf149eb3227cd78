using System.Collections.Generic;

namespace MMO
{
    /// <summary>
    /// S->C 길드 공성 랭크 리스트
    /// </summary>
    public class Receive_Rank_Guild_War_List : ReceivePacket
    {
        /// <summary>
        /// 랭크 내 길드 정보
        /// </summary>
        public CSPACKET_RANK_GUILD_WAR_INFO sMyInfo;
        /// <summary>
        /// 랭크 길드 수
        /// </summary>
        public ushort nCount;
        /// <summary>
        /// 랭크 길드 리스트
        /// </summary>
        public List<CSPACKET_RANK_GUILD_WAR_INFO> listRank;


        /// <summary>
        /// 생성자
        /// </summary>
        public Receive_Rank_Guild_War_List() : base() { }
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_SM_게임 서버에 통신하는 프로토콜</param>
        /// <param name="_packet">패킷데이터[]</param>
		public Receive_Rank_Guild_War_List(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint now = SizeOfHeader;
			// Guild-war entries are 116 bytes, unlike the 118-byte entries in the other guild
			// lists.
			uint size = 116;

			sMyInfo = new CSPACKET_RANK_GUILD_WAR_INFO(Packet_Encoder.GetByte(size, now, _packet));
			now += size;

			size = Packet_Encoder.SHORT_SIZE;
			nCount = Packet_Encoder.GetUInt16(size, now, _packet);
			now += size;

			listRank = new List<CSPACKET_RANK_GUILD_WAR_INFO>();

			// Each listed entry uses the same 116-byte size as the own entry.
			size = 116;
			for (int i = 0; i < nCount; i++)
			{
				CSPACKET_RANK_GUILD_WAR_INFO pValue = new CSPACKET_RANK_GUILD_WAR_INFO(Packet_Encoder.GetByte(size, now, _packet));
				listRank.Add(pValue);
				now += size;
			}
		}
	}
}
