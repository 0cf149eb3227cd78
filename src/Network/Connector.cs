/*
 * Client side of a text-over-TCP link. Connect resolves the address, where "localhost" becomes the
 * host's first IPv4 address from Listener.GetLocalIP, and starts an asynchronous connect.
 * ConnectCallback then arms the receive loop and raises OnConnect. ReadCallback decodes bytes as
 * UTF-8 into the connection's StateObject, cuts the text at each "<EOF>" marker and raises
 * OnMessage per message; a zero-byte read raises OnClose and closes the socket. Send appends the
 * same marker, and StateObject also carries a growable ring buffer (buf, head, tail) for byte
 * framing.
 */
using System.Collections.Generic;
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Network
{
	public class Connector
	{
		/// <summary>
		/// These events are invoked with no null check, so a handler should be attached before
		/// Connect is called.
		/// </summary>
		public event EventHandler<SocketEventArg> OnConnect;
		public event EventHandler<SocketEventArg> OnClose;
		public event EventHandler<MessageEventArg> OnMessage;

		/// <summary>
		/// Set in Connect as soon as the connect is issued, before it completes; Send, Disconnect
		/// and the close path of ReadCallback all use it.
		/// </summary>
		Socket m_socket;
		public Connector()
		{
		}

        /// <summary>
        /// IPAddress.Parse runs outside the try, so malformed text throws to the caller. A null
        /// from GetLocalIP makes the IPEndPoint constructor throw.
        /// </summary>
        public void Connect(string ip, int port)
        {

            IPAddress ipAddress = null ;
            if (ip == "localhost")
            {
                ipAddress = Listener.GetLocalIP();
            }
            else
            {
                ipAddress = IPAddress.Parse(ip);
            }

            IPEndPoint ipEndPoint = new IPEndPoint(ipAddress, port);
            // Create a TCP/IP socket.  
            Socket client = new Socket(AddressFamily.InterNetwork,
                SocketType.Stream, ProtocolType.Tcp);

            try
            {
                // Connect to the remote endpoint.  
                client.BeginConnect(ipEndPoint, new AsyncCallback(ConnectCallback), client);
                // Assigned only when BeginConnect did not throw, so a failed start leaves the
                // previous socket, or null, in place.
                m_socket = client;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }


        /// <summary>
        /// Runs on a thread-pool thread. When EndConnect fails it logs and returns without raising
        /// any event, so callers learn nothing of the failure.
        /// </summary>
        public void ConnectCallback(IAsyncResult ar)
		{
			// Retrieve the socket from the state object.  
			Socket client = (Socket)ar.AsyncState;

			// Complete the connection.  
			try
			{
				client.EndConnect(ar);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.ToString());
				return;
			}

			// One StateObject per connection holds the receive buffer, the decoder and the pending
			// text. The same instance is passed to every ReadCallback for this socket.
			StateObject desc = new StateObject();
			desc.workSocket = client;
			try
			{
				// The receive is armed before OnConnect is raised, so ReadCallback can already run
				// while the OnConnect handlers execute.
				client.BeginReceive(desc.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReadCallback), desc);
				OnConnect(this, new SocketEventArg(desc));
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.ToString());
			}

		}

		public void ReadCallback(IAsyncResult ar)
		{
			StateObject desc = (StateObject)ar.AsyncState;
			Socket client = desc.workSocket;
            // When the socket is no longer Connected the callback returns without re-arming the
            // receive and without raising OnClose.
            if (client.Connected)
            {
                int read = 0;
                try
                {
                    // If EndReceive throws, read stays 0 and control falls into the close branch
                    // below.
                    read = client.EndReceive(ar);
                }
                catch (Exception e)
                {
                    Console.WriteLine("EndReceive Socket Error : {0}", e.Message);
                }

                if (read > 0)
                {
                    // The Decoder keeps an incomplete multibyte UTF-8 sequence between calls, so a
                    // character split across two reads is finished on the next read.
                    char[] chars = new char[desc.decoder.GetCharCount(desc.buffer, 0, read)];
                    desc.decoder.GetChars(desc.buffer, 0, read, chars, 0);
                    desc.sb.Append(chars);

                    // While more bytes are already queued, the loop reads again before splitting,
                    // so markers are searched only after the socket is drained.
                    if (client.Available > 0)
                    {
                        try
                        {
                            client.BeginReceive(desc.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReadCallback), desc);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("BeginReceive Socket Error : {0}", e.Message);
                        }
                    }
                    else if (desc.sb.Length > 1)
                    {
                        string content = desc.sb.ToString();
                        string splitStr = "<EOF>";
                        // Example: with "hi<EOF>yo<EOF>ab" the loop raises "hi", removes 7
                        // characters (index 2 plus the 5-character marker), then raises "yo". "ab"
                        // stays in sb until a later read completes it.
                        int index = content.IndexOf(splitStr);
                        while (index > -1)
                        {
                            string full_msg = content.Substring(0, index);
                            OnMessage(this, new MessageEventArg(desc, full_msg));
                            desc.sb.Remove(0, index + 5);
                            content = desc.sb.ToString();
                            index = content.IndexOf(splitStr);
                        }
                        try
                        {
                            client.BeginReceive(desc.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReadCallback), desc);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("BeginReceive Socket Error : {0}", e.Message);
                        }
                    }
                }
                else
                {
                    // A zero-byte read means the peer closed its side, or EndReceive failed.
                    // OnClose runs before the socket is closed, so handlers can still see it.
                    OnClose(this, new SocketEventArg(desc));
                    m_socket.Close();
                }
            }
		}
        

        /// <summary>
        /// Each call becomes one message for the peer, because ReadCallback on either side splits
        /// on this marker. m_socket must already have been set by Connect.
        /// </summary>
        public void Send(string data)
        {
            data += "<EOF>";
            // Convert the string data to byte data using UTF-8 encoding.  
            byte[] byteData = Encoding.UTF8.GetBytes(data);

            // Begin sending the data to the remote device. 
            try
            {
                m_socket.BeginSend(byteData, 0, byteData.Length, 0,
                    new AsyncCallback(SendCallback), m_socket);
            }
            catch(Exception e)
            {
                Console.WriteLine("Send Message Error : {0}", e.Message);
            }
        }

        /// <summary>
        /// Completes the send. Errors are only logged, so Send gives no failure to its caller.
        /// </summary>
        private void SendCallback(IAsyncResult ar)
        {
            try
            {
                // Retrieve the socket from the state object.  
                Socket client = (Socket)ar.AsyncState;

                // Complete sending the data to the remote device.  
                client.EndSend(ar);               
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        public void Disconnect()
        {
            m_socket.Close();            
        }

        /// <summary>
        /// Poll with SelectRead is true when data can be read or the connection has closed.
        /// Readable with nothing available therefore means closed, and the method returns false
        /// then, or when Poll throws.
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

    /// <summary>
    /// Identifies the connection, through its StateObject, for connect, accept and close events.
    /// </summary>
    public class SocketEventArg : EventArgs
	{
		public StateObject desc;

		public SocketEventArg(StateObject desc)
		{
			this.desc = desc;
		}
	}

	/// <summary>
	/// Carries one complete message with the "&lt;EOF&gt;" marker already removed, plus the
	/// connection it came from.
	/// </summary>
	public class MessageEventArg : EventArgs
	{
		public StateObject desc;
		public string message;

		public MessageEventArg(StateObject desc, string msg)
		{
			this.desc = desc;
			message = msg;
		}
	}

	/// <summary>
	/// Pairs a connection's StateObject with a raw byte payload.
	/// </summary>
	public class TCPEventArg : EventArgs
	{
		public StateObject desc;
		public byte[] message;

		public TCPEventArg(StateObject desc, byte[] msg)
		{
			this.desc = desc;
			message = msg;
		}
	}

	public class MessageWorldMapEventArg : EventArgs
	{
		public StateObject desc;
		public byte[] data;
		public MessageWorldMapEventArg(StateObject _desc, byte[] _data)
		{
			desc = _desc;
			data = _data;
		}
	}

	public class SuperSocketEventArg : EventArgs
	{
		public SuperSocketEventArg()
		{

		}
	}

	/// <summary>
	/// Carries a byte payload without any connection state.
	/// </summary>
	public class MessageSSocketEventArg : EventArgs
	{
		public byte[] data;
		public MessageSSocketEventArg(byte[] _data)
		{
			data = _data;
		}
	}

	/// <summary>
	/// Per-connection state shared by Connector and Listener. It holds the socket, the raw receive
	/// buffer, the text framing state (sb, decoder) and a ring buffer for byte packets. A
	/// StateObject belongs to one socket and must not be shared between connections.
	/// </summary>
	public class StateObject
	{
		/// <summary>
		/// Key under which Listener stores this object in its dictionary.
		/// </summary>
		public int descriptorKey;
		public Socket workSocket = null;
		/// <summary>
		/// 131072 bytes, 128 KiB; every BeginReceive here fills at most this many bytes.
		/// </summary>
		public const int BufferSize = 131072;
        public byte[] buffer = new byte[BufferSize];

        public StringBuilder sb = new StringBuilder();
        public Decoder decoder = Encoding.UTF8.GetDecoder();

        /// <summary>
        /// Used only by ReplaceBuf, which sizes an emptied ring buffer to twice this value.
        /// </summary>
        public int packetSize;
        /// <summary>
        /// head is the index of the first unread byte and tail is one past the last written byte.
        /// When tail &lt; head the data wraps past the end of buf, and head == tail means empty.
        /// </summary>
        public int head;
        public int tail;
        public byte[] buf = new byte[0];

        public object tag = null;

        public StateObject() { }

        /// <summary>
        /// Example: buf length 10, head 7, tail 3 gives 10 - 7 + 3 = 6 stored bytes (indices 7, 8,
        /// 9, 0, 1, 2).
        /// </summary>
        public int BufLength()
        {
            if (tail < head)
                return buf.Length - head + tail;
            else
                return tail - head;
        }

        /// <summary>
        /// Appends packet at tail, growing buf when the stored bytes plus the packet exceed its
        /// length. Bytes that do not fit before the end wrap to index 0.
        /// </summary>
        public void AddBuf(byte[] packet)        //Packet 붙이기
        {
            if (buf == null)
                Array.Resize(ref buf, packet.Length * 2);

            int bufLen = head <= tail ? tail - head : buf.Length - head + tail;

            // Array.Resize keeps bytes at their old indices. For wrapped data, the front segment
            // is copied behind the old end, and tail is moved past it, wrapping again if it passes
            // the new end.
            if (buf.Length < packet.Length + bufLen)
            {
                int prevLen = buf.Length;
                Array.Resize(ref buf, packet.Length + bufLen * 2);

                if (tail < head)
                {
                    bufLen = prevLen + tail < buf.Length ? buf.Length - prevLen : tail;
                    Buffer.BlockCopy(buf, 0, buf, prevLen, bufLen);

                    int prevTail = tail;
                    tail += prevLen;

                    if (buf.Length < tail)
                    {
                        tail = tail - buf.Length;
                        Buffer.BlockCopy(buf, bufLen, buf, 0, prevTail - bufLen);
                    }
                }
            }

            // Example without growth: length 10, head 5, tail 8, 4-byte packet gives len 2,
            // written to 8 and 9. tail becomes 12 and wraps to 2, and the last 2 bytes go to
            // indices 0 and 1.
            int len = buf.Length < tail + packet.Length ? buf.Length - tail : packet.Length;
            Buffer.BlockCopy(packet, 0, buf, tail, len);

            tail += packet.Length;

            if (buf.Length < tail)
            {
                tail = tail - buf.Length;
                Buffer.BlockCopy(packet, len, buf, 0, tail);
            }
        }

		/// <summary>
		/// Same append as the byte[] overload, but it takes the first read bytes of the receive
		/// buffer, and growth doubles the combined size.
		/// </summary>
		public void AddBuf(int read)        //Packet 붙이기
		{
			byte[] packet = new byte[read];
			Buffer.BlockCopy(buffer, 0, packet, 0, read);

			if (buf == null)
				Array.Resize(ref buf, packet.Length * 2);

			int bufLen = head <= tail ? tail - head : buf.Length - head + tail;

			if (buf.Length < packet.Length + bufLen)
			{
				int prevLen = buf.Length;
				Array.Resize(ref buf, (packet.Length + bufLen) * 2);

				if (tail < head)
				{
					bufLen = prevLen + tail < buf.Length ? tail : buf.Length - prevLen;
					Buffer.BlockCopy(buf, 0, buf, prevLen, bufLen);

					int prevTail = tail;
					tail += prevLen;

					if (buf.Length < tail)
					{
						tail = tail - buf.Length;
						Buffer.BlockCopy(buf, bufLen, buf, 0, tail);
					}
				}
			}

			int len = buf.Length < tail + packet.Length ? buf.Length - tail : packet.Length;
			Buffer.BlockCopy(packet, 0, buf, tail, len);

			tail += packet.Length;

			if (buf.Length < tail)
			{
				tail = tail - buf.Length;
				Buffer.BlockCopy(packet, len, buf, 0, tail);
			}
		}

		/// <summary>
		/// Peeks size bytes from head without moving head. It returns an all-zero array when fewer
		/// than size bytes are stored.
		/// </summary>
		public byte[] GetBuf(int size)      //Buf 가져오기
		{
			byte[] getBuf = new byte[size];
			int len = buf.Length < head + size ? buf.Length - head : size;

			if (tail < head)
			{
				if (tail + buf.Length < head + size)
					return getBuf;
			}
			else
			{
				if (tail < head + size)
					return getBuf;
			}

			// Example: length 10, head 8, tail 4, size 5 gives len 2 (indices 8, 9), then 3 more
			// bytes from index 0.
			Buffer.BlockCopy(buf, head, getBuf, 0, len);

			if (buf.Length < head + size)
				Buffer.BlockCopy(buf, 0, getBuf, len, head + size - buf.Length);

			return getBuf;
		}

		/// <summary>
		/// Peeks like GetBuf(size), but starts startIndex bytes after head. Example: length 10,
		/// head 6, startIndex 5 gives idx 1.
		/// </summary>
		public byte[] GetBuf(int startIndex, int size)      //Buf 가져오기. startIndex에서 size길이만큼 읽어옴
		{
			byte[] getBuf = new byte[size];
			int idx = head + startIndex < buf.Length ? head + startIndex : head + startIndex - buf.Length;
			int len = buf.Length < idx + size ? buf.Length - idx : size;

			if (tail < idx)
			{
				if (buf.Length - idx + tail < size)
					return getBuf;
			}
			else
			{
				if (tail < idx + size)
					return getBuf;
			}


			Buffer.BlockCopy(buf, idx, getBuf, 0, len);

			if (buf.Length < idx + size)
				Buffer.BlockCopy(buf, 0, getBuf, len, size - len);

			return getBuf;
		}

		/// <summary>
		/// Consumes length bytes by advancing head. It does nothing when fewer bytes are stored.
		/// Example: length 10, head 8, tail 2, Remove(3) puts head at 11, which wraps to 1.
		/// </summary>
		public void Remove(int length)      //Packat 지우기
		{
			int prevTail = tail;

			if (tail < head)
				prevTail += buf.Length;

			if (prevTail < head + length)
				return;

			head += length;

			if (buf.Length < head)
				head -= buf.Length;
		}

		/// <summary>
		/// Compacts the ring buffer. Live bytes move to index 0 of a buffer twice their size, or an
		/// empty buffer is cleared and resized to packetSize * 2, which is zero length when
		/// packetSize is 0.
		/// </summary>
		public void ReplaceBuf()            //head ~ tail 까지 남기고 나머지 제거
		{
			if (head == tail)
			{
				Array.Clear(buf, 0, buf.Length);
				if (buf.Length != packetSize * 2)
					Array.Resize(ref buf, packetSize * 2);

				head = 0;
				tail = 0;
				return;
			}
				

			byte[] replaceBuf = head < tail ? new byte[tail - head] : new byte[buf.Length - head + tail];
			int len = head < tail ? tail - head : buf.Length - head;

			// Example: length 10, head 7, tail 3 copies 7..9 then 0..2 into 6 bytes. buf becomes
			// length 12 with head 0 and tail 6.
			Buffer.BlockCopy(buf, head, replaceBuf, 0, len);

			if (tail < head)
				Buffer.BlockCopy(buf, 0, replaceBuf, len, tail);

			Array.Resize(ref buf, replaceBuf.Length * 2);
			Buffer.BlockCopy(replaceBuf, 0, buf, 0, replaceBuf.Length);

			head = 0;
			tail = replaceBuf.Length;
		}

        /// <summary>
        /// Server-side reply on this connection's socket, framed with the same marker as
        /// Connector.Send.
        /// </summary>
        public void Send(string data)
        {
            data += "<EOF>";
            // Convert the string data to byte data using UTF-8 encoding.  
            byte[] byteData = Encoding.UTF8.GetBytes(data);

            // Begin sending the data to the remote device. 
            try
            {
                workSocket.BeginSend(byteData, 0, byteData.Length, 0,
                    new AsyncCallback(SendCallback), workSocket);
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
                // Retrieve the socket from the state object.  
                Socket client = (Socket)ar.AsyncState;

                // Complete sending the data to the remote device.  
                client.EndSend(ar);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        public void Disconnect()
        {
            // Shuts down only the send direction. The peer then sees a zero-byte read while this
            // side can still receive.
            workSocket.Shutdown(SocketShutdown.Send);
        }
    }
}
