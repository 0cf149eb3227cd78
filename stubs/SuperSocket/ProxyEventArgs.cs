// Stand-in for SuperSocket.ClientEngine's ProxyEventArgs: the argument of IProxyConnector.Completed (src/SuperSocket holds the interface; no caller reads a member).
using System;

namespace SuperSocket.ClientEngine
{
    public class ProxyEventArgs : EventArgs
    {
    }
}
