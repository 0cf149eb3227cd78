using System.Collections.Generic;

namespace MMO
{
    /// <summary>
    /// S->C 캐릭터 경험치 랭크 리스트
    /// </summary>
    public class Receive_Rank_Character_Exp_List : ReceivePacket
    {
        /// <summary>
        /// 캐릭터 타입
        /// </summary>
        public uint nCharacterType;
        /// <summary>
        /// 랭크 내 캐릭터 정보
        /// </summary>
        public CSPACKET_RANK_CHARACTER_INFO sMyInfo;
        /// <summary>
        /// 랭크 캐릭터 수
        /// </summary>
        public ushort nCount;
        /// <summary>
        /// 랭크 캐릭터 리스트
        /// </summary>
        public List<CSPACKET_RANK_CHARACTER_INFO> listRank;


        /// <summary>
        /// 생성자
        /// </summary>
        public Receive_Rank_Character_Exp_List() : base() { }
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">월드맵_SM_게임 서버에 통신하는 프로토콜</param>
        /// <param name="_packet">패킷데이터[]</param>
		public Receive_Rank_Character_Exp_List(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			// Same layout as the battle-power list: uint type, own 110-byte entry, ushort count,
			// then the entries.
			uint now = SizeOfHeader;
			uint size = Packet_Encoder.INT_SIZE;

			nCharacterType = Packet_Encoder.GetUInt32(size, now, _packet);
			now += size;

			// The own entry is read before the count and is always present.
			size = 110;
			sMyInfo = new CSPACKET_RANK_CHARACTER_INFO(Packet_Encoder.GetByte(size, now, _packet));
			now += size;

			size = Packet_Encoder.SHORT_SIZE;
			nCount = Packet_Encoder.GetUInt16(size, now, _packet);
			now += size;

			listRank = new List<CSPACKET_RANK_CHARACTER_INFO>();

			// Each ranked entry is a fixed 110-byte block.
			size = 110;
			for (int i = 0; i < nCount; i++)
			{
				CSPACKET_RANK_CHARACTER_INFO pValue = new CSPACKET_RANK_CHARACTER_INFO(Packet_Encoder.GetByte(size, now, _packet));
				listRank.Add(pValue);
				now += size;
			}
		}
	}
}
