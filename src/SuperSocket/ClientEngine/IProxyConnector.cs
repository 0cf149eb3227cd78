using System;
using System.Net;

namespace SuperSocket.ClientEngine
{
    /// <summary>
    /// Proxy connector interface
    /// </summary>
    public interface IProxyConnector
    {
        /// <summary>
        /// Connects the specified remote endpoint.
        /// </summary>
        /// <param name="remoteEndPoint">The remote endpoint.</param>
        void Connect(EndPoint remoteEndPoint);

        /// <summary>
        /// Occurs after connected.
        /// </summary>
        event EventHandler<ProxyEventArgs> Completed;
    }
}
