/*
 * Decodes the current title, a counted list of 4-byte title ids, then a counted list of condition
 * records. Each condition record's constructor takes its bytes from the shared ref offset.
 */
using System.Collections.Generic;

namespace MMO
{
    /// <summary>
    /// [명령어] INT_TITLE_INFO
    /// [설명] 클라이언트의 타이틀 정보를 보내준다.
    /// </summary>
    /// <since>2018-8-2</since>
    public class Receive_TitleInfo : ReceivePacket
    {
        public uint cur_title;
        public List<uint> listTitles;

        public ushort condition_count;
        public List<CSPACKET_TITLE_CONDITION_INFO> listTitleConditions;

		public Receive_TitleInfo() { }
		public Receive_TitleInfo(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint offset = Packet_Encoder.BASIC_HEADER_SIZE;

            this.cur_title = Packet_Encoder.GetUInt32(ref offset, _packet);

            // Unlike condition_count, this count is not stored; listTitles.Count carries the same
            // number after the loop.
            ushort count = Packet_Encoder.GetUInt16(ref offset, _packet);
            this.listTitles = new List<uint>();
            for(int i = 0; i < count; ++i)
                this.listTitles.Add(Packet_Encoder.GetUInt32(ref offset, _packet));

            // Where the condition count sits depends on the title count; with 3 titles it starts 4
            // + 2 + 12 = 18 bytes past the header.
            this.condition_count = Packet_Encoder.GetUInt16(ref offset, _packet);
            this.listTitleConditions = new List<CSPACKET_TITLE_CONDITION_INFO>();
            for(int i = 0; i < condition_count; ++i)
            {
                this.listTitleConditions.Add(new CSPACKET_TITLE_CONDITION_INFO(ref offset, _packet));
			}
		}
	}// public class Receive_TitleInfo : ReceivePacket
} // namespace MMO
