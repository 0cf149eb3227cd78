/// <summary>
/// Reply of the web request "Contents/JoinGuildNetwork": where the guild chat socket connects.
/// </summary>
public class JoinNetworkAck
{
    public string ipAddress;
    public int port;

    public JoinNetworkAck()
    { }
}

/// <summary>
/// Sent first on the guild chat socket, with the token and user id.
/// </summary>
public class VerifyGuildChatRoomReq : TcpHeader
{
    public string tokenID;
    public string userID;

    public VerifyGuildChatRoomReq()
        : base(TcpCmd.VerifyGuildChatRoomReq)
    {
    }
}

public class VerifyGuildChatRoomAck : TcpHeader
{
    public VerifyGuildChatRoomAck()
        : base(TcpCmd.VerifyGuildChatRoomAck)
    {
    }
}

/// <summary>
/// Leaving the guild chat room (ClientNetwork.LeaveGuildChat).
/// </summary>
public class TcpNetworkLeaveReq : TcpHeader
{
    public string userID;

    public TcpNetworkLeaveReq()
        : base(TcpCmd.NetworkRoomLeaveReq)
    {
    }
}

/// <summary>
/// Keep-alive sent every 10 seconds while a lobby or guild socket is connected.
/// </summary>
public class PingPongReq : TcpHeader
{
    public PingPongReq()
        : base(TcpCmd.PingPong)
    {
    }
}
