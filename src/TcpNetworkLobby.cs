/// <summary>
/// Leave request sending a user id and lobby id, with its ack; both pass their TcpCmd value to the
/// TcpHeader base.
/// </summary>
public class TcpNetworkLobbyLeaveReq : TcpHeader
{
    public string userID;
    public string NetworkLobbyID;

    public TcpNetworkLobbyLeaveReq() 
        : base(TcpCmd.NetworkLobbyLeaveReq)
    {
    }
}
public class TcpNetworkLobbyLeaveAck : TcpHeader
{
    public TcpNetworkLobbyLeaveAck()
         : base(TcpCmd.NetworkLobbyLeaveAck)
    {
    }
}
