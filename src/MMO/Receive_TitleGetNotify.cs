using System.Collections.Generic;

namespace MMO
{
    /// <summary>
    /// [명령어] INT_TITLE_INFO
    /// [설명] 클라이언트의 타이틀 정보를 보내준다.
    /// </summary>
    /// <since>2018-8-2</since>
    public class Receive_TitleGetNotify : ReceivePacket
    {
        public List<uint> listTitles;

        public Receive_TitleGetNotify() { }
		public Receive_TitleGetNotify(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint offset = Packet_Encoder.BASIC_HEADER_SIZE;

            // The 2-byte count is followed by 4-byte title ids; a count of 0 gives an empty list.
            ushort count = Packet_Encoder.GetUInt16(ref offset, _packet);
            this.listTitles = new List<uint>();
            for(int i = 0; i < count; ++i)
                this.listTitles.Add(Packet_Encoder.GetUInt32(ref offset, _packet));
		}
	}// public class Receive_TitleGetNotify : ReceivePacket
} // namespace MMO
