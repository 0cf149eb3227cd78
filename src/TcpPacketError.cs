/// <summary>
/// Packet error results where None is zero and so the default.
/// </summary>
public enum TcpPacketError : int
{
	None,
	Fail,
	CreateRoomFail
}
