using System.Collections.Generic;

namespace MMO
{
    /// <summary>
    /// S->C 캐릭터 전투력 랭크 리스트
    /// </summary>
    public class Receive_Rank_Character_Battlepower_List : ReceivePacket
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
        public Receive_Rank_Character_Battlepower_List() : base() { }
		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="_protocol">월드맵_SM_게임 서버에 통신하는 프로토콜</param>
		/// <param name="_packet">패킷데이터[]</param>
		public Receive_Rank_Character_Battlepower_List(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			// Layout: uint type, the caller's own 110-byte entry, a ushort count, then count
			// entries of 110 bytes.
			uint now = SizeOfHeader;
			uint size = Packet_Encoder.INT_SIZE;

			nCharacterType = Packet_Encoder.GetUInt32(size, now, _packet);
			now += size;

			// The caller's own entry always comes first, even before the count.
			size = 110;
			sMyInfo = new CSPACKET_RANK_CHARACTER_INFO(Packet_Encoder.GetByte(size, now, _packet));
			now += size;

			size = Packet_Encoder.SHORT_SIZE;
			nCount = Packet_Encoder.GetUInt16(size, now, _packet);
			now += size;

			listRank = new List<CSPACKET_RANK_CHARACTER_INFO>();

			// For example, 10 entries take 1100 bytes after the count; a count of zero reads
			// nothing more.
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
