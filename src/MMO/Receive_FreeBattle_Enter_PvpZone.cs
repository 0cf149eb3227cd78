
namespace MMO
{
	//난투전 타일 밟으면 알림
	public class Receive_FreeBattle_Enter_PvpZone : ReceivePacket
	{
		public Receive_FreeBattle_Enter_PvpZone() { }
		/// <summary>
		/// Header-only notice; the message itself is the event, so there is no body to parse.
		/// </summary>
		public Receive_FreeBattle_Enter_PvpZone(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
		}
	}//public class Receive_FreeBattle_Enter_PvpZone : ReceivePacket
}//namespace MMO
