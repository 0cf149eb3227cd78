using System.Net.Sockets;

namespace SuperSocket.ClientEngine
{
    /// <summary>
    /// Represents the callback for connecting a host
    /// </summary>
    public delegate void ConnectedCallback(Socket socket, object state, SocketAsyncEventArgs e);
}
