// Stand-in for the game server's party service: parties in memory, made by matching, invites and the party board, and run by hand-over, kick, leave, summon and the party portal's answer; each member's client hears what passed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MMO;

namespace GameServer
{
    /// <summary>A party of this run.</summary>
    public sealed class PartyRecord
    {
        public long Id;
        public Hero Master;
        public readonly List<Hero> Members = new List<Hero>();
        /// <summary>Open to matching players (made by a match request, until it is full or halted).</summary>
        public bool Matching;
        /// <summary>The party board's post (up to 10 characters), or null.</summary>
        public string BoardTitle;
        public bool Field;
        /// <summary>The party portal the master took: a member who accepts goes through it; null when none.</summary>
        public Action<Session> Follow;
    }

    /// <summary>A hero's part of the party state.</summary>
    public sealed class PartyMember
    {
        public PartyRecord Party;
        /// <summary>Invites waiting for this hero's answer: key to the inviting hero.</summary>
        public readonly Dictionary<uint, Hero> Invites = new Dictionary<uint, Hero>();
    }

    public sealed class Party : IArea
    {
        public const int MaxMembers = 4;

        public static readonly List<PartyRecord> Parties = new List<PartyRecord>();
        static uint s_NextInvite;

        static PartyMember Of(Hero h)
        {
            return h.Part<PartyMember>();
        }

        /// <summary>The object id a hero has in the lobby and the field (its hero id, as the world-map area names players).</summary>
        public static uint ObjectId(Hero h)
        {
            return (uint)h.Id;
        }

        static Hero ByObjectId(uint id)
        {
            return State.Heroes.Values.FirstOrDefault(h => ObjectId(h) == id);
        }

        public void Register(Router router)
        {
            Chat.PartyMembers = h => Of(h).Party?.Members.Where(m => m != h) ?? Enumerable.Empty<Hero>();

            // The party panel's way back to the town (UI_Party_mmo.SendLobbyAccept): the field's check-out, then its connection
            // closed with no warp announced; the check-in that follows is the town lobby's (at its start), for the account's hero (as the
            // single mode's return takes it). The lobby scene made that connection itself and asks nothing after its
            // check-in, so the check-in's result is followed by the lobby's info, as LOBBY_CM_LOBBYINFO answers it.
            router.OnClose(Channel.World, s =>
            {
                Account account = s.Account;
                if (account == null || account.Heroes.Count == 0 || s.Hero != null || !World.InField(s) || Login.Expects(Channel.World, account))
                    return;
                Login.ExpectCheckIn(Channel.World, account, back =>
                {
                    Hero h = back.Hero = account.Heroes[0];
                    Place place = h.Part<Place>();
                    place.Region = World.TownRegion;
                    place.Scene = World.TownScene;
                    h.X = World.TownX;
                    h.Z = World.TownZ;
                    back.Send(WorldMap_SM_Protocol.LOBBY_SM_ACCOUNT_CHECKIN, p => p.U16(0));
                    byte[] info = new byte[8];
                    BitConverter.GetBytes(info.Length).CopyTo(info, 0);
                    BitConverter.GetBytes((uint)WorldMap_CM_Protocol.LOBBY_CM_LOBBYINFO).CopyTo(info, 4);
                    router.world[(uint)WorldMap_CM_Protocol.LOBBY_CM_LOBBYINFO](back, new PacketReader(info));
                });
            });

            // Each scene's entry clears the client's party panel (UI_Party_mmo.Enable_SceneChange), and the client asks for nothing:
            // a hero whose party holds others gets it again after each lobby's info and field's entry (a party dropped to the hero
            // alone is no party to the client).
            router.world.TryGetValue((uint)WorldMap_CM_Protocol.LOBBY_CM_LOBBYINFO, out Action<Session, PacketReader> lobbyInfo);
            router.world[(uint)WorldMap_CM_Protocol.LOBBY_CM_LOBBYINFO] = (s, r) =>
            {
                lobbyInfo?.Invoke(s, r);
                SendInfo(s, WorldMap_SM_Protocol.LOBBY_SM_PARTYINFO);
            };
            World.FieldEntered += s => SendInfo(s, WorldMap_SM_Protocol.FIELD_SM_PARTYINFO);

            foreach (WorldMap_CM_Protocol id in new[] { WorldMap_CM_Protocol.LOBBY_CM_REQUEST_PARTY_MATCH, WorldMap_CM_Protocol.FIELD_CM_REQUEST_PARTY_MATCH })
                router.On(id, (s, r) =>
                {
                    bool field = r.Id == (uint)WorldMap_CM_Protocol.FIELD_CM_REQUEST_PARTY_MATCH;
                    if (Of(s.Hero).Party != null)
                    {
                        Of(s.Hero).Party.Matching = true;
                        return;
                    }
                    // The plainest match: an open party that seeks players takes the hero, else the hero opens one.
                    PartyRecord p = Parties.FirstOrDefault(x => x.Matching && x.Field == field && x.Members.Count < MaxMembers);
                    if (p == null)
                    {
                        p = New(s.Hero, field);
                        p.Matching = true;
                    }
                    Enter(p, s.Hero);
                    if (p.Members.Count >= MaxMembers)
                        p.Matching = false;
                });
            foreach (WorldMap_CM_Protocol id in new[] { WorldMap_CM_Protocol.LOBBY_CM_PARTY_HALT, WorldMap_CM_Protocol.FIELD_CM_PARTY_HALT })
                router.On(id, (s, r) =>
                {
                    // The client clears its own view; a party of the hero alone closes with the search.
                    PartyRecord p = Of(s.Hero).Party;
                    if (p == null)
                        return;
                    p.Matching = false;
                    if (p.Members.Count == 1)
                        Leave(p, s.Hero, 0);
                });
            foreach (WorldMap_CM_Protocol id in new[] { WorldMap_CM_Protocol.LOBBY_CM_PARTY_LEAVE, WorldMap_CM_Protocol.FIELD_CM_PARTY_LEAVE })
                router.On(id, (s, r) =>
                {
                    PartyRecord p = Of(s.Hero).Party;
                    if (p != null)
                        Leave(p, s.Hero, (byte)ePARTYLEAVE_TYPE.LEAVE);
                });
            foreach (WorldMap_CM_Protocol id in new[] { WorldMap_CM_Protocol.LOBBY_CM_PARTY_DEPORT, WorldMap_CM_Protocol.FIELD_CM_PARTY_DEPORT })
                router.On(id, (s, r) =>
                {
                    PartyRecord p = Of(s.Hero).Party;
                    long key = (long)r.U64();
                    Hero h = p?.Members.FirstOrDefault(m => m.Id == key);
                    if (h == null || p.Master != s.Hero || h == s.Hero)
                        return;
                    Leave(p, h, (byte)ePARTYLEAVE_TYPE.REJECT);
                });
            foreach (WorldMap_CM_Protocol id in new[] { WorldMap_CM_Protocol.LOBBY_CM_PARTY_DELEGATE, WorldMap_CM_Protocol.FIELD_CM_PARTY_DELEGATE })
                router.On(id, (s, r) =>
                {
                    PartyRecord p = Of(s.Hero).Party;
                    long key = (long)r.U64();
                    Hero h = p?.Members.FirstOrDefault(m => m.Id == key);
                    if (h == null || p.Master != s.Hero)
                        return;
                    p.Master = h;
                    foreach (Session m in Sessions(p))
                        m.Send(World.InField(m) ? WorldMap_SM_Protocol.FIELD_SM_PARTY_DELEGATE : WorldMap_SM_Protocol.LOBBY_SM_PARTY_DELEGATE, w => w.U64((ulong)h.Id));
                });

            // Invites: by object id (a player in sight) or by nickname (anywhere); the answer goes back to the inviter.
            foreach (WorldMap_CM_Protocol id in new[] { WorldMap_CM_Protocol.LOBBY_CM_PARTY_INVITE_INSERVER, WorldMap_CM_Protocol.FIELD_CM_PARTY_INVITE_INSERVER })
                router.On(id, (s, r) =>
                {
                    bool lobby = r.Id == (uint)WorldMap_CM_Protocol.LOBBY_CM_PARTY_INVITE_INSERVER;
                    Hero h = ByObjectId(r.U32());
                    Session to = h == null ? null : State.SessionOf(h);
                    if (to == null || h == s.Hero)
                        return;
                    to.Send(lobby ? WorldMap_SM_Protocol.LOBBY_SM_PARTY_INVITE_INSERVER : WorldMap_SM_Protocol.FIELD_SM_PARTY_INVITE_INSERVER, w => w.U32(ObjectId(s.Hero)));
                });
            foreach (WorldMap_CM_Protocol id in new[] { WorldMap_CM_Protocol.LOBBY_CM_PARTY_INVITEREPLY_INSERVER, WorldMap_CM_Protocol.FIELD_CM_PARTY_INVITEREPLY_INSERVER })
                router.On(id, (s, r) =>
                {
                    bool lobby = r.Id == (uint)WorldMap_CM_Protocol.LOBBY_CM_PARTY_INVITEREPLY_INSERVER;
                    Hero inviter = ByObjectId(r.U32());
                    ushort reply = r.U16();
                    if (inviter == null)
                        return;
                    // The answer is taken (the party joined) before the inviter hears it, whether or not the inviter is still on.
                    ushort result = Accept(inviter, s.Hero, reply, !lobby);
                    State.SessionOf(inviter)?.Send(lobby ? WorldMap_SM_Protocol.LOBBY_SM_PARTY_INVITEREPLY_INSERVER : WorldMap_SM_Protocol.FIELD_SM_PARTY_INVITEREPLY_INSERVER,
                        w => w.U32(ObjectId(s.Hero)).U16(result));
                });
            foreach (WorldMap_CM_Protocol id in new[] { WorldMap_CM_Protocol.LOBBY_CM_PARTY_INVITE_OUTSERVER, WorldMap_CM_Protocol.FIELD_CM_PARTY_INVITE_OUTSERVER })
                router.On(id, (s, r) =>
                {
                    bool lobby = r.Id == (uint)WorldMap_CM_Protocol.LOBBY_CM_PARTY_INVITE_OUTSERVER;
                    Hero h = State.HeroByName(r.WFixed(34));
                    Session to = h == null ? null : State.SessionOf(h);
                    if (to == null || h == s.Hero)
                        return;
                    uint key = ++s_NextInvite;
                    Of(h).Invites[key] = s.Hero;
                    to.Send(lobby ? WorldMap_SM_Protocol.LOBBY_SM_PARTY_INVITE_OUTSERVER : WorldMap_SM_Protocol.FIELD_SM_PARTY_INVITE_OUTSERVER, w => w.U32(key).WFixed(s.Hero.Name, 34));
                });
            foreach (WorldMap_CM_Protocol id in new[] { WorldMap_CM_Protocol.LOBBY_CM_PARTY_INVITEREPLY_OUTSERVER, WorldMap_CM_Protocol.FIELD_CM_PARTY_INVITEREPLY_OUTSERVER })
                router.On(id, (s, r) =>
                {
                    bool lobby = r.Id == (uint)WorldMap_CM_Protocol.LOBBY_CM_PARTY_INVITEREPLY_OUTSERVER;
                    uint key = r.U32();
                    ushort reply = r.U16();
                    if (!Of(s.Hero).Invites.TryGetValue(key, out Hero inviter))
                        return;
                    Of(s.Hero).Invites.Remove(key);
                    ushort result = Accept(inviter, s.Hero, reply, !lobby);
                    State.SessionOf(inviter)?.Send(lobby ? WorldMap_SM_Protocol.LOBBY_SM_PARTY_INVITEREPLY_OUTSERVER : WorldMap_SM_Protocol.FIELD_SM_PARTY_INVITEREPLY_OUTSERVER,
                        w => w.WFixed(s.Hero.Name, 34).U16(result));
                });

            // Summon: the other members hear who calls them.
            router.On(WorldMap_CM_Protocol.CM_PARTY_HELP, (s, r) =>
            {
                PartyRecord p = Of(s.Hero).Party;
                if (p == null)
                    return;
                foreach (Session m in Sessions(p).Where(m => m.Hero != s.Hero))
                    m.Send(WorldMap_SM_Protocol.SM_PARTY_HELP, w => w.U64((ulong)s.Hero.Id));
            });
            // Move to a member (the summon's popup sends it too): one move ticket (MaterialItem 57001001, which the client's
            // popup names) is spent and a region warp takes the hero to the member's place.
            foreach (WorldMap_CM_Protocol id in new[] { WorldMap_CM_Protocol.LOBBY_CM_PARTY_MOVETO_MEMBER, WorldMap_CM_Protocol.FIELD_CM_PARTY_MOVETO_MEMBER })
                router.On(id, (s, r) =>
                {
                    long key = (long)r.U64();
                    Hero h = Of(s.Hero).Party?.Members.FirstOrDefault(m => m.Id == key);
                    Bag bag = Items.BagOf(s.Hero);
                    if (h == null || bag.Count(World.MoveTicket) < 1)
                    {
                        s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32(r.Id).U16((int)(h == null ? E_ERR_PACKET.ERR_PARTY_ISNOTMEMBER : E_ERR_PACKET.ERR_PARTY_NOTENOUGH_COSTITEMCOUNT)));
                        return;
                    }
                    int left = bag.AddCount(World.MoveTicket, -1);
                    s.Send(World.InField(s) ? WorldMap_SM_Protocol.FIELD_SM_ITEM_COUNTCHANGED : WorldMap_SM_Protocol.LOBBY_SM_ITEM_COUNTCHANGED, w => w.U32(World.MoveTicket).I32(-1).U32((uint)left));
                    s.Hero.Part<Place>().Region = h.Part<Place>().Region;
                    s.Hero.Part<Place>().Scene = h.Part<Place>().Scene;
                    s.Hero.X = h.X;
                    s.Hero.Y = h.Y;
                    s.Hero.Z = h.Z;
                    World.SendRegionWarp(s, World.InField(s) ? WorldMap_SM_Protocol.FIELD_SM_REGION_WARP : WorldMap_SM_Protocol.LOBBY_SM_REGION_WARP, 0);
                });

            // The party board.
            router.On(WorldMap_CM_Protocol.CM_PARTY_BOARD_LIST, (s, r) =>
            {
                ulong page = r.U64();
                List<PartyRecord> posts = Parties.Where(p => p.BoardTitle != null).ToList();
                s.Send(WorldMap_SM_Protocol.SM_PARTY_BOARD_LIST, w =>
                {
                    w.U64(page).U16(posts.Count);
                    foreach (PartyRecord p in posts)
                        Board(w, p);
                });
            });
            router.On(WorldMap_CM_Protocol.CM_PARTY_BOARD_INSERT, (s, r) =>
            {
                string title = r.WFixed(22);
                PartyRecord p = Of(s.Hero).Party;
                if (p == null)
                {
                    p = New(s.Hero, false);
                    Enter(p, s.Hero);
                }
                if (p.Master != s.Hero)
                    return;
                p.BoardTitle = title;
                s.Send(WorldMap_SM_Protocol.SM_PARTY_BOARD_INSERT, w => Board(w, p));
            });
            router.On(WorldMap_CM_Protocol.CM_PARTY_BOARD_DELETE, (s, r) =>
            {
                PartyRecord p = Of(s.Hero).Party;
                if (p == null || p.BoardTitle == null)
                    return;
                p.BoardTitle = null;
                s.Send(WorldMap_SM_Protocol.SM_PARTY_BOARD_DELETE, w => w.U64((ulong)p.Id));
            });
            router.On(WorldMap_CM_Protocol.CM_PARTY_BOARD_SUBSCRIBE, (s, r) =>
            {
                long board = (long)r.U64();
                PartyRecord p = Parties.FirstOrDefault(x => x.Id == board && x.BoardTitle != null);
                if (p == null || Of(s.Hero).Party != null || p.Members.Count >= MaxMembers)
                    return;
                Enter(p, s.Hero);
                s.Send(WorldMap_SM_Protocol.SM_PARTY_BOARD_SUBSCRIBE, w => Board(w, p));
            });

            // The party portal: a member's answer to the master's move goes to the others.
            router.On(WorldMap_CM_Protocol.CM_PORTAL_PARTYMOVE_REPLY, (s, r) =>
            {
                byte reply = r.U8();
                PartyRecord p = Of(s.Hero).Party;
                if (p == null)
                    return;
                foreach (Session m in Sessions(p).Where(m => m.Hero != s.Hero))
                    m.Send(WorldMap_SM_Protocol.SM_PORTAL_PARTYMOVE_REPLY, w => w.U32(ObjectId(s.Hero)).U8(reply));
                // One who accepts follows the master through the portal.
                if (reply == 1 && p.Follow != null && p.Master != s.Hero)
                    p.Follow(s);
            });
        }

        /// <summary>
        /// The party portal: when a party's master takes a portal (portalIndex, World_Portal's INDEX), every member's
        /// game is asked (SM_PORTAL_PARTYMOVE_ASK: the master's object id, the portal, no instance, 30 s to answer; the master's
        /// own game marks its slot agreed); a member's accept calls follow for its session.
        /// </summary>
        public static void AskToFollow(Session master, int portalIndex, Action<Session> follow)
        {
            PartyRecord p = Of(master.Hero).Party;
            if (p == null || p.Master != master.Hero || p.Members.Count < 2)
                return;
            p.Follow = follow;
            foreach (Session m in Sessions(p))
                m.Send(WorldMap_SM_Protocol.SM_PORTAL_PARTYMOVE_ASK, w => w.U32(ObjectId(master.Hero)).U32((uint)portalIndex).U32(0).U32(30));
        }

        /// <summary>The answer to an invite: 1 (joined) puts the invited hero in the inviter's party (made if need be); one in a party already answers ERR_PARTY_ISPARTYUSER, a full party ERR_PARTY_FULLPARTY.</summary>
        static ushort Accept(Hero inviter, Hero invited, ushort reply, bool field)
        {
            if (reply != 1)
                return reply;
            PartyRecord p = Of(inviter).Party;
            if (Of(invited).Party != null || (p != null && p.Members.Count >= MaxMembers))
                return (ushort)(Of(invited).Party != null ? E_ERR_PACKET.ERR_PARTY_ISPARTYUSER : E_ERR_PACKET.ERR_PARTY_FULLPARTY);
            if (p == null)
            {
                p = New(inviter, field);
                Enter(p, inviter);
            }
            Enter(p, invited);
            return 1;
        }

        static PartyRecord New(Hero master, bool field)
        {
            PartyRecord p = new PartyRecord { Id = State.NextId(), Master = master, Field = field };
            Parties.Add(p);
            return p;
        }

        /// <summary>A hero joins: it gets the whole party, the others its entry.</summary>
        static void Enter(PartyRecord p, Hero h)
        {
            p.Members.Add(h);
            Of(h).Party = p;
            Session s = State.SessionOf(h);
            s?.Send(World.InField(s) ? WorldMap_SM_Protocol.FIELD_SM_PARTYINFO : WorldMap_SM_Protocol.LOBBY_SM_PARTYINFO, w => Info(w, p));
            foreach (Session m in Sessions(p).Where(m => m.Hero != h))
                m.Send(World.InField(m) ? WorldMap_SM_Protocol.FIELD_SM_PARTYMEMBERENTER : WorldMap_SM_Protocol.LOBBY_SM_PARTYMEMBERENTER, w => MemberInfo(w, h));
        }

        /// <summary>The party's info (id, master, members) to a checked-in hero whose party holds others.</summary>
        static void SendInfo(Session s, WorldMap_SM_Protocol reply)
        {
            PartyRecord p = s.Hero == null ? null : Of(s.Hero).Party;
            if (p != null && p.Members.Count > 1)
                s.Send(reply, w => Info(w, p));
        }

        static void Info(PacketWriter w, PartyRecord p)
        {
            w.U64((ulong)p.Id).U64((ulong)p.Master.Id).U16(p.Members.Count);
            foreach (Hero m in p.Members)
                MemberInfo(w, m);
        }

        /// <summary>A hero goes (reason: leave, kicked ...): every member, the one who goes too, hears it with the master after it.</summary>
        static void Leave(PartyRecord p, Hero h, byte reason)
        {
            List<Session> told = Sessions(p).ToList();
            p.Members.Remove(h);
            Of(h).Party = null;
            if (p.Master == h && p.Members.Count > 0)
                p.Master = p.Members[0];
            if (p.Members.Count == 0)
                Parties.Remove(p);
            // A party that falls to one hero is over in that hero's game (UI_Party_mmo.ReceivedMemberLeave, Check#1): with no post
            // to keep it, it closes here too, so the hero's next post or match opens a new party.
            else if (p.Members.Count == 1 && p.BoardTitle == null)
            {
                Of(p.Members[0]).Party = null;
                Parties.Remove(p);
            }
            foreach (Session m in told)
                m.Send(World.InField(m) ? WorldMap_SM_Protocol.FIELD_SM_PARTY_LEAVE : WorldMap_SM_Protocol.LOBBY_SM_PARTY_LEAVE,
                    w => w.U8(reason).U64((ulong)h.Id).U64((ulong)(p.Members.Count > 0 ? p.Master.Id : 0)));
        }

        static IEnumerable<Session> Sessions(PartyRecord p)
        {
            return p.Members.Select(m => State.SessionOf(m)).Where(x => x != null).ToList();
        }

        /// <summary>CSPACKET_PARTYMEMBERINFO: key 8, nickname 34, class, level, region (World's place; 0, which the client shows as offline, for a hero not in the world), object id.</summary>
        static void MemberInfo(PacketWriter w, Hero h)
        {
            int region = State.SessionOf(h) != null ? h.Part<Place>().Region : 0;
            w.U64((ulong)h.Id).WFixed(h.Name, 34).U32((uint)h.Class).U32((uint)h.Level).U32((uint)region).U32(ObjectId(h));
        }

        /// <summary>CSPACKET_PARTY_BOARDINFO: board id 8, title 22, four members (nickname 34, class, level).</summary>
        static void Board(PacketWriter w, PartyRecord p)
        {
            w.U64((ulong)p.Id).WFixed(p.BoardTitle, 22);
            for (int i = 0; i < MaxMembers; i++)
            {
                Hero m = i < p.Members.Count ? p.Members[i] : null;
                w.WFixed(m?.Name, 34).U32((uint)(m?.Class ?? 0)).U32((uint)(m?.Level ?? 0));
            }
        }
    }
}
