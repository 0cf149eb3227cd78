
/*
 * Reads two 4-byte values after the header: the inherited objectID first, then title_id. Both
 * reads pass offset by ref, so the second continues where the first stopped.
 */
namespace MMO
{
    /// <summary>
    /// [설명] 오브젝트의 타이틀 변경 결과
    /// </summary>
    public class Receive_TitleChange : ReceivePacket
    {
        public uint title_id;

        public Receive_TitleChange() { }
		public Receive_TitleChange(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint offset = Packet_Encoder.BASIC_HEADER_SIZE;

			this.objectID = Packet_Encoder.GetUInt32(ref offset, _packet);
            this.title_id = Packet_Encoder.GetUInt32(ref offset, _packet);
		}
	}
} // namespace MMO
