using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// The test side of a game server on this machine's loopback: it takes the client's connection,
    /// sends it frames and reads the frames the client sends (4-byte length with the header, 4-byte id).
    /// One listener serves the whole run, since the packet manager keeps the first login address.
    /// </summary>
    public sealed class FakeGameServer
    {
        public static readonly FakeGameServer Shared = new FakeGameServer();

        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        Task<TcpClient> pending;
        public int Port { get; }

        FakeGameServer()
        {
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        /// <summary>Runs engine frames until the client connects; the connection, or null after the timeout.</summary>
        public NetworkStream AcceptWhileRunning(int timeoutMs = 5000)
        {
            // An accept that timed out stays pending and takes the next connection.
            if (pending == null)
                pending = listener.AcceptTcpClientAsync();
            Task<TcpClient> accept = pending;
            RunUntil(() => accept.IsCompleted, timeoutMs);
            if (!accept.IsCompleted)
                return null;
            pending = null;
            NetworkStream stream = accept.Result.GetStream();
            stream.ReadTimeout = timeoutMs;
            return stream;
        }

        public static void Send(NetworkStream stream, byte[] frame)
        {
            stream.Write(frame, 0, frame.Length);
        }

        /// <summary>Runs engine frames until a whole frame from the client is read; its bytes.</summary>
        public static byte[] ReadFrameWhileRunning(NetworkStream stream, int timeoutMs = 5000)
        {
            Task<byte[]> read = Task.Run(() => ReadFrame(stream));
            RunUntil(() => read.IsCompleted, timeoutMs);
            return read.IsCompleted ? read.Result : null;
        }

        static byte[] ReadFrame(NetworkStream stream)
        {
            byte[] head = ReadExactly(stream, 4);
            int size = BitConverter.ToInt32(head, 0);
            byte[] frame = new byte[size];
            head.CopyTo(frame, 0);
            ReadExactly(stream, size - 4).CopyTo(frame, 4);
            return frame;
        }

        static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                    throw new EndOfStreamException();
                read += n;
            }
            return buffer;
        }

        public static void RunUntil(Func<bool> done, int timeoutMs)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (!done() && DateTime.UtcNow < end)
            {
                EngineLoop.Frame(1f / 30f);
                Thread.Sleep(5);
            }
        }
    }
}
