/*
 * Connects to a host over TCP, keeps one asynchronous receive running on the socket, and splits
 * the incoming byte stream into length-prefixed frames. Connect starts the connect and waits up to
 * a second. ConnectCallback posts the first BeginReceive and raises OnConnect, and each
 * ReadCallback passes the received bytes to Read before posting the next receive. Read rebuilds
 * frames in the static curPacket using currentPacketPosition, positionToRead and remainBytes,
 * which persist between calls, so a frame split across receives is finished by a later call. Each
 * whole frame is raised through OnMessage; a zero-byte read or an out-of-range length raises
 * OnClose and closes the socket.
 */
#define ENABLE_LOGS2

using System;
using System.Net;
using System.Net.Sockets;

namespace Network
{
    public class WorldMapConnector
    {
        /// <summary>
        /// Length of every receive (131072 bytes) and also the largest frame length Read accepts.
        /// </summary>
        public const int RECEIVED_PACKET_BUFFER_SIZE = 1024 * 128;
        /// <summary>
        /// Static, so every instance shares this one reassembly buffer.
        /// </summary>
        private static byte[] curPacket = new byte[RECEIVED_PACKET_BUFFER_SIZE];

        Socket m_socket;
        /// <summary>
        /// Total frame length taken from the header, counting the header's own 4 bytes; ClearBuffer
        /// resets it to 0.
        /// </summary>
        int messageSize;

        /// <summary>
        /// How many bytes of the current frame are already in curPacket; a nonzero value carries a
        /// partial frame over to the next receive.
        /// </summary>
        private int currentPacketPosition = 0;

        public readonly int HEADERSIZE = 4; // int type 4byte size

        public event EventHandler<SocketEventArg> OnConnect;
        public event EventHandler<SocketEventArg> OnClose;
        public event EventHandler<MessageWorldMapEventArg> OnMessage;

        /// <summary>
        /// Fill level Read_Utile copies up to: HEADERSIZE while the header is read, then
        /// messageSize for the rest of the frame.
        /// </summary>
        private int positionToRead;
        /// <summary>
        /// Bytes of the current receive that Read_Utile has not yet consumed.
        /// </summary>
        private int remainBytes;

        public bool IsConnected()
        {
            // m_socket is null until Connect runs, so check IsSocketValid first.
            return m_socket.Connected;
        }

        public bool IsSocketValid()
        {
            return m_socket != null;
        }

        public string connectIp = string.Empty;
        public int connectPort = -1;

        public void Connect(string ip, int port)
        {
            // Stays true for "localhost"; otherwise it is true only when the text parses as an
            // address, so host names take the string-based BeginConnect below.
            bool bIsIPV4 = true;
            IPAddress ip_address = null;
            if (ip == "localhost")
                ip_address = Listener.GetLocalIP();
            else
                bIsIPV4 = IPAddress.TryParse(ip, out ip_address);

            var client_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                if (bIsIPV4 == true)
                {
                    IPEndPoint remoteEndPoint = new IPEndPoint(ip_address, port);
                    try
                    {

                        IAsyncResult result = client_socket.BeginConnect(remoteEndPoint, new AsyncCallback(ConnectCallback), client_socket);
                        m_socket = client_socket;
                        connectIp = ip;
                        connectPort = port;
                        // Blocks the caller for at most 1000 ms; a timeout does not cancel the
                        // connect, and ConnectCallback still runs whenever it completes.
                        result.AsyncWaitHandle.WaitOne(1000);

                        if (m_socket.Connected == false)
                        {
                            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Server_connect_not1"));
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.ToString());
                        CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Server_connect_not1"));
                    }
                }
                else
                {
                    try
                    {
                        // The string overload resolves the host name itself.
                        IAsyncResult result = client_socket.BeginConnect(ip, port, new AsyncCallback(ConnectCallback), client_socket);
                        m_socket = client_socket;
                        connectIp = ip;
                        connectPort = port;
                        result.AsyncWaitHandle.WaitOne(1000);

                        if (m_socket.Connected == false)
                        {
                            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Server_connect_not1"));
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.ToString());
                        CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Server_connect_not1"));
                    }
                }
            }
            catch (ObjectDisposedException e)
            {
                Console.WriteLine(e.ToString());
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Server_connect_not2"));
            }
        }

        public void ConnectCallback(IAsyncResult ar)
        {
            Socket client = (Socket)ar.AsyncState;
            // EndConnect throws when the connect failed. The failure is logged and no receive is
            // posted.
            try
            {
                client.EndConnect(ar);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                LogMgr.Log(LogEnum.Default, e.ToString());
                return;
            }

            // Carries the socket and the receive buffer through the whole chain of ReadCallback
            // calls.
            StateObject state = new StateObject();
            state.workSocket = client;

            try
            {
                client.BeginReceive(state.buffer, 0, WorldMapConnector.RECEIVED_PACKET_BUFFER_SIZE, 0, new AsyncCallback(ReadCallback), state);

                // Raised only after the first receive is posted; with no subscriber the call
                // throws NullReferenceException, which is logged below.
                OnConnect(this, new SocketEventArg(state));
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                LogMgr.Log(LogEnum.Default, e.ToString());
            }
        }

        public void ReadCallback(IAsyncResult ar)
        {
            StateObject state = (StateObject)ar.AsyncState;
            Socket client = state.workSocket;

            // When this is false nothing reposts the receive, so the chain stops here.
            if (client.Connected == true)
            {
                int bytesRead;
                try
                {
                    bytesRead = client.EndReceive(ar);
                }
                catch (Exception e)
                {
                    Console.WriteLine("EndReceive Socket Error : {0}", e.Message);
                    LogMgr.Log(LogEnum.Default, "Read Fail");
                    // Drops any partly assembled frame.
                    ClearBuffer();
                    return;
                }

                if (bytesRead > 0)
                {
                    // Read consumes all of bytesRead before the next BeginReceive, which
                    // overwrites state.buffer from offset 0.
                    Read(state, bytesRead);

                    try
                    {
                        client.BeginReceive(state.buffer, 0, WorldMapConnector.RECEIVED_PACKET_BUFFER_SIZE, 0, new AsyncCallback(ReadCallback), state);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("BeginReceive Socket Error : {0}", e.Message);
                        LogMgr.Log(LogEnum.Default, "Read Fail");
                    }
                }
                else
                {
                    // A zero-byte read means the peer closed the connection.
                    ClearBuffer();
                    OnClose(this, new SocketEventArg(state));
                    m_socket.Close();
                    LogMgr.Log(LogEnum.Default, "Socket Closed");
                }
            }
            else
            {
                LogMgr.Log(LogEnum.Default, "Socket Not Connected");
            }
        }

        /// <summary>
        /// Sends the bytes as given, with no length prefix added; true only means the send was
        /// started, since completion errors are just logged in SendCallback.
        /// </summary>
        public bool Send(byte[] packet)
        {
            try
            {
                m_socket.BeginSend(packet, 0, packet.Length, 0, new AsyncCallback(SendCallback), m_socket);
            }
            catch (Exception e)
            {
                LogMgr.Log(LogEnum.Default, e.Message);
                return false;
            }
            return true;
        }

        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                Socket client = (Socket)ar.AsyncState;
                int bytesSend = client.EndSend(ar);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                LogMgr.Log(LogEnum.Default, e.ToString());
            }
        }

        // Disconnect from the host
        public void Disconnect()
        {
            LogMgr.Log(LogEnum.Default, "Disconnected");
            m_socket.Close();
        }

        /// <summary>
        /// Only logs the three poll states; the result is always true.
        /// </summary>
        public bool TESTIsConnectedSocket()
        {
            try
            {
                if ((m_socket.Poll(1, SelectMode.SelectWrite) == true))
                {
                    LogMgr.Log(LogEnum.Default, "This Socket is writable.");
                }

                if ((m_socket.Poll(1, SelectMode.SelectRead) == true))
                {
                    LogMgr.Log(LogEnum.Default, "This Socket is readable.");
                }

                if ((m_socket.Poll(1, SelectMode.SelectError) == true))
                {
                    LogMgr.Log(LogEnum.Default, "This Socket has an error.");
                }
            }
            catch (Exception ex)
            {
                LogMgr.Log(LogEnum.Default, "TESTIsConnectedSocket() Error - " + ex.Message);
            }

            return true;
        }

        /// <summary>
        /// Returns true while the socket still looks open, despite the variable name, and false if
        /// Poll throws.
        /// </summary>
        public static bool IsConnectedSocket(Socket client_socket)
        {
            bool isClosed = false;
            try
            {
                bool poll_value = client_socket.Poll(1, SelectMode.SelectRead);
                // A readable socket with 0 bytes available means the peer closed or reset.
                // Example: poll true and Available 0 gives false; poll false gives true.
                isClosed = !(poll_value && client_socket.Available == 0);

                if (isClosed == false)
                {
                    LogMgr.Log(LogEnum.Default, string.Format("Send Messege Fail. Socket Available = {0}", client_socket.Available));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                LogMgr.Log(LogEnum.Default, string.Format("Send Messege Fail = {0}", e.ToString()));
            }

            return isClosed;
        }

        /// <summary>
        /// Example: a 10-byte receive whose header says 8. Four bytes fill the header and
        /// messageSize becomes 8, four more finish the frame, and OnMessage fires. The last 2 bytes
        /// start the next header at currentPacketPosition 2, and the next call continues from
        /// there.
        /// </summary>
        public void Read(StateObject state, int readByteSize)
        {

            remainBytes = readByteSize;
            int srcPosition = 0;

            while (remainBytes > 0)
            {
                bool checkReceived = false;

                // Skipped when a body is being resumed, because positionToRead still holds
                // messageSize from the earlier call.
                if (currentPacketPosition < HEADERSIZE)
                {
                    positionToRead = HEADERSIZE;

                    checkReceived = Read_Utile(state.buffer, ref srcPosition);

                    if (checkReceived == false)
                        return;

                    messageSize = GetBodySize();

                    // Accepts lengths from 4 through 131072; anything else drops the connection.
                    if (messageSize < HEADERSIZE || messageSize > RECEIVED_PACKET_BUFFER_SIZE)
                    {
                        LogMgr.Log(LogEnum.Default, string.Format("Invalid Packet Size = {0}", messageSize));
                        ClearBuffer();
                        remainBytes = 0;
                        OnClose(this, new SocketEventArg(state));
                        state.workSocket.Close();
                        return;
                    }

                    positionToRead = messageSize;
                }

                // When messageSize equals HEADERSIZE the copy is empty and this returns true at
                // once, giving a header-only frame.
                checkReceived = Read_Utile(state.buffer, ref srcPosition);

                if (checkReceived == true)
                {
                    // Copied because ClearBuffer wipes curPacket for the next frame; the copy
                    // includes the header bytes.
                    byte[] temp = new byte[messageSize];
                    Array.Copy(curPacket, 0, temp, 0, messageSize);

                    OnMessage(this, new MessageWorldMapEventArg(state, temp));

                    int inQueueMsgCount = ClientNetwork.Instance.m_byteQueue.Count;

                    ClearBuffer();
                }
            }
        }

        /// <summary>
        /// Copies min(positionToRead - currentPacketPosition, remainBytes) bytes and advances both
        /// positions; returns true only once positionToRead is reached.
        /// </summary>
        private bool Read_Utile(byte[] buffer, ref int srcPosition)
        {
            if (currentPacketPosition >= buffer.Length)
            {
                // error
                return false;
            }

            int readSize = positionToRead - currentPacketPosition;


            if (remainBytes < readSize)
                readSize = remainBytes;

            System.Array.Copy(buffer, srcPosition, curPacket, currentPacketPosition, readSize);

            srcPosition = srcPosition + readSize;
            currentPacketPosition = currentPacketPosition + readSize;

            remainBytes = remainBytes - readSize;

            if (currentPacketPosition < positionToRead)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Zeroes all 128 KiB after every frame; positionToRead is not reset because Read sets it
        /// again before using it.
        /// </summary>
        void ClearBuffer()
        {
            System.Array.Clear(curPacket, 0, curPacket.Length);

            currentPacketPosition = 0;
            messageSize = 0;
        }

        /// <summary>
        /// HEADERSIZE is an int, so the Int32 branch is taken; BitConverter reads it in the host's
        /// byte order.
        /// </summary>
        int GetBodySize()
        {
            Type headerType = HEADERSIZE.GetType();

            if (headerType.Equals(typeof(short)))
                return System.BitConverter.ToInt16(curPacket, 0);
            else
                return System.BitConverter.ToInt32(curPacket, 0);
        }
    }
}
