// Stand-in for SuperSocket.ClientEngine's AsyncTcpSession: a TCP client session that connects to one end point, sends bytes and raises events for what it receives.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SuperSocket.ClientEngine
{
    /// <summary>
    /// Connect starts the connection in the background. Connected, DataReceived and Closed are
    /// raised on thread-pool threads, as the socket completes. A failed connection raises Closed.
    /// Closed is raised once per session, also after Close.
    /// </summary>
    public class AsyncTcpSession
    {
        private const int ReceiveBufferSize = 4096;

        private readonly EndPoint m_RemoteEndPoint;
        private readonly object m_SendLock = new object();
        private Socket m_Socket;
        private int m_Closed;

        public event EventHandler Connected;
        public event EventHandler Closed;
        public event EventHandler<DataEventArgs> DataReceived;

        public bool IsConnected { get; private set; }

        public AsyncTcpSession(EndPoint remoteEndPoint)
        {
            m_RemoteEndPoint = remoteEndPoint;
        }

        public void Connect()
        {
            m_Socket = new Socket(m_RemoteEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            Run(m_Socket);
        }

        private async void Run(Socket socket)
        {
            try
            {
                await socket.ConnectAsync(m_RemoteEndPoint);
            }
            catch (Exception)
            {
                OnClosed();
                return;
            }

            IsConnected = true;
            if (Connected != null)
                Connected(this, EventArgs.Empty);

            byte[] buffer = new byte[ReceiveBufferSize];
            while (true)
            {
                int length;
                try
                {
                    length = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), SocketFlags.None);
                }
                catch (Exception)
                {
                    length = 0;
                }

                if (length <= 0)
                    break;

                if (DataReceived != null)
                    DataReceived(this, new DataEventArgs { Data = buffer, Offset = 0, Length = length });
            }

            OnClosed();
        }

        public void Send(byte[] data, int offset, int length)
        {
            Socket socket = m_Socket;
            if (!IsConnected || socket == null)
                return;

            try
            {
                lock (m_SendLock)
                {
                    while (length > 0)
                    {
                        int sent = socket.Send(data, offset, length, SocketFlags.None);
                        offset += sent;
                        length -= sent;
                    }
                }
            }
            catch (Exception)
            {
                Close();
            }
        }

        /// <summary>
        /// Closes the socket; the receive loop then ends and raises Closed.
        /// </summary>
        public void Close()
        {
            Socket socket = m_Socket;
            IsConnected = false;
            if (socket == null)
                return;

            try
            {
                socket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception)
            {
            }
            socket.Close();
        }

        private void OnClosed()
        {
            IsConnected = false;
            if (Interlocked.Exchange(ref m_Closed, 1) != 0)
                return;

            if (m_Socket != null)
                m_Socket.Close();

            if (Closed != null)
                Closed(this, EventArgs.Empty);
        }
    }
}
