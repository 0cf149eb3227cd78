// Stand-in for the game server's friends: friend lists and requests between heroes, find, recommend (another hero's card is World.cs's).
using System;
using System.Collections.Generic;
using System.Linq;
using MMO;

namespace GameServer
{
    /// <summary>A hero's friends and the requests waiting for its answer (by hero).</summary>
    public sealed class Friends
    {
        public readonly List<Hero> List = new List<Hero>();
        public readonly List<Hero> Requests = new List<Hero>();
    }

    public sealed class Social : IArea
    {
        /// <summary>Friends a hero may have (the request past it is refused).</summary>
        public const int MaxFriends = 30;
        /// <summary>Heroes a recommendation lists.</summary>
        public const int Recommend = 5;

        public void Register(Router router)
        {
            router.On(WorldMap_CM_Protocol.CM_FRIEND_INFO, Info);
            router.On(WorldMap_CM_Protocol.CM_FRIEND_REQUEST, Request);
            router.On(WorldMap_CM_Protocol.CM_FRIEND_ACCEPT, Accept);
            router.On(WorldMap_CM_Protocol.CM_FRIEND_REJECT, Reject);
            router.On(WorldMap_CM_Protocol.CM_FRIEND_DELETE, Delete);
            router.On(WorldMap_CM_Protocol.CM_FRIEND_FIND, Find);
            router.On(WorldMap_CM_Protocol.CM_FRIEND_RECOMMEND_INFO, RecommendInfo);
        }

        static void Error(Session s, WorldMap_CM_Protocol request, E_ERR_PACKET code)
        {
            s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)request).U16((int)code));
        }

        /// <summary>One CSPACKET_FRIENDINFO record (51 bytes): name, class, level, in the world now, last log-off.</summary>
        static PacketWriter Record(PacketWriter w, Hero h)
        {
            return w.WFixed(h.Name, 34).U32((uint)h.Class).U32((uint)h.Level).U8(State.SessionOf(h) != null ? 1 : 0).U64(0);
        }

        static PacketWriter Records(PacketWriter w, IList<Hero> heroes)
        {
            w.U16(heroes.Count);
            foreach (Hero h in heroes)
                Record(w, h);
            return w;
        }

        // The hero named in a request's 34-byte name field, other than the asking one.
        static Hero Named(Session s, PacketReader r)
        {
            Hero h = State.HeroByName(r.WFixed(34));
            return h == s.Hero ? null : h;
        }

        static void Info(Session s, PacketReader r)
        {
            if (s.Hero == null)
                return;
            Friends f = s.Hero.Part<Friends>();
            s.Send(WorldMap_SM_Protocol.SM_FRIEND_INFO, w => Records(Records(w, f.List), f.Requests));
        }

        static void Request(Session s, PacketReader r)
        {
            Hero to = Named(s, r);
            if (s.Hero == null || to == null)
            {
                Error(s, WorldMap_CM_Protocol.CM_FRIEND_REQUEST, E_ERR_PACKET.ERROR_FRIEND_NOT_FOUND_MATCH_USER);
                return;
            }
            Friends mine = s.Hero.Part<Friends>(), theirs = to.Part<Friends>();
            if (mine.List.Contains(to))
                Error(s, WorldMap_CM_Protocol.CM_FRIEND_REQUEST, E_ERR_PACKET.ERROR_FRIEND_ALREADY_FRIEND);
            else if (theirs.Requests.Contains(s.Hero))
                Error(s, WorldMap_CM_Protocol.CM_FRIEND_REQUEST, E_ERR_PACKET.ERROR_FRIEND_ALREADY_REQUEST_USER);
            else if (mine.List.Count >= MaxFriends)
                Error(s, WorldMap_CM_Protocol.CM_FRIEND_REQUEST, E_ERR_PACKET.ERROR_FRIEND_HAVE_MAX_COUNT);
            else
            {
                theirs.Requests.Add(s.Hero);
                s.Send(WorldMap_SM_Protocol.SM_FRIEND_REQUEST);
                State.SessionOf(to)?.Send(WorldMap_SM_Protocol.SM_FRIEND_REQUEST_NOTIFY, w => Record(w, s.Hero));
            }
        }

        static void Accept(Session s, PacketReader r)
        {
            Hero from = Named(s, r);
            Friends mine = s.Hero?.Part<Friends>();
            if (from == null || mine == null || !mine.Requests.Contains(from))
            {
                Error(s, WorldMap_CM_Protocol.CM_FRIEND_ACCEPT, E_ERR_PACKET.ERROR_FRIEND_NOT_EXISTS_REQUEST);
                return;
            }
            if (mine.List.Count >= MaxFriends)
            {
                Error(s, WorldMap_CM_Protocol.CM_FRIEND_ACCEPT, E_ERR_PACKET.ERROR_FRIEND_HAVE_MAX_COUNT);
                return;
            }
            Friends theirs = from.Part<Friends>();
            mine.Requests.Remove(from);
            theirs.Requests.Remove(s.Hero);
            mine.List.Add(from);
            theirs.List.Add(s.Hero);
            s.Send(WorldMap_SM_Protocol.SM_FRIEND_ACCEPT, w => Record(w, from));
            State.SessionOf(from)?.Send(WorldMap_SM_Protocol.SM_FRIEND_ACCEPT_NOTIFY, w => Record(w, s.Hero));
        }

        static void Reject(Session s, PacketReader r)
        {
            Hero from = Named(s, r);
            if (from == null || s.Hero == null || !s.Hero.Part<Friends>().Requests.Remove(from))
            {
                Error(s, WorldMap_CM_Protocol.CM_FRIEND_REJECT, E_ERR_PACKET.ERROR_FRIEND_NOT_EXISTS_REQUEST);
                return;
            }
            s.Send(WorldMap_SM_Protocol.SM_FRIEND_REJECT, w => Record(w, from));
        }

        static void Delete(Session s, PacketReader r)
        {
            Hero other = Named(s, r);
            if (other == null || s.Hero == null || !s.Hero.Part<Friends>().List.Remove(other))
            {
                Error(s, WorldMap_CM_Protocol.CM_FRIEND_DELETE, E_ERR_PACKET.ERROR_FRIEND_HAVENT_FIEND);
                return;
            }
            other.Part<Friends>().List.Remove(s.Hero);
            s.Send(WorldMap_SM_Protocol.SM_FRIEND_DELETE, w => Record(w, other));
            State.SessionOf(other)?.Send(WorldMap_SM_Protocol.SM_FRIEND_DELETE_NOTIFY, w => Record(w, s.Hero));
        }

        static void Find(Session s, PacketReader r)
        {
            Hero found = Named(s, r);
            if (found == null)
            {
                Error(s, WorldMap_CM_Protocol.CM_FRIEND_FIND, E_ERR_PACKET.ERROR_FRIEND_NOT_FOUND_MATCH_USER);
                return;
            }
            s.Send(WorldMap_SM_Protocol.SM_FRIEND_FIND, w => Records(w, new[] { found }));
        }

        // Heroes in the world now that are not yet friends or asked, nearest in level first.
        static void RecommendInfo(Session s, PacketReader r)
        {
            r.U16();
            if (s.Hero == null)
                return;
            Friends mine = s.Hero.Part<Friends>();
            List<Hero> list = Server.Sessions(Channel.World).Select(w => w.Hero)
                .Where(h => h != null && h != s.Hero && !mine.List.Contains(h) && !h.Part<Friends>().Requests.Contains(s.Hero))
                .Distinct().OrderBy(h => Math.Abs(h.Level - s.Hero.Level)).Take(Recommend).ToList();
            s.Send(WorldMap_SM_Protocol.SM_FRIEND_RECOMMEND_INFO, w => Records(w, list));
        }
    }
}
