
/*
 * Reads one flag byte directly after the basic header into isEventTime, and nothing else in the
 * packet is looked at.
 */
namespace MMO
{
	//자유 전투  2~15 분 사이에 사용하는 패킷
	public class Receive_FreeBattle_EventTime : ReceivePacket
	{
		public bool isEventTime;

		public Receive_FreeBattle_EventTime() { }
        public Receive_FreeBattle_EventTime(WorldMap_SM_Protocol protocol, byte[] packet) : base(protocol, packet)
		{
			uint offset = Packet_Encoder.BASIC_HEADER_SIZE;
			uint size = 1;
            isEventTime = Packet_Encoder.GetBool(size, offset, packet);
		}
    }
}//namespace MMO
