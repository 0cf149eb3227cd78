using System.Collections.Generic;


namespace MMO
{
    /// <summary>
    /// S->C 캐릭터 전투력 랭크 리스트(전체 직군 무관)
    /// </summary>
    public class Receive_Rank_Character_BattlePower_All_List : ReceivePacket
    {
        /// <summary>
        /// 캐릭터 타입
        /// </summary>
        public uint CharacterType;

        /// <summary>
        /// 랭크 내 캐릭터 정보
        /// </summary>
        public CSPACKET_RANK_CHARACTER_ALL_INFO MyInfo;

        /// <summary>
        /// 랭크 캐릭터 수
        /// </summary>
        public ushort Count;

        /// <summary>
        /// 랭크 캐릭터 리스트
        /// </summary>
        public List<CSPACKET_RANK_CHARACTER_ALL_INFO> listRank;


        /// <summary>
        /// 생성자
        /// </summary>
        public Receive_Rank_Character_BattlePower_All_List() : base() { }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="_protocol">Protocol.</param>
        /// <param name="_packet">Packet.</param>
		public Receive_Rank_Character_BattlePower_All_List(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            // Layout: uint type, own 114-byte entry, ushort count, then count entries of 114
            // bytes.
            uint now = SizeOfHeader;
            uint size = Packet_Encoder.INT_SIZE;

            CharacterType = Packet_Encoder.GetUInt32(size, now, _packet);
            now += size;

            // These all-class entries are 114 bytes, not the 110 used by the per-class lists.
            size = 114;
            MyInfo = new CSPACKET_RANK_CHARACTER_ALL_INFO(Packet_Encoder.GetByte(size, now, _packet));
            now += size;

            size = Packet_Encoder.SHORT_SIZE;
            Count = Packet_Encoder.GetUInt16(size, now, _packet);
            now += size;

            listRank = new List<CSPACKET_RANK_CHARACTER_ALL_INFO>();

			// For example, 5 entries take 5 × 114 = 570 bytes after the count.
			size = 114;
			for (int i = 0; i < Count; i++)
            {
               CSPACKET_RANK_CHARACTER_ALL_INFO value = new CSPACKET_RANK_CHARACTER_ALL_INFO(Packet_Encoder.GetByte(size, now, _packet));
                listRank.Add(value);
                now += size;
            }
        }
    }
}
