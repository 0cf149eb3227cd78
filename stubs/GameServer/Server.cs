// Stand-in for the game's servers (patch, login/world-map and chat), which are not rebuilt: a plain program that answers each request with the reply that the client's handler reads, built from the request and a small per-run state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using CHAT;
using MMO;

namespace GameServer
{
    /// <summary>Which of the program's servers a connection came to.</summary>
    public enum Channel
    {
        Login,
        World,
        Chat,
    }

    /// <summary>An area's handlers (Login.cs, Characters.cs, World.cs ...): found by the core at start and registered once.</summary>
    public interface IArea
    {
        void Register(Router router);
    }

    /// <summary>The handlers by request id, and what to do when a client connects to a channel.</summary>
    public sealed class Router
    {
        internal readonly Dictionary<uint, Action<Session, PacketReader>> world = new Dictionary<uint, Action<Session, PacketReader>>();
        internal readonly Dictionary<uint, Action<Session, PacketReader>> chat = new Dictionary<uint, Action<Session, PacketReader>>();
        internal readonly Dictionary<Channel, Action<Session>> connect = new Dictionary<Channel, Action<Session>>();
        internal readonly Dictionary<Channel, Action<Session>> close = new Dictionary<Channel, Action<Session>>();
        internal readonly Dictionary<Channel, Action<Session, PacketReader>> sealedCheckIn = new Dictionary<Channel, Action<Session, PacketReader>>();

        /// <summary>A request of the login and world-map servers (one protocol on both).</summary>
        public void On(WorldMap_CM_Protocol id, Action<Session, PacketReader> handler)
        {
            if (world.ContainsKey((uint)id))
                throw new InvalidOperationException("two handlers for " + id);
            world[(uint)id] = handler;
        }

        /// <summary>A request of the chat server.</summary>
        public void OnChat(Chat_CM_Protocol id, Action<Session, PacketReader> handler)
        {
            if (chat.ContainsKey((uint)id))
                throw new InvalidOperationException("two handlers for " + id);
            chat[(uint)id] = handler;
        }

        /// <summary>
        /// A check-in that the client seals whole, header and all, with the game's RSA public key: a 4-byte
        /// size, then one cipher block, no clear id. No private key exists, so it is known by its size on a
        /// channel and its content is not read.
        /// </summary>
        public void OnSealedCheckIn(Channel channel, Action<Session, PacketReader> handler)
        {
            if (sealedCheckIn.ContainsKey(channel))
                throw new InvalidOperationException("two sealed check-in handlers on " + channel);
            sealedCheckIn[channel] = handler;
        }

        public void OnConnect(Channel channel, Action<Session> handler)
        {
            connect[channel] = connect.TryGetValue(channel, out Action<Session> before) ? before + handler : handler;
        }

        public void OnClose(Channel channel, Action<Session> handler)
        {
            close[channel] = close.TryGetValue(channel, out Action<Session> before) ? before + handler : handler;
        }
    }

    /// <summary>One client connection: its channel, the account and hero it stands for, and its sends.</summary>
    public sealed class Session
    {
        static int s_NextId;

        readonly TcpClient client;
        readonly NetworkStream stream;
        readonly object sendLock = new object();

        public readonly int Id = Interlocked.Increment(ref s_NextId);
        public readonly Channel Channel;
        public Account Account;
        public Hero Hero;
        public bool Closed { get; private set; }

        internal Session(TcpClient client, Channel channel)
        {
            this.client = client;
            stream = client.GetStream();
            Channel = channel;
            Port = ((IPEndPoint)client.Client.LocalEndPoint).Port;
        }

        /// <summary>The port that the connection came to: a channel's own, or one of an account's (Server.PortOf).</summary>
        public readonly int Port;

        public void Send(WorldMap_SM_Protocol id, Action<PacketWriter> body = null)
        {
            Send((uint)id, id.ToString(), body);
        }

        public void Send(Chat_SM_Protocol id, Action<PacketWriter> body = null)
        {
            Send((uint)id, id.ToString(), body);
        }

        void Send(uint id, string name, Action<PacketWriter> body)
        {
            PacketWriter w = new PacketWriter();
            body?.Invoke(w);
            byte[] frame = w.Frame(id);
            Server.Log(this, "->", name, id, frame.Length);
            lock (sendLock)
            {
                if (Closed)
                    return;
                try
                {
                    stream.Write(frame, 0, frame.Length);
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                    Close();
                }
            }
        }

        public void Close()
        {
            Closed = true;
            client.Close();
        }

        /// <summary>Ends the sending side only: the peer reads what was sent, then the end, and closes; then so does
        /// this session (a close with the peer's packets unread would reset the connection, and the peer could lose
        /// the last packets).</summary>
        public void EndSending()
        {
            lock (sendLock)
            {
                if (Closed)
                    return;
                try
                {
                    client.Client.Shutdown(SocketShutdown.Send);
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
                {
                }
            }
        }

        internal void Run(Router router)
        {
            lock (Server.Gate)
            {
                Server.Add(this);
                if (router.connect.TryGetValue(Channel, out Action<Session> onConnect))
                    onConnect(this);
            }
            try
            {
                while (!Closed)
                {
                    byte[] frame = ReadFrame();
                    if (frame == null)
                        break;
                    uint id = BitConverter.ToUInt32(frame, 4);
                    Dictionary<uint, Action<Session, PacketReader>> handlers = Channel == Channel.Chat ? router.chat : router.world;
                    string name = Channel == Channel.Chat ? ((Chat_CM_Protocol)id).ToString() : ((WorldMap_CM_Protocol)id).ToString();
                    Action<Session, PacketReader> handler = null;
                    if (frame.Length == Server.SealedSize && !handlers.ContainsKey(id) && router.sealedCheckIn.TryGetValue(Channel, out handler))
                    {
                        name = "sealed check-in";
                        id = 0;
                    }
                    Server.Log(this, "<-", name, id, frame.Length);
                    if (id != 0 && !handlers.TryGetValue(id, out handler))
                    {
                        Server.Log(this, "  ", "no handler for " + name, id, frame.Length);
                        continue;
                    }
                    lock (Server.Gate)
                    {
                        try
                        {
                            handler(this, new PacketReader(frame));
                        }
                        catch (Exception e) when (!(e is ThreadAbortException))
                        {
                            Console.WriteLine("  handler of " + name + " failed: " + e);
                        }
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException)
            {
            }
            Close();
            lock (Server.Gate)
            {
                Server.Remove(this);
                if (router.close.TryGetValue(Channel, out Action<Session> onClose))
                    onClose(this);
            }
            Console.WriteLine("[" + Channel + " #" + Id + "] closed");
        }

        // A frame: a 4-byte little-endian length that counts the header, a 4-byte id, the body.
        byte[] ReadFrame()
        {
            byte[] head = ReadExactly(4);
            if (head == null)
                return null;
            int size = BitConverter.ToInt32(head, 0);
            if (size < 8)
                throw new IOException("bad frame size " + size);
            byte[] rest = ReadExactly(size - 4);
            if (rest == null)
                return null;
            byte[] frame = new byte[size];
            head.CopyTo(frame, 0);
            rest.CopyTo(frame, 4);
            return frame;
        }

        byte[] ReadExactly(int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                    return null;
                read += n;
            }
            return buffer;
        }
    }

    public static class Server
    {
        /// <summary>This machine: the only address the program serves and names.</summary>
        public const string Address = "127.0.0.1";
        public const int PatchPort = 15000;
        public const int LoginPort = 40051;
        public const int ChatPort = 40052;
        /// <summary>The world-map (lobby and field) server that a world connect info, a character select or a region warp names.</summary>
        public const int WorldPort = 40053;

        /// <summary>The size of a sealed check-in: its 4-byte size, then one block of the game's RSA key.</summary>
        public static readonly int SealedSize = 4 + Network.NetUtil.LoadKey(Network.NetUtil.GetPublicKey()).KeySize / 8;

        /// <summary>Handlers run one at a time under this lock, so the per-run state needs no other.</summary>
        public static readonly object Gate = new object();

        static readonly List<Session> s_Sessions = new List<Session>();

        /// <summary>The open connections of a channel (under Gate).</summary>
        public static IEnumerable<Session> Sessions(Channel channel)
        {
            return s_Sessions.Where(s => s.Channel == channel && !s.Closed).ToList();
        }

        internal static void Add(Session s)
        {
            s_Sessions.Add(s);
        }

        internal static void Remove(Session s)
        {
            s_Sessions.Remove(s);
        }

        internal static void Log(Session s, string way, string name, uint id, int size)
        {
            Console.WriteLine("[" + s.Channel + " #" + s.Id + "] " + way + " " + name + " (0x" + id.ToString("X") + ") " + size + " bytes");
        }

        public static int Main(string[] args)
        {
            Console.WriteLine("Stand-in for the game's patch, login/world-map and chat servers (not the real servers): " + Address +
                " ports " + PatchPort + " (patch, HTTP), " + LoginPort + " (login), " + WorldPort + " (world map), " + ChatPort + " (chat)");
            Start();
            Console.WriteLine("Ready. Ctrl+C stops.");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        static bool s_Started;
        static Router s_Router;
        // The ports of each account's own world-map and chat listeners, and the account each port is for.
        static readonly Dictionary<(Account, Channel), int> s_OwnPorts = new Dictionary<(Account, Channel), int>();
        static readonly Dictionary<int, Account> s_PortAccounts = new Dictionary<int, Account>();

        /// <summary>
        /// The account's own port on the channel (opened on first use, under Gate): an address sent to the account names it, so
        /// that a sealed check-in, which cannot be read, is known by where it arrives.
        /// </summary>
        public static int PortOf(Account account, Channel channel)
        {
            if (!s_OwnPorts.TryGetValue((account, channel), out int port))
            {
                s_OwnPorts[(account, channel)] = port = Listen(channel, 0);
                s_PortAccounts[port] = account;
            }
            return port;
        }

        /// <summary>The account whose own port the session came to; null on a channel's shared port.</summary>
        public static Account AccountOfPort(Session s)
        {
            return s_PortAccounts.TryGetValue(s.Port, out Account account) ? account : null;
        }

        /// <summary>Registers every area's handlers and starts the listeners on their threads (once a process; the tests start it too).</summary>
        public static void Start()
        {
            if (s_Started)
                return;
            s_Started = true;
            Router router = s_Router = new Router();
            foreach (Type t in typeof(Server).Assembly.GetTypes().Where(t => typeof(IArea).IsAssignableFrom(t) && !t.IsAbstract).OrderBy(t => t.Name))
                ((IArea)Activator.CreateInstance(t)).Register(router);

            Patch.Start(PatchPort);
            foreach (KeyValuePair<Channel, int> listen in new Dictionary<Channel, int> { { Channel.Login, LoginPort }, { Channel.World, WorldPort }, { Channel.Chat, ChatPort } })
                Listen(listen.Key, listen.Value);
        }

        // A listener of the channel on the port (0: one that the system picks), on its thread; the port it listens on.
        static int Listen(Channel channel, int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Parse(Address), port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    client.NoDelay = true;
                    Session session = new Session(client, channel);
                    Console.WriteLine("[" + channel + " #" + session.Id + "] connected");
                    new Thread(() => session.Run(s_Router)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }
    }
}
