// Stand-in for the game server's castle service: the castle auction of this run (a guild's bid on one castle of BaseInfo_Castle, paid from the guild's gold, ranked by its total), the castle's basic info and its give-up; the occupation war's board at the castle's entry and its points; a castle's hunting ground (the day's hunting score, its best hunters, the score reward by mail).
using System;
using System.Collections.Generic;
using System.Linq;
using MMO;

namespace GameServer
{
    /// <summary>A guild's bid on a castle.</summary>
    public sealed class CastleBid
    {
        public uint Castle;
        public GuildRecord Guild;
        public ulong Gold;
    }

    public sealed class Castle : IArea
    {
        /// <summary>The bids of this run, on every castle.</summary>
        public static readonly List<CastleBid> Bids = new List<CastleBid>();
        /// <summary>The guild that holds a castle, by castle id (none at the start).</summary>
        public static readonly Dictionary<uint, GuildRecord> Occupants = new Dictionary<uint, GuildRecord>();

        /// <summary>
        /// The auction's end: bids until then (an hour after the server's start, or GAMESERVER_CASTLE_AUCTION seconds); from
        /// then the war's entry is open for EnterSeconds and the occupation war runs for WarSeconds.
        /// </summary>
        public static DateTime AuctionEnds;
        const int EnterSeconds = 1800, WarSeconds = 3600;
        /// <summary>The occupation war's points of the guilds, by castle (a monster killed in the castle during the war gives its EXP).</summary>
        public static readonly Dictionary<uint, Dictionary<GuildRecord, ulong>> WarPoints = new Dictionary<uint, Dictionary<GuildRecord, ulong>>();

        /// <summary>A hero's hunting in the castles: the score of the day by castle (a monster killed there gives its EXP; one day is the run), the score rewards taken.</summary>
        public sealed class Hunt
        {
            public readonly Dictionary<uint, uint> Score = new Dictionary<uint, uint>();
            public readonly HashSet<uint> Rewarded = new HashSet<uint>();
        }

        static ulong SecondsTo(DateTime t)
        {
            return (ulong)Math.Max(0, Math.Ceiling((t - DateTime.UtcNow).TotalSeconds));
        }

        static bool WarOn => DateTime.UtcNow >= AuctionEnds && DateTime.UtcNow < AuctionEnds.AddSeconds(WarSeconds);

        /// <summary>The castle a guild holds (0: none).</summary>
        public static uint HeldBy(GuildRecord g)
        {
            return g == null ? 0 : Occupants.Where(o => o.Value == g).Select(o => o.Key).FirstOrDefault();
        }

        static GuildRecord GuildOf(Hero hero)
        {
            return hero.Part<GuildMember>().Guild;
        }

        static Dictionary<string, string> Row(uint castle)
        {
            return Tables.Rows("BaseInfo_Castle").FirstOrDefault(x => Tables.Int(x, "ID") == (int)castle);
        }

        /// <summary>A castle's bids, highest total first.</summary>
        static List<CastleBid> Ranked(uint castle)
        {
            return Bids.Where(b => b.Castle == castle).OrderByDescending(b => b.Gold).ToList();
        }

        static CastleBid BidOf(GuildRecord g)
        {
            return g == null ? null : Bids.FirstOrDefault(b => b.Guild == g);
        }

        static uint RankOf(CastleBid bid)
        {
            return bid == null ? 0 : (uint)(Ranked(bid.Castle).IndexOf(bid) + 1);
        }

        static void Error(Session s, WorldMap_CM_Protocol request, E_ERR_PACKET code)
        {
            s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)request).U16((int)code));
        }

        // The three best bids (CSPACKET_CASTLE_AUCTION_INFO each), after their count.
        static PacketWriter Rankers(PacketWriter w, uint castle)
        {
            List<CastleBid> top = Ranked(castle).Take(3).ToList();
            w.U16(top.Count);
            for (int i = 0; i < top.Count; i++)
                w.U32((uint)(i + 1)).U64((ulong)top[i].Guild.Id).WFixed(top[i].Guild.Name, Packet_Encoder._RankGuildNameSize)
                    .U64(top[i].Gold).U32((uint)top[i].Guild.Mark).U64((ulong)top[i].Guild.Exp);
            return w;
        }

        public void Register(Router router)
        {
            AuctionEnds = DateTime.UtcNow.AddSeconds(int.TryParse(Environment.GetEnvironmentVariable("GAMESERVER_CASTLE_AUCTION"), out int seconds) ? seconds : 3600);
            router.On(WorldMap_CM_Protocol.CM_CASTLE_AUCTION_BASIC_INFO, (s, r) =>
            {
                GuildRecord g = GuildOf(s.Hero);
                CastleBid mine = BidOf(g);
                s.Send(WorldMap_SM_Protocol.SM_CASTLE_AUCTION_BASIC_INFO, w => w.U32(mine?.Castle ?? 0).U32(RankOf(mine))
                    .U64(mine?.Gold ?? 0).U64((ulong)(g?.Gold ?? 0)).U64(SecondsTo(AuctionEnds)).U64(EnterSeconds).U64(SecondsTo(AuctionEnds.AddSeconds(EnterSeconds))));
            });
            router.On(WorldMap_CM_Protocol.CM_CASTLE_AUCTION_INFO, (s, r) =>
            {
                uint castle = r.U32();
                CastleBid mine = BidOf(GuildOf(s.Hero));
                Occupants.TryGetValue(castle, out GuildRecord holder);
                s.Send(WorldMap_SM_Protocol.SM_CASTLE_AUCTION_INFO, w => Rankers(w.U32(castle).U32(mine?.Castle ?? 0).U32(RankOf(mine))
                    .U64(mine?.Gold ?? 0).U32((uint)(holder?.Mark ?? 0)).WCounted(holder?.Name ?? ""), castle));
            });
            // A bid adds the gold to the guild's bid on the castle, from the guild's gold; only its master bids. A bid on
            // another castle than the guild's moves it there: the old bid's gold comes back, the castle's fee is paid.
            router.On(WorldMap_CM_Protocol.CM_CASTLE_AUCTION_BID, (s, r) =>
            {
                uint castle = r.U32();
                ulong add = r.U64();
                GuildRecord g = GuildOf(s.Hero);
                Dictionary<string, string> row = Row(castle);
                if (g == null || row == null)
                {
                    Error(s, WorldMap_CM_Protocol.CM_CASTLE_AUCTION_BID, g == null ? E_ERR_PACKET.ERR_GUILD_NOT_REGIST : E_ERR_PACKET.ERR_CASTLE_NOT_EXISTS_TABLEDATA);
                    return;
                }
                if (g.Master != s.Hero)
                {
                    Error(s, WorldMap_CM_Protocol.CM_CASTLE_AUCTION_BID, E_ERR_PACKET.ERR_GUILD_NOT_MASTER);
                    return;
                }
                CastleBid mine = BidOf(g);
                ulong fee = mine != null && mine.Castle != castle ? (ulong)Tables.Int(row, "AUCTION_FEES_VALUE") : 0;
                ulong back = fee > 0 ? mine.Gold : 0;
                if ((ulong)g.Gold + back < add + fee)
                {
                    Error(s, WorldMap_CM_Protocol.CM_CASTLE_AUCTION_BID, E_ERR_PACKET.ERR_GUILD_NOT_ENOUGH_GOLD);
                    return;
                }
                if (mine == null || fee > 0)
                {
                    Bids.Remove(mine);
                    mine = new CastleBid { Castle = castle, Guild = g };
                    Bids.Add(mine);
                }
                g.Gold = g.Gold + (long)back - (long)(add + fee);
                mine.Gold += add;
                s.Send(WorldMap_SM_Protocol.SM_CASTLE_AUCTION_BID, w => Rankers(w.U32(castle).U32(RankOf(mine)).U64(mine.Gold).U64((ulong)g.Gold), castle));
            });
            // A give-up takes the guild's bid back: its gold returns to the guild.
            router.On(WorldMap_CM_Protocol.CM_CASTLE_AUCTION_GIVEUP, (s, r) =>
            {
                uint castle = r.U32();
                GuildRecord g = GuildOf(s.Hero);
                CastleBid mine = BidOf(g);
                if (mine == null || mine.Castle != castle || g.Master != s.Hero)
                {
                    Error(s, WorldMap_CM_Protocol.CM_CASTLE_AUCTION_GIVEUP, mine == null ? E_ERR_PACKET.ERR_GUILD_NOT_REGIST : E_ERR_PACKET.ERR_GUILD_NOT_MASTER);
                    return;
                }
                Bids.Remove(mine);
                g.Gold += (long)mine.Gold;
                s.Send(WorldMap_SM_Protocol.SM_CASTLE_AUCTION_GIVEUP, w => w.U32(castle).U64((ulong)g.Gold));
            });
            router.On(WorldMap_CM_Protocol.CM_CASTLE_INFO, HuntingGround);
            router.On(WorldMap_CM_Protocol.CM_CASTLE_REWARD, ScoreReward);
            World.FieldEntered += WarInfoAtEntry;
            Combat.Killed += Hunted;
        }

        // ---- The hunting ground ----

        /// <summary>The heroes who hunted in a castle today, best score first.</summary>
        static List<Hero> Hunters(uint castle)
        {
            return State.Heroes.Values.Where(h => h.Part<Hunt>().Score.TryGetValue(castle, out uint v) && v > 0)
                .OrderByDescending(h => h.Part<Hunt>().Score[castle]).ToList();
        }

        // CM_CASTLE_INFO (region): the castle's owner (mark, name, master), the day's three best hunters (rank, name, score;
        // empty rows after them), the hero's score and rank, its score again as the day's, whether its score reward is taken.
        static void HuntingGround(Session s, PacketReader r)
        {
            uint castle = r.U32();
            if (s.Hero == null || Row(castle) == null)
            {
                Error(s, WorldMap_CM_Protocol.CM_CASTLE_INFO, E_ERR_PACKET.ERR_CASTLE_NOT_EXISTS_TABLEDATA);
                return;
            }
            Hunt hunt = s.Hero.Part<Hunt>();
            hunt.Score.TryGetValue(castle, out uint score);
            List<Hero> hunters = Hunters(castle);
            Occupants.TryGetValue(castle, out GuildRecord holder);
            s.Send(WorldMap_SM_Protocol.SM_CASTLE_INFO, w =>
            {
                w.U32(castle).U32((uint)(holder?.Mark ?? 0)).WFixed(holder?.Name ?? "", Packet_Encoder._RankGuildNameSize).WFixed(holder?.Master?.Name ?? "", Packet_Encoder._RankNickNameSize);
                for (int i = 0; i < 3; i++)
                    w.U8(i < hunters.Count ? i + 1 : 0).WFixed(i < hunters.Count ? hunters[i].Name : "", Packet_Encoder._RankNickNameSize)
                        .U32(i < hunters.Count ? hunters[i].Part<Hunt>().Score[castle] : 0);
                w.U32(score).U32((uint)(hunters.IndexOf(s.Hero) + 1)).U32(score).Bool(hunt.Rewarded.Contains(castle));
            });
        }

        // CM_CASTLE_REWARD (region, type): the score reward of the day, once the score reaches the castle's NEED_SCORE: its
        // goods (SCORE_REWARD_TYPE/ID/COUNT) come by mail; the reply says it is taken.
        static void ScoreReward(Session s, PacketReader r)
        {
            uint castle = r.U32();
            Dictionary<string, string> row = Row(castle);
            if (s.Hero == null || row == null)
            {
                Error(s, WorldMap_CM_Protocol.CM_CASTLE_REWARD, E_ERR_PACKET.ERR_CASTLE_NOT_EXISTS_TABLEDATA);
                return;
            }
            Hunt hunt = s.Hero.Part<Hunt>();
            hunt.Score.TryGetValue(castle, out uint score);
            if (score >= Tables.Int(row, "NEED_SCORE") && hunt.Rewarded.Add(castle))
                Mail.Deliver(s.Hero, new Post { Sender = "GM", Box = 1, Message = "Castle", ItemType = Tables.Int(row, "SCORE_REWARD_TYPE"),
                    ItemId = (uint)Tables.Int(row, "SCORE_REWARD_ID"), ItemValue = (uint)Tables.Int(row, "SCORE_REWARD_COUNT") });
            s.Send(WorldMap_SM_Protocol.SM_CASTLE_REWARD, w => w.Bool(hunt.Rewarded.Contains(castle)));
        }

        /// <summary>A monster killed in a castle: its EXP to the hero's hunting score there, and during the war to its guild's war points.</summary>
        static void Hunted(Session s, FieldMonster m)
        {
            uint castle = (uint)s.Hero.Part<Place>().Region;
            if (Row(castle) == null)
                return;
            Hunt hunt = s.Hero.Part<Hunt>();
            hunt.Score[castle] = (hunt.Score.TryGetValue(castle, out uint v) ? v : 0) + (uint)m.Exp;
            GuildRecord g = GuildOf(s.Hero);
            if (!WarOn || !WarGuilds(castle).Contains(g))
                return;
            Dictionary<GuildRecord, ulong> points = PointsOf(castle);
            points[g] = (points.TryGetValue(g, out ulong p) ? p : 0) + (ulong)m.Exp;
            foreach (Session o in Server.Sessions(Channel.World).Where(o => o.Hero != null && World.InField(o) && o.Hero.Part<Place>().Region == castle))
                o.Send(WorldMap_SM_Protocol.SM_CASTLE_OCCUPY_WAR_POINT_CHANGE, w => w.U64((ulong)g.Id).WFixed(g.Name, Packet_Encoder._RankGuildNameSize).U64(points[g]));
        }

        // ---- The occupation war ----

        /// <summary>The guilds of a castle's war: its bidders, best bid first, and the guild that holds it.</summary>
        static List<GuildRecord> WarGuilds(uint castle)
        {
            List<GuildRecord> guilds = Ranked(castle).Select(b => b.Guild).ToList();
            if (Occupants.TryGetValue(castle, out GuildRecord holder) && !guilds.Contains(holder))
                guilds.Add(holder);
            return guilds;
        }

        static Dictionary<GuildRecord, ulong> PointsOf(uint castle)
        {
            if (!WarPoints.TryGetValue(castle, out Dictionary<GuildRecord, ulong> points))
                WarPoints[castle] = points = new Dictionary<GuildRecord, ulong>();
            return points;
        }

        /// <summary>
        /// A hero of a war's guild entering the castle while its war runs: the war's info (SM_CASTLE_OCCUPY_WAR_INFO: seconds to
        /// its start, 0 now, and to its end; each guild's id, name and points), which the castle's board shows.
        /// </summary>
        static void WarInfoAtEntry(Session s)
        {
            uint castle = (uint)s.Hero.Part<Place>().Region;
            List<GuildRecord> guilds = WarGuilds(castle);
            if (Row(castle) == null || !WarOn || !guilds.Contains(GuildOf(s.Hero)))
                return;
            Dictionary<GuildRecord, ulong> points = PointsOf(castle);
            s.Send(WorldMap_SM_Protocol.SM_CASTLE_OCCUPY_WAR_INFO, w =>
            {
                w.U64(0).U64(SecondsTo(AuctionEnds.AddSeconds(WarSeconds))).U16(guilds.Count);
                foreach (GuildRecord g in guilds)
                    w.U64((ulong)g.Id).WFixed(g.Name, Packet_Encoder._RankGuildNameSize).U64(points.TryGetValue(g, out ulong p) ? p : 0);
            });
        }
    }
}
