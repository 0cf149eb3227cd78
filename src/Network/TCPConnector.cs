/*
 * A raw-socket TCP client that exchanges length-prefixed packets. Each packet starts with a 4-byte
 * size that counts the header plus the body. Connect starts an asynchronous connect, and
 * ConnectCallback then starts a receive loop with a StateObject. ReadCallback gathers bytes in
 * that StateObject, cuts whole packets out of it and raises OnMessage for each, then posts the
 * next receive. Sends are asynchronous, except CallSend, which sends one framed request and blocks
 * for the reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Net;
using System.Net.Sockets;

namespace Network
{
    public class TCPConnector
    {
        private Socket m_socket;

        /// <summary>
        /// Size of the length prefix. The prefix value includes these 4 bytes, so a 2-byte body is
        /// sent with a prefix of 6.
        /// </summary>
        public const int HEADERSIZE = 4;

        public event EventHandler<SocketEventArg> OnConnect;
        public event EventHandler<SocketEventArg> OnClose;
        public event EventHandler<MessageWorldMapEventArg> OnMessage;

        public TCPConnector() {}

        /// <summary>
        /// A return of true only means the connect attempt started. Whether it succeeded is
        /// reported later by ConnectCallback through OnConnect or OnClose.
        /// </summary>
        public bool Connect(string ip, int port)
        {
            IPAddress _addr = null;
            if (ip == "localhost")
                _addr = Listener.GetLocalIP();
            else
                _addr = IPAddress.Parse(ip);

            IPEndPoint remoteEP = new IPEndPoint(_addr, port);

            // Create a TCP/IP socket.
            Socket sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            try
            {
                // Connect Async
                IAsyncResult _result = sock.BeginConnect(remoteEP, new AsyncCallback(ConnectCallback), sock);
                // m_socket is the socket that Send, CallSend, Disconnect and the close paths in
                // ReadCallback act on.
                m_socket = sock;

                return true;
            }
            catch (Exception _e)
            {
                Console.WriteLine(_e.ToString());
            }

            return false;
        }

        // Connect socket to an async target.
        public void ConnectCallback(IAsyncResult ar)
        {
            // Retrieve the Socket from the state object.
            Socket client = (Socket)ar.AsyncState;

            // Complete the connection.
            try
            {
                client.EndConnect(ar);

                StateObject state = new StateObject();
                state.workSocket = client;

                // Posts the first receive of up to 131072 bytes into state.buffer before OnConnect
                // is raised. The same StateObject is then reused by every later ReadCallback.
                client.BeginReceive(state.buffer, 0, 131072, 0, new AsyncCallback(ReadCallback), state);

                OnConnect(this, new SocketEventArg(state));
            }
            catch (Exception e)
            {
                LogMgr.Log(LogEnum.Default, "ConnectCallback error : {0}", e.Message);

                // OnClose is raised and the socket closed only when the connect failed. If the
                // socket is connected, the failure came after EndConnect and the socket is left
                // open.
                if (false == client.Connected)
                {
                    StateObject _state = new StateObject();
                    _state.workSocket = client;

                    if (OnClose != null)
                        OnClose(this, new SocketEventArg(_state));
                    client.Close();
                }
            }
        }

        // Read Async.
        public void ReadCallback(IAsyncResult ar)
        {
            StateObject state = (StateObject)ar.AsyncState;
            Socket client = (Socket)state.workSocket;

            // Runs before EndReceive. A socket that polls readable with zero bytes available is
            // treated as closed by the peer.
            bool _isConn = IsConnectedSocket(client);
            if (false == _isConn)
            {
                OnClose(this, new SocketEventArg(state));
                m_socket.Close();
                return;
            }

            int bytesRead = 0;
            try
            {
                bytesRead = client.EndReceive(ar);
            }
            catch (Exception e)
            {
                Console.WriteLine("EndReceive Socket Error : {0}", e.Message);
                OnClose(this, new SocketEventArg(state));
                m_socket.Close();
                return;
            }

            // A count of zero means the peer shut down the connection, which goes to the close
            // branch at the end.
            if (bytesRead > 0)
            {
                int _sizeIndex = 2;
                // On the first read, state.buf is created at twice the size of that read.
                if (state.buf == null)
                    Array.Resize(ref state.buf, bytesRead * _sizeIndex);

                state.AddBuf(bytesRead);

                // While the socket still has unread data, the next receive is posted without
                // parsing. Packets are cut out only once the pending bytes are drained.
                if (0 < client.Available)
                {
                    try
                    {
                        client.BeginReceive(state.buffer, 0, 131072, 0, new AsyncCallback(ReadCallback), state);
                    }
                    catch (Exception e)
                    {
                        CommonMethod.Debug(e.Message);
                    }
                }
                else
                {
                    while (true)
                    {
                        if (1 < state.BufLength())
                        {
                            // A new packet size is read only when no packet is in progress
                            // (packetSize 0) and more than HEADERSIZE bytes are buffered.
                            if (0 == state.packetSize && HEADERSIZE < state.BufLength())
                            {
                                state.packetSize = GetBodySize(state.GetBuf(HEADERSIZE));

                                // A size below 4 cannot hold even the header, so the stream is
                                // treated as broken and the connection closed.
                                if (state.packetSize < HEADERSIZE)
                                {
                                    OnClose(this, new SocketEventArg(state));
                                    m_socket.Close();
                                    return;
                                }
                            }

                            if (0 < state.packetSize)
                            {
                                if (state.BufLength() >= state.packetSize)
                                {
                                    // The packet handed to OnMessage includes its 4-byte header.
                                    // For example, with 10 bytes buffered and a prefix of 6, bytes
                                    // 0 to 5 go out and 4 remain for the next pass of the loop.
                                    byte[] _packetByte = state.GetBuf(0, state.packetSize);

                                    OnMessage(client, new MessageWorldMapEventArg(state, _packetByte));

                                    state.Remove(state.packetSize);
                                    // Resetting to 0 lets the next pass read a fresh header. The
                                    // loop breaks once the buffer holds less than a whole packet;
                                    // the remainder waits for more data.
                                    state.packetSize = 0;
                                }
                                else
                                    break;
                            }
                            else
                                break;
                        }
                        else
                            break;
                    }

                    try
                    {
                        // Receive Async
                        client.BeginReceive(state.buffer, 0, 131072, 0, new AsyncCallback(ReadCallback), state);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("BeginReceive Socket Error : {0}", e.Message);
                    }
                }
            }
            else
            {
                OnClose(this, new SocketEventArg(state));
                m_socket.Close();
            }
        }

        private int GetBodySize(byte[] header)
        {
            int _size = 0;
            // HEADERSIZE is an int constant, so its type is always Int32, and the prefix is always
            // decoded with ToInt32 in the machine's byte order.
            Type _headerType = HEADERSIZE.GetType();

            if (_headerType.Equals(typeof(System.Int16)))
                _size = BitConverter.ToInt16(header, 0);
            else
                _size = BitConverter.ToInt32(header, 0);

            return _size;
        }
        
        public void Send(string data)
        {
            byte[] byteMsg = Encoding.UTF8.GetBytes(data);
            // The prefix is the body length plus HEADERSIZE, written with BitConverter in machine
            // byte order to match GetBodySize.
            byte[] byteHeader = BitConverter.GetBytes(byteMsg.Length + HEADERSIZE);
            byte[] _sendByte = new byte[byteHeader.Length + byteMsg.Length] ;

            Array.Copy(byteHeader, 0, _sendByte, 0, byteHeader.Length);
            Array.Copy(byteMsg, 0, _sendByte, byteHeader.Length, byteMsg.Length);

            try
            {
                // Send Async.
                m_socket.BeginSend(_sendByte, 0, _sendByte.Length, 0, new AsyncCallback(SendCallback), m_socket);
            }
            catch (Exception _e)
            {
                Console.WriteLine("Send Message Error : {0}", _e.Message);
            }
        }

        /// <summary>
        /// Sends the bytes exactly as given, with no length prefix added.
        /// </summary>
        public void Send(byte[] data)
        {
            if (m_socket.Connected == false)
                return;

            try
            {
                // Send Async.
                m_socket.BeginSend(data, 0, data.Length, 0, new AsyncCallback(SendCallback), m_socket);
            }
            catch (Exception _e)
            {
                Console.WriteLine("Send Message Error : {0}", _e.Message);
            }
        }

        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                // Retrieve the Socket from the state object.
                Socket _socket = (Socket)ar.AsyncState;

                _socket.EndSend(ar);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// Frames data the same way as Send(string), then does one blocking send and one blocking
        /// receive on the same socket. It returns the 4096-byte receive buffer as is, without
        /// trimming it to the received count. It returns null if the socket is not connected or
        /// either call throws.
        /// </summary>
        public byte[] CallSend(byte[] data)
        {
            if (m_socket.Connected == false)
                return null;

            byte[] byteHeader = BitConverter.GetBytes(data.Length + HEADERSIZE);
            byte[] _sendByte = new byte[byteHeader.Length + data.Length];

            Array.Copy(byteHeader, 0, _sendByte, 0, byteHeader.Length);
            Array.Copy(data, 0, _sendByte, byteHeader.Length, data.Length);

            byte[] _recvbytes = new byte[4096];

            try
            {
                int _retLen = m_socket.Send(_sendByte);

                int _rcvLen = m_socket.Receive(_recvbytes);
                
                return _recvbytes;
            }
            catch (Exception e)
            {
                LogMgr.Log(LogEnum.Default, "Send Message Error : {0}", e.Message);
            }

            return null;
        }

        public bool IsConnected()
        {
            return m_socket.Connected;
        }

        public void Disconnect()
        {
            m_socket.Close();
        }

        public static bool IsConnectedSocket(Socket client_socket)
        {
            bool result = false;

            try
            {
                if (null != client_socket)
                {
                    // Poll waits 1 microsecond. The socket counts as connected unless it is
                    // readable with no bytes available. A null socket, or an exception from Poll,
                    // gives false.
                    result = !(client_socket.Poll(1, SelectMode.SelectRead) && client_socket.Available == 0);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }

            return result;
        }
    }
}
