/*
 * Connects a TCP client socket asynchronously, receives a byte stream and splits it into
 * length-prefixed frames, and sends raw packets. Connect starts BeginConnect, ConnectCallback
 * completes it, starts the receive loop and raises OnConnect, and ReadCallback hands each chunk to
 * Read and then re-arms the receive. Read and Read_Utile assemble frames in curPacket using fields
 * that persist between callbacks, so a frame split across several receives is still joined. Each
 * finished frame, header included, goes out through OnMessage. A zero-byte receive or a bad header
 * length raises OnClose and closes the socket.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Network
{
    public class ChatConnector
    {
        /// <summary>
        /// Assigned in Connect as soon as BeginConnect is accepted, so it is non-null before the
        /// connection completes; Disconnect closes it but leaves the reference set.
        /// </summary>
        Socket m_socket;

        /// <summary>
        /// Frame assembly buffer; its length is the largest frame size Read accepts. Being static,
        /// the same array is shared by every ChatConnector instance.
        /// </summary>
        static byte[] curPacket = new byte[(1024 * 64)];

        /// <summary>
        /// Total frame length taken from the header, header bytes included.
        /// </summary>
        int messageSize = 0;
        /// <summary>
        /// Bytes of the current frame gathered so far; it carries over between receives.
        /// </summary>
        int currentPacketPosition = 0;
        /// <summary>
        /// Value of currentPacketPosition at which the current phase ends: HEADERSIZE while reading
        /// the header, then messageSize while reading the body.
        /// </summary>
        int positionToRead = 4;
        /// <summary>
        /// Bytes of the current receive not yet copied into curPacket; Read_Utile decrements it.
        /// </summary>
        int remainBytes;
        public readonly int HEADERSIZE = 4;

        public ChatConnector() { }
        public event EventHandler<SocketEventArg> OnConnect;
        public event EventHandler<SocketEventArg> OnClose;
        public event EventHandler<MessageWorldMapEventArg> OnMessage;

        public bool IsConnected(){
            return m_socket.Connected;
        }

        public bool IsSocketValid(){
            if (m_socket == null) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 지정된 IP 주소, port 번호를 가진 네트워크 소켓을 새로 생성하여 m_socket에 지정한다.
        /// </summary>
        public void Connect(string ip, int port)
        {
            bool bIsValid = true;
            IPAddress ipAddress = null;

            // "localhost" is resolved through Listener.GetLocalIP rather than parsed.
            if (ip == "localhost")
            {
                ipAddress = Listener.GetLocalIP();
            }
            else
            {
                // When parsing fails, the else branch below passes the text to the host-name
                // overload of BeginConnect.
                bIsValid = IPAddress.TryParse(ip, out ipAddress);
            }

            Socket sender = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                if(bIsValid)
                {
                    try
                    {
                        IPEndPoint remoteEp = new IPEndPoint(ipAddress, port);

                        // Connect to the remote endpoint.  
                        IAsyncResult result = sender.BeginConnect(remoteEp, new AsyncCallback(ConnectCallback), sender);
                        // Set before the connect finishes, so IsConnected may return false until
                        // ConnectCallback has run.
                        m_socket = sender;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.ToString());
                    }
                }
                else
                {
                    try
                    {
                        IAsyncResult result = sender.BeginConnect(ip, port, new AsyncCallback(ConnectCallback), sender);
                        m_socket = sender;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.ToString());
                    }                    
                }            
            }
            catch (ObjectDisposedException e)
            {
                Console.WriteLine(e.ToString());
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        public void ConnectCallback(IAsyncResult ar)
        {
            Socket sck = (Socket)ar.AsyncState;

            try
            {
                // A failed connect throws here, and the early return means no receive loop is
                // started and OnConnect is not raised.
                sck.EndConnect(ar);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                return;
            }

            StateObject state = new StateObject();
            state.workSocket = sck;

            try
            {
                // The receive is posted before OnConnect fires, so incoming data is not missed
                // while handlers run.
                sck.BeginReceive(state.buffer, 0, 131072, 0, new AsyncCallback(ReadCallback), state);
                OnConnect(this, new SocketEventArg(state));
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        public void ReadCallback(IAsyncResult ar)
        {
            StateObject state = (StateObject)ar.AsyncState;
            Socket sck = state.workSocket;

            // If the socket is no longer connected, nothing is re-armed and the receive loop stops
            // quietly.
            if (sck.Connected)
            {
                int bytesRead = 0;
                try
                {
                    bytesRead = sck.EndReceive(ar);
                }
                catch (Exception e)
                {
                    Console.WriteLine("EndReceive Socket Error : {0}", e.Message);
                    ClearBuffer();
                    return;
                }

                if (bytesRead > 0)
                {
                    // The chunk is parsed before BeginReceive is posted again, so state.buffer is
                    // not overwritten during parsing.
                    Read(state, bytesRead);

                    try
                    {
                        sck.BeginReceive(state.buffer, 0, 131072, 0, new AsyncCallback(ReadCallback), state);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("BeginReceive Socket Error : {0}", e.Message);
                    }
                }
                else
                {
                    // A zero-byte read means the peer has closed the connection, so any partial
                    // frame is discarded.
                    ClearBuffer();
                    OnClose(this, new SocketEventArg(state));
                    m_socket.Close();
                }
            }
        }

        /// <summary>
        /// 메시지를 보낸다.
        /// </summary>
        public void Send(Byte[] packet)
        {
            try
            {
                // The whole packet is queued in one call, and the socket is passed as the state
                // that SendCallback reads back.
                m_socket.BeginSend(packet, 0, packet.Length, 0, new AsyncCallback(SendCallback), m_socket);
            }
            catch (Exception e)
            {
                Console.WriteLine("Send Message Error : {0}", e.Message);
            }
        }

        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                Socket client = (Socket)ar.AsyncState;
                int bytesSent = client.EndSend(ar);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        public void Disconnect()
        {
            if (m_socket != null)
            {
                m_socket.Close();
            }
        }

        //! socket 유효 확인 함수
        public static bool IsConnectedSocket(Socket client_socket)
        {
            bool connect_value = false;

            try
            {
                // A socket that polls readable but has no bytes available has been closed by the
                // peer. Any exception also leaves the result false.
                connect_value = !(client_socket.Poll(1, SelectMode.SelectRead) && client_socket.Available == 0);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }

            return connect_value;
        }

        /// <summary>
        /// Example with a header value of 10: a 6-byte receive completes the 4-byte header and
        /// copies 2 body bytes, then stops. A later 4-byte receive completes the frame and raises
        /// OnMessage with all 10 bytes.
        /// </summary>
        public void Read(StateObject state, int readByteSize)
        {
            remainBytes = readByteSize;

            int srcPosition = 0;

            while (remainBytes > 0)
            {
                bool bDataRead = false;
                // Header phase; it is skipped when an earlier call has already finished the
                // header, so only the body continues.
                if (currentPacketPosition < HEADERSIZE)
                {
                    positionToRead = HEADERSIZE;

                    bDataRead = Read_Utile(state.buffer, ref srcPosition);
                    if (!bDataRead)
                    {
                        // Breaking here keeps the partial header in curPacket for the next
                        // receive.
                        break;
                    }

                    messageSize = GetBodySize();
                    // The length must cover at least the header and fit in curPacket; otherwise
                    // the connection is dropped.
                    if (messageSize < HEADERSIZE || messageSize > curPacket.Length)
                    {
                        ClearBuffer();
                        remainBytes = 0;
                        OnClose(this, new SocketEventArg(state));
                        state.workSocket.Close();
                        return;
                    }
                    // The body target is the whole frame length, because currentPacketPosition
                    // counts from the first header byte.
                    positionToRead = messageSize;          //! Body = Length(size)
                }

                // If the header finished exactly as the chunk ran out, zero bytes are copied and
                // this returns false, unless messageSize equals HEADERSIZE.
                bDataRead = Read_Utile(state.buffer, ref srcPosition);


                if (bDataRead)
                {
                    //! Excute command
                    byte[] destArray = new Byte[messageSize];
                    // The copy starts at index 0, so subscribers receive the header bytes as well.
                    System.Array.Copy(curPacket, 0, destArray, 0, messageSize);

                    OnMessage(this, new MessageWorldMapEventArg(state, destArray));
                    int t = ClientNetwork.Instance.m_byteQueue.Count;

                    // Resets the assembly state so that any bytes left in this chunk start a new
                    // frame on the next loop pass.
                    ClearBuffer();
                }
            }
        }

        /// <summary>
        /// Copies the smaller of what the phase still needs and what the chunk still holds, then
        /// advances both positions. It returns true only when positionToRead has been reached.
        /// </summary>
        bool Read_Utile(byte[] buffer, ref int srcPosition)
        {
            if (currentPacketPosition >= buffer.Length)
                return false;

            int len = positionToRead - currentPacketPosition;
            if (remainBytes < len)
                len = remainBytes;

            System.Array.Copy(buffer, srcPosition, curPacket, currentPacketPosition, len);

            srcPosition += len;
            currentPacketPosition += len;
            remainBytes -= len;

            if (currentPacketPosition < positionToRead)
                return false;

            return true;
        }

        /// <summary>
        /// Zeroes the whole assembly buffer, not just the used part, and resets both counters;
        /// positionToRead is reset on the next header read.
        /// </summary>
        void ClearBuffer()
        {
            System.Array.Clear(curPacket, 0, curPacket.Length);
            currentPacketPosition = 0;
            messageSize = 0;
        }

        int GetBodySize()
        {
            // HEADERSIZE is an int, so this type is always Int32 and the length is read from the
            // first four bytes in the machine's byte order.
            Type HEADERSIZE = this.HEADERSIZE.GetType();
            if (HEADERSIZE.Equals(typeof(Int16)))
            {
                return BitConverter.ToInt16(curPacket, 0);
            }
            else
            {
                return BitConverter.ToInt32(curPacket, 0);
            }
        }
    }
}
