/*
 * Server side of the same text protocol. Listen binds and starts an accept loop. Each
 * AcceptCallback registers the client's StateObject under a new integer key, arms its receive,
 * re-arms the accept and raises OnAccept. ReadCallback splits text on "<EOF>" exactly as Connector
 * does. A zero-byte read or any error raises OnClose, closes the socket and drops the entry.
 * Callbacks run on thread-pool threads, so dictionary changes are made under a lock.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Network
{
    public class Listener
    {
        public static string LastError = null;
        /// <summary>
        /// Signalled after every accepted connection.
        /// </summary>
        public static ManualResetEvent allDone = new ManualResetEvent(false);
        public event EventHandler<SocketEventArg> OnAccept;
        public event EventHandler<SocketEventArg> OnClose;
        public event EventHandler<MessageEventArg> OnMessage;

        Socket listener = null;
        string m_ipAddress;
        Dictionary<int, StateObject> m_descriptors = new Dictionary<int, StateObject>();
        /// <summary>
        /// Keys start at 1000 and only increase under the lock, so a key is never reused within one
        /// Listener.
        /// </summary>
        int m_keyGenerator = 1000;

        public Listener()
        {
        }

        /// <summary>
        /// Returns the first IPv4 address that DNS reports for this machine's name, or null if
        /// there is none. It is not necessarily the loopback address.
        /// </summary>
        public static IPAddress GetLocalIP()
        {
            IPAddress[] host_address = Dns.GetHostAddresses(Dns.GetHostName());

            foreach (var ip in host_address)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    return ip;
                }
            }
            return null;
        }

        /// <summary>
        /// Dictionary.Values is a live view read without the lock, so it reflects later accepts and
        /// closes.
        /// </summary>
        public ICollection<StateObject> Descriptors
        {
            get
            {
                return m_descriptors.Values;
            }
        }

        public string IP
        {
            get
            {
                return m_ipAddress;
            }
        }

        public bool Listen(int port)
        {
            return Listen("localhost", port);
        }

        /// <summary>
        /// Binds with a backlog of 100 and returns false when binding or listening fails. A
        /// malformed ip throws from Parse to the caller, and IP is set only on success.
        /// </summary>
        public bool Listen(string ip, int port)
        {
            IPAddress ipAddress = null;
            if (ip == "localhost")
            {
                ipAddress = GetLocalIP();
            }
            else
            {
                ipAddress = IPAddress.Parse(ip);
            }

            IPEndPoint ipEndPoint = new IPEndPoint(ipAddress, port);

            listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                listener.Bind(ipEndPoint);
                listener.Listen(100);
                listener.BeginAccept(new AsyncCallback(AcceptCallback), listener);
                m_ipAddress = ipAddress.ToString();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }

            return true;
        }

        public void AcceptCallback(IAsyncResult ar)
        {
            try
            {
                Socket listener = (Socket)ar.AsyncState;
                Socket client = listener.EndAccept(ar);
                allDone.Set();

                StateObject desc = new StateObject();
                desc.workSocket = client;
                lock (m_descriptors)
                {
                    desc.descriptorKey = m_keyGenerator;
                    m_descriptors.Add(m_keyGenerator, desc);
                    m_keyGenerator++;
                }
                // The receive is armed before OnAccept is raised, so messages may arrive while the
                // handlers run.
                client.BeginReceive(desc.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReadCallback), desc);

                listener.BeginAccept(new AsyncCallback(AcceptCallback), listener);

              
                OnAccept(this, new SocketEventArg(desc));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        public void ReadCallback(IAsyncResult ar)
        {
            string content = string.Empty;
            StateObject desc = (StateObject)ar.AsyncState;
            Socket handler = desc.workSocket;
            int read = 0;

            try
            {
                read = handler.EndReceive(ar);

                if (read > 0)
                {

                    char[] chars = new char[desc.decoder.GetCharCount(desc.buffer, 0, read)];
                    desc.decoder.GetChars(desc.buffer, 0, read, chars, 0);
                    desc.sb.Append(chars);
                    content = desc.sb.ToString();
                    // 자리 찾기 및 메세지 분리
                    string splitStr = "<EOF>";
                    int index = content.IndexOf(splitStr);
                    while (index > -1)
                    {
                        string full_msg = content.Substring(0, index);
                        MessageEventArg arg = new MessageEventArg(desc, full_msg);
                        // The text is trimmed before OnMessage is raised, so a handler already
                        // sees sb without this message.
                        desc.sb.Remove(0, index + 5);
                        OnMessage(this, arg);
                        content = desc.sb.ToString();
                        index = content.IndexOf(splitStr);
                    }

                    // 접속 중일 때
                    if (handler.Connected == true)
                        handler.BeginReceive(desc.buffer, 0, desc.buffer.Length, 0, new AsyncCallback(ReadCallback), desc);
                    // 끊겼을 때
                    else
                    { 
                        return;
                    }
                      
                }
                else
                {
                    // The sender passed here is the StateObject, not the Listener.
                    OnClose(desc, new SocketEventArg(desc));
                    desc.workSocket.Close();
                    lock (m_descriptors)
                    {
                        m_descriptors.Remove(desc.descriptorKey);
                    }
                }
            }
            catch (Exception e)
            {
                // Reached on any exception in the try, including one thrown by an OnMessage
                // handler, so a failing handler closes that client.
                OnClose(desc, new SocketEventArg(desc));
                desc.workSocket.Close();
                lock (m_descriptors)
                {
                    m_descriptors.Remove(desc.descriptorKey);
                }
                Console.WriteLine("Read Message Error : {0}", e.Message);
            }
            
        }
        /// <summary>
        /// Same test as Connector.IsConnectedSocket: false when the socket has closed or Poll
        /// throws.
        /// </summary>
        public static bool IsConnectedSocket(Socket client_socket) // client socket must be connected
        {
            bool ret = false;
            try
            {
                ret = !(client_socket.Poll(1, SelectMode.SelectRead) && client_socket.Available == 0);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }

            return ret;
        }
    }
}
