// Stand-in for the game server's castle service (job 36): the castle auction of this run (a guild's bid on one castle of BaseInfo_Castle, paid from the guild's gold, ranked by its total), the castle's basic info and its give-up.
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

        // The auction's times, in seconds from now: bids for an hour, then the war's entry for half an hour.
        const ulong AuctionLeft = 3600, EnterLeft = 1800, WarLeft = 7200;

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
            router.On(WorldMap_CM_Protocol.CM_CASTLE_AUCTION_BASIC_INFO, (s, r) =>
            {
                GuildRecord g = GuildOf(s.Hero);
                CastleBid mine = BidOf(g);
                s.Send(WorldMap_SM_Protocol.SM_CASTLE_AUCTION_BASIC_INFO, w => w.U32(mine?.Castle ?? 0).U32(RankOf(mine))
                    .U64(mine?.Gold ?? 0).U64((ulong)(g?.Gold ?? 0)).U64(AuctionLeft).U64(EnterLeft).U64(WarLeft));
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
        }
    }
}
