using System.Collections.Generic;

namespace MMO
{
    /// <summary>
    /// S->C 길드 경험치 랭크 리스트
    /// </summary>
    public class Receive_Rank_Guild_Exp_List : ReceivePacket
    {
        /// <summary>
        /// 랭크 내 길드 정보
        /// </summary>
        public CSPACKET_RANK_GUILD_INFO sMyInfo;
        /// <summary>
        /// 랭크 길드 수
        /// </summary>
        public ushort nCount;
        /// <summary>
        /// 랭크 길드 리스트
        /// </summary>
        public List<CSPACKET_RANK_GUILD_INFO> listRank;


        /// <summary>
        /// 생성자
        /// </summary>
        public Receive_Rank_Guild_Exp_List() : base() { }
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_SM_게임 서버에 통신하는 프로토콜</param>
        /// <param name="_packet">패킷데이터[]</param>
		public Receive_Rank_Guild_Exp_List(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint now = SizeOfHeader;
			// There is no type field here; the caller's own 118-byte guild entry comes right after
			// the header.
			uint size = 118;

			sMyInfo = new CSPACKET_RANK_GUILD_INFO(Packet_Encoder.GetByte(size, now, _packet));
			now += size;

			size = Packet_Encoder.SHORT_SIZE;
			nCount = Packet_Encoder.GetUInt16(size, now, _packet);
			now += size;

			listRank = new List<CSPACKET_RANK_GUILD_INFO>();

			// Listed guild entries use the same 118-byte size as the own entry.
			size = 118;
			for (int i = 0; i < nCount; i++)
			{
				CSPACKET_RANK_GUILD_INFO pValue = new CSPACKET_RANK_GUILD_INFO(Packet_Encoder.GetByte(size, now, _packet));
				listRank.Add(pValue);
				now += size;
			}
		}
	}
}
