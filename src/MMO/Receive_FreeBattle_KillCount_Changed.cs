
/*
 * Reads a single 42-byte user record directly after the basic header, the same record size used
 * for each entry of the all-user-info packet.
 */
namespace MMO
{
	public class Receive_FreeBattle_KillCount_Changed : ReceivePacket
	{
		public CSPACKET_FREEBATTLE_USER_INFO m_sInfo;	//사용자 정보

		public Receive_FreeBattle_KillCount_Changed() { }
		public Receive_FreeBattle_KillCount_Changed(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint offset = Packet_Encoder.BASIC_HEADER_SIZE;
			uint size = 0;

			size = 42;
			m_sInfo = new CSPACKET_FREEBATTLE_USER_INFO(Packet_Encoder.GetByte(size, offset, _packet));
			offset += size;
		}
	}//public class Receive_FreeBattle_KillCount_Changed : ReceivePacket
}//namespace MMO
