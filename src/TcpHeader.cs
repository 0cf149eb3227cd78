/// <summary>
/// Head of every JSON message of the lobby and guild chat sockets (Network/Connector).
/// ClientNetwork.ProcessInput reads a message as TcpHeader first and picks its type by cmd.
/// The parameterless constructor lets LitJson build it.
/// </summary>
public class TcpHeader
{
    public TcpCmd cmd;

    public TcpHeader()
    {
    }

    public TcpHeader(TcpCmd _cmd)
    {
        cmd = _cmd;
    }
}
