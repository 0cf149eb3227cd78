// Stand-in for the game's login server, and for the check-ins of its world-map and chat servers: server ready, version check, the QuickSDK login, the world list, world select (with a wait queue when set), world connect info, the sealed check-ins, check-out and account withdrawal.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CHAT;
using MMO;

namespace GameServer
{
    /// <summary>
    /// Plain rules: an account is made on its first login, keyed on the login's plain token field (the
    /// RSA-sealed part, with the user id, cannot be read: no private key exists). GAMESERVER_CLIENT_VERSION,
    /// when set (e.g. 1.0.0), is the only client version accepted; any other gets result 1850, the game's
    /// refusal. GAMESERVER_WAIT_QUEUE=N puts a world select N places back in a queue that moves one place a
    /// second, behind the players already waiting on this server. A new login of an account that is still
    /// connected ends the older connection (SCI_NEW_LOGIN).
    /// </summary>
    public sealed class Login : IArea
    {
        public const int ResultVersionRefused = 1850;

        /// <summary>The world list: one world, this program.</summary>
        static readonly (int Id, int RealId, string Name)[] s_Worlds = { (1, 1, "Stand-in") };

        // Sealed check-ins announced by a connect info (world connect info, character select or change,
        // region warp), newest last: what to do with the check-in, by channel.
        static readonly List<(Channel Channel, Account Account, Action<Session> Then)> s_Expected = new List<(Channel, Account, Action<Session>)>();

        static readonly Random s_Random = new Random();

        // The world selects waiting in the queue (under Gate).
        static readonly List<Session> s_Waiting = new List<Session>();

        /// <summary>
        /// A sealed check-in of this account is due on the channel (its content cannot be read, so a check-in
        /// on the account's own port is the account's, one on the channel's shared port the newest announced on
        /// the channel: a client that left before checking in leaves its older one behind); then runs with the
        /// session checked in.
        /// </summary>
        public static void ExpectCheckIn(Channel channel, Account account, Action<Session> then)
        {
            s_Expected.RemoveAll(e => e.Channel == channel && e.Account == account);
            s_Expected.Add((channel, account, then));
        }

        /// <summary>Whether a sealed check-in of this account is announced on the channel.</summary>
        public static bool Expects(Channel channel, Account account)
        {
            return s_Expected.Exists(e => e.Channel == channel && e.Account == account);
        }

        public void Register(Router router)
        {
            router.OnConnect(Channel.Login, s => s.Send(WorldMap_SM_Protocol.SM_ACCOUNT_SERVER_READY));
            router.OnConnect(Channel.World, s => s.Send(WorldMap_SM_Protocol.LOBBY_SM_SERVER_READY));
            router.OnConnect(Channel.Chat, s => s.Send(Chat_SM_Protocol.SM_ACCOUNT_READY_TO_CHECK_IN));
            router.On(WorldMap_CM_Protocol.CM_CLIENT_VERSION_CHECK, VersionCheck);
            router.On(WorldMap_CM_Protocol.CM_ACCOUNT_LOGIN_QUICKSDK, LoginQuickSdk);
            router.On(WorldMap_CM_Protocol.CM_WORLD_SELECT, WorldSelect);
            router.On(WorldMap_CM_Protocol.CM_ACCOUNT_WITHDRAWAL, Withdrawal);
            router.On(WorldMap_CM_Protocol.LOBBY_CM_ACCOUNT_CHECKOUT, CheckOut);
            router.On(WorldMap_CM_Protocol.FIELD_CM_ACCOUNT_CHECKOUT, CheckOut);
            router.On(WorldMap_CM_Protocol.CM_SYS_KEEPALIVE, (s, r) => { });
            router.OnSealedCheckIn(Channel.World, (s, r) => CheckIn(s));
            router.OnSealedCheckIn(Channel.Chat, (s, r) => CheckIn(s));
        }

        // Four ints (major, minor, build, revision) back, and the result: 0, or 1850 for a version not accepted.
        static void VersionCheck(Session s, PacketReader r)
        {
            int[] v = { r.I32(), r.I32(), r.I32(), r.I32() };
            string wanted = Environment.GetEnvironmentVariable("GAMESERVER_CLIENT_VERSION");
            bool accepted = string.IsNullOrEmpty(wanted) || Version.TryParse(wanted, out Version w)
                && w.Major == v[0] && w.Minor == v[1] && w.Build == v[2] && w.Revision == v[3];
            s.Send(WorldMap_SM_Protocol.SM_CLIENT_VERSION_CHECK, p =>
            {
                foreach (int part in v)
                    p.I32(part);
                p.U16(accepted ? 0 : ResultVersionRefused);
            });
        }

        // Header, the token in a 513-byte UTF-8 slot, then the sealed channel, user id and product key.
        static void LoginQuickSdk(Session s, PacketReader r)
        {
            string token = r.AFixed(513);
            Account account = State.AccountOf(token);
            foreach (Session old in Server.Sessions(Channel.Login).Concat(Server.Sessions(Channel.World)).Where(o => o != s && o.Account == account))
            {
                old.Send(WorldMap_SM_Protocol.SM_DISCONNECT_INFO, p => p.U8((int)E_DISCONNECTERR_PACKET.SCI_NEW_LOGIN));
                old.EndSending();
            }
            // Its chat connection too (the client leaves it open when it signs out), so the new one is the account's chat.
            foreach (Session oldChat in Server.Sessions(Channel.Chat).Where(o => o.Account == account))
                oldChat.EndSending();
            s.Account = account;
            s_Expected.RemoveAll(e => e.Account == account);
            SendWorldList(s);
        }

        static void SendWorldList(Session s)
        {
            s.Send(WorldMap_SM_Protocol.SM_WORLD_INFOS, p =>
            {
                p.U16(s.Account.LastWorld).U16(s_Worlds.Length);
                foreach (var world in s_Worlds)
                    p.U16(world.Id).U16(world.RealId).WFixed(world.Name, 34).U8(0).U8(0);
                p.U8(1).U8(0);
            });
        }

        static void WorldSelect(Session s, PacketReader r)
        {
            int world = r.U16();
            if (s.Account == null || !s_Worlds.Any(w => w.Id == world))
            {
                s.Send(WorldMap_SM_Protocol.SM_ERROR, p => p.U32(r.Id).U16((int)E_ERR_PACKET.ERR_ACCOUNT_NOTEXIST_LOGININFO));
                return;
            }
            s.Account.LastWorld = world;
            int.TryParse(Environment.GetEnvironmentVariable("GAMESERVER_WAIT_QUEUE"), out int place);
            if (place <= 0)
            {
                SendConnectInfo(s);
                return;
            }
            // Behind the players already waiting on this server.
            s_Waiting.RemoveAll(o => o.Closed);
            place += s_Waiting.Count;
            s_Waiting.Add(s);
            new Thread(() =>
            {
                for (; place > 0 && !s.Closed; place--)
                {
                    lock (Server.Gate)
                        s.Send(WorldMap_SM_Protocol.SM_WAITQUEUE_INFO, p => p.U32(0).U32((uint)place));
                    Thread.Sleep(1000);
                }
                lock (Server.Gate)
                {
                    s_Waiting.Remove(s);
                    if (!s.Closed)
                        SendConnectInfo(s);
                }
            }) { IsBackground = true }.Start();
        }

        // The account, a new token, and the addresses of the web lobby and chat: the account's own world-map and chat ports.
        static void SendConnectInfo(Session s)
        {
            Account account = s.Account;
            account.Token = (ulong)s_Random.NextInt64(1, long.MaxValue);
            ExpectCheckIn(Channel.World, account, WebLobbyCheckedIn);
            ExpectCheckIn(Channel.Chat, account, ChatCheckedIn);
            s.Send(WorldMap_SM_Protocol.SM_WORLD_CONNECT_INFO, p => p
                .U64((ulong)account.Id).U64(account.Token)
                .SockAddr(Server.Address, Server.PortOf(account, Channel.World))
                .SockAddr(Server.Address, Server.PortOf(account, Channel.Chat)));
        }

        static void CheckIn(Session s)
        {
            Account own = Server.AccountOfPort(s);
            int i = s_Expected.FindLastIndex(e => e.Channel == s.Channel && (own == null || e.Account == own));
            if (i < 0)
            {
                Console.WriteLine("  a check-in that no connect info announced: closed");
                s.Close();
                return;
            }
            var expected = s_Expected[i];
            s_Expected.RemoveAt(i);
            s.Account = expected.Account;
            Console.WriteLine("  checked in: account " + s.Account.Id);
            expected.Then(s);
        }

        // The web lobby (character select): check-in result 0; an account with a hero gets its attendance
        // (the client's user data) and its character list pushed, since the select screen opens before this.
        static void WebLobbyCheckedIn(Session s)
        {
            s.Send(WorldMap_SM_Protocol.SM_ACCOUNT_CHECKIN_WEBLOBBY, p => p.U16(0));
            if (s.Account.Heroes.Count > 0)
            {
                s.Send(WorldMap_SM_Protocol.SM_LOGIN_ATTEND_INFO, p => p.U8(0).U16(0).U16(0));
                Characters.SendAccountList(s);
            }
        }

        static void ChatCheckedIn(Session s)
        {
            s.Send(Chat_SM_Protocol.RESPONSE_ACCOUNT_CHECKIN, p => p.U16(0));
        }

        // Leaving a lobby or field server: the hero is no longer in the world on this connection (a channel change's
        // client keeps it: it is ended, and the client's next scene joins again); the lobby's other clients lose it.
        static void CheckOut(Session s, PacketReader r)
        {
            World.LeaveLobby(s);
            if (s.Hero != null && s.Hero.Part<Place>().ChannelChange)
            {
                s.Hero.Part<Place>().ChannelChange = false;
                s.EndSending();
            }
            s.Hero = null;
        }

        // Withdrawal: the account and its heroes are gone; result 0 (the client then signs out).
        static void Withdrawal(Session s, PacketReader r)
        {
            Account account = s.Account;
            if (account == null)
            {
                s.Send(WorldMap_SM_Protocol.SM_ACCOUNT_WITHDRAWAL, p => p.U16((int)E_ERR_PACKET.ERR_ACCOUNT_NOTEXIST_LOGININFO));
                return;
            }
            foreach (Hero h in account.Heroes)
                State.Heroes.Remove(h.Id);
            account.Heroes.Clear();
            State.Accounts.Remove(account.Uid);
            s.Send(WorldMap_SM_Protocol.SM_ACCOUNT_WITHDRAWAL, p => p.U16(0));
        }
    }
}
