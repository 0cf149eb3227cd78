using System.Collections.Generic;

namespace MMO
{
    /// <summary>
    /// 캐릭터 전투력 랭크 정보 응답
    /// </summary>
    public class Receive_Rank_Combat_List : ReceivePacket
    {
        /// <summary>
        /// 내 캐릭터 랭크 정보
        /// </summary>
        public CSPACKET_RANK_COMBAT_CHARACTER_INFO sMyInfo;
        /// <summary>
        /// 등록 캐릭터 수
        /// </summary>
        public ushort nCount;
        /// <summary>
        /// 랭크 캐릭터 리스트
        /// </summary>
        public List<CSPACKET_RANK_COMBAT_CHARACTER_INFO> listRank;


        /// <summary>
        /// 생성자
        /// </summary>
        public Receive_Rank_Combat_List() : base() { }
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_SM_게임 서버에 통신하는 프로토콜</param>
        /// <param name="_packet">패킷데이터[]</param>
		public Receive_Rank_Combat_List(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint now = SizeOfHeader;
			// There is no type field; the own 111-byte entry comes right after the header.
			uint size = 111;

			sMyInfo = new CSPACKET_RANK_COMBAT_CHARACTER_INFO(Packet_Encoder.GetByte(size, now, _packet));
			now += size;

			size = Packet_Encoder.SHORT_SIZE;
			nCount = Packet_Encoder.GetUInt16(size, now, _packet);
			now += size;

			listRank = new List<CSPACKET_RANK_COMBAT_CHARACTER_INFO>();

			// Listed entries are 111 bytes, the same size as the own entry.
			size = 111;
			for (int i = 0; i < nCount; i++)
			{
				CSPACKET_RANK_COMBAT_CHARACTER_INFO pValue = new CSPACKET_RANK_COMBAT_CHARACTER_INFO(Packet_Encoder.GetByte(size, now, _packet));
				listRank.Add(pValue);
				now += size;
			}
		}
	}
}
