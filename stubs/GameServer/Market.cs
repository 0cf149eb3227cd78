// Stand-in for the game server's player market (auction house): items (stackable ones, by item id and count, taken from the seller's bag) put up for crystals, searched by item or seller, bought, taken back, relisted, and the seller's takings settled.
using System;
using System.Collections.Generic;
using System.Linq;
using MMO;

namespace GameServer
{
    public sealed class Listing
    {
        public ulong Idx;
        public Hero Seller;
        public uint ItemId;
        public ushort Qty;
        public uint Price;
        public ulong Expire;
        public Hero Buyer;
        public bool Settled;
    }

    public sealed class Market : IArea
    {
        /// <summary>The market's money: crystals.</summary>
        public const int Money = 50000002;
        /// <summary>Listings a page.</summary>
        public const int Page = 10;
        /// <summary>A listing's life, in seconds: GAMESERVER_MARKET_LISTING_LIFE, or a day.</summary>
        public static ulong Life = ulong.TryParse(Environment.GetEnvironmentVariable("GAMESERVER_MARKET_LISTING_LIFE"), out ulong n) ? n : 86400;

        public static readonly List<Listing> Listings = new List<Listing>();

        public void Register(Router router)
        {
            router.On(WorldMap_CM_Protocol.CM_AUCTION_REGISTER, Put);
            router.On(WorldMap_CM_Protocol.CM_AUCTION_REREGISTER, Relist);
            router.On(WorldMap_CM_Protocol.CM_AUCTION_UNREGISTER, TakeBack);
            router.On(WorldMap_CM_Protocol.CM_AUCTION_SEARCH, (s, r) => Search(s, WorldMap_SM_Protocol.SM_AUCTION_SEARCH, r.U32(), null, r));
            router.On(WorldMap_CM_Protocol.CM_AUCTION_SEARCH_BYNICK, (s, r) => Search(s, WorldMap_SM_Protocol.SM_AUCTION_SEARCH_BYNICK, 0, r.WFixed(34), r));
            router.On(WorldMap_CM_Protocol.CM_AUCTION_SEARCH_MINE_SELL, MineSell);
            router.On(WorldMap_CM_Protocol.CM_AUCTION_SEARCH_MINE_SOLD, MineSold);
            router.On(WorldMap_CM_Protocol.CM_AUCTION_BUY, Buy);
            router.On(WorldMap_CM_Protocol.CM_AUCTION_SETTLEUP, Settle);
        }

        static ulong Now => (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        static void Error(Session s, WorldMap_CM_Protocol request, E_ERR_PACKET code)
        {
            s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)request).U16((int)code));
        }

        // The item part of a listing: its count info (6), no equipment (68) and no skill book (10).
        static PacketWriter Item(PacketWriter w, Listing l)
        {
            return w.U32(l.ItemId).U16(l.Qty).Zeros(68).Zeros(10);
        }

        static void Put(Session s, PacketReader r)
        {
            ulong dbIndex = r.U64();
            uint item = r.U32();
            ushort qty = r.U16();
            r.Bool();
            uint price = r.U32();
            // A stack (no db index) must be in the bag: the listed count leaves it.
            if (s.Hero == null || qty == 0 || price == 0 || dbIndex == 0 && Items.BagOf(s.Hero).Count(item) < qty)
            {
                Error(s, WorldMap_CM_Protocol.CM_AUCTION_REGISTER, E_ERR_PACKET.ERR_AUCTION_REGISTER_EXCEPTION);
                return;
            }
            Listing l = new Listing { Idx = (ulong)State.NextId(), Seller = s.Hero, ItemId = item, Qty = qty, Price = price, Expire = Now + Life };
            Listings.Add(l);
            CountChanged(s, item, -qty);
            s.Send(WorldMap_SM_Protocol.SM_AUCTION_REGISTER, w => w.U64(l.Idx).U64(dbIndex).U32(item).U16(qty));
        }

        // A stack's count in the hero's bag changes, and its game is told the new count (the field's or the lobby's packet);
        // equipment and skill books come by db index, with item 0, and the client moves them itself.
        static void CountChanged(Session s, uint item, int delta)
        {
            if (item == 0)
                return;
            int left = Items.BagOf(s.Hero).AddCount(item, delta);
            if (World.InField(s))
                s.Send(WorldMap_SM_Protocol.FIELD_SM_ITEM_COUNTCHANGED, w => w.U32(item).I32(delta).U32((uint)left));
            else
                Items.SendCountChanged(s, item, delta, left);
        }

        static Listing Mine(Session s, ulong idx)
        {
            return Listings.FirstOrDefault(l => l.Idx == idx && l.Seller == s.Hero && l.Buyer == null);
        }

        static void Relist(Session s, PacketReader r)
        {
            Listing l = Mine(s, r.U64());
            if (l == null)
            {
                Error(s, WorldMap_CM_Protocol.CM_AUCTION_REREGISTER, E_ERR_PACKET.ERR_AUCTION_REREGISTER_EXCEPTION);
                return;
            }
            l.Expire = Now + Life;
            s.Send(WorldMap_SM_Protocol.SM_AUCTION_REREGISTER, w => w.U64(l.Idx));
        }

        static void TakeBack(Session s, PacketReader r)
        {
            Listing l = Mine(s, r.U64());
            if (l == null)
            {
                Error(s, WorldMap_CM_Protocol.CM_AUCTION_UNREGISTER, E_ERR_PACKET.ERR_AUCTION_UNREGISTER_EXCEPTION);
                return;
            }
            Listings.Remove(l);
            CountChanged(s, l.ItemId, l.Qty);
            s.Send(WorldMap_SM_Protocol.SM_AUCTION_UNREGISTER, w => w.U64(l.Idx).Zeros(79).U32(l.ItemId).U16(l.Qty).Zeros(19));
        }

        static void Pages(PacketWriter w, int count, uint page)
        {
            w.U32((uint)Math.Max(1, (count + Page - 1) / Page)).U32(page);
        }

        // On sale by others: every item (item 0) or one, or everything a seller (by name) has up; cheapest first.
        static void Search(Session s, WorldMap_SM_Protocol reply, uint item, string seller, PacketReader r)
        {
            r.U8();
            uint page = r.U32();
            List<Listing> found = Listings.Where(l => l.Buyer == null && l.Expire > Now && l.Seller != s.Hero
                && (item == 0 || l.ItemId == item) && (seller == null || l.Seller.Name == seller)).OrderBy(l => l.Price).ToList();
            List<Listing> shown = found.Skip((int)Math.Max(0, (int)page - 1) * Page).Take(Page).ToList();
            s.Send(reply, w =>
            {
                Pages(w, found.Count, page);
                w.U16(shown.Count);
                foreach (Listing l in shown)
                    Item(w.U64(l.Idx), l).WFixed(l.Seller.Name, 34).U32(l.Price).U64(l.Expire).Bool(false);
            });
        }

        static void MineSell(Session s, PacketReader r)
        {
            uint page = r.U32();
            List<Listing> mine = Listings.Where(l => l.Seller == s.Hero && l.Buyer == null).ToList();
            s.Send(WorldMap_SM_Protocol.SM_AUCTION_SEARCH_MINE_SELL, w =>
            {
                Pages(w, mine.Count, page);
                w.U16(mine.Count(l => l.Expire > Now)).U16(mine.Count(l => l.Expire <= Now));
                w.U16(mine.Count);
                foreach (Listing l in mine)
                    Item(w.U64(l.Idx), l).WFixed(l.Seller.Name, 34).U32(l.Price).U64(l.Expire).Bool(false).U32(0);
            });
        }

        // Sold by the hero (to settle) and bought by it.
        static void MineSold(Session s, PacketReader r)
        {
            uint page = r.U32();
            List<Listing> done = Listings.Where(l => l.Buyer != null && (l.Seller == s.Hero || l.Buyer == s.Hero)).ToList();
            s.Send(WorldMap_SM_Protocol.SM_AUCTION_SEARCH_MINE_SOLD, w =>
            {
                Pages(w, done.Count, page);
                w.U16(done.Count(l => l.Seller == s.Hero)).U16(done.Count(l => l.Buyer == s.Hero)).U16(done.Count(l => l.Seller == s.Hero && !l.Settled));
                w.U16(done.Count);
                foreach (Listing l in done)
                    Item(w.U64(l.Idx), l).Bool(l.Seller == s.Hero).WFixed(l.Seller.Name, 34).WFixed(l.Buyer.Name, 34).U32(l.Price).Bool(l.Settled);
            });
        }

        static void Wealth(Session s, Hero h)
        {
            s?.Send(WorldMap_SM_Protocol.SM_HERO_WEALTH_INFO, w => w.U32(Money).U64((ulong)h.Goods.GetValueOrDefault(Money)));
        }

        // The buyer pays the price and gets the item; the seller's takings wait for its settling.
        static void Buy(Session s, PacketReader r)
        {
            ulong idx = r.U64();
            Listing l = Listings.FirstOrDefault(x => x.Idx == idx && x.Buyer == null && x.Expire > Now);
            Hero h = s.Hero;
            if (h == null || l == null || l.Seller == h || h.Goods.GetValueOrDefault(Money) < l.Price)
            {
                Error(s, WorldMap_CM_Protocol.CM_AUCTION_BUY, h != null && l != null && l.Seller != h
                    ? E_ERR_PACKET.ERR_AUCTION_BUY_NOTENOUGHREDCRYSTAL : E_ERR_PACKET.ERR_AUCTION_BUY_EXCEPTION);
                return;
            }
            h.Goods[Money] = h.Goods[Money] - l.Price;
            l.Buyer = h;
            // The goods and the stack first: the market's top shows them when the reply comes.
            Wealth(s, h);
            CountChanged(s, l.ItemId, l.Qty);
            s.Send(WorldMap_SM_Protocol.SM_AUCTION_BUY, w => w.U64(l.Idx).Zeros(79).U32(l.ItemId).U16(l.Qty).Zeros(19));
        }

        static void Settle(Session s, PacketReader r)
        {
            ulong idx = r.U64();
            Listing l = Listings.FirstOrDefault(x => x.Idx == idx && x.Seller == s.Hero && x.Buyer != null && !x.Settled);
            if (l == null)
            {
                Error(s, WorldMap_CM_Protocol.CM_AUCTION_SETTLEUP, E_ERR_PACKET.ERR_AUCTION_SETTLEUP_SQLUPDATE);
                return;
            }
            l.Settled = true;
            s.Hero.Goods[Money] = s.Hero.Goods.GetValueOrDefault(Money) + l.Price;
            Wealth(s, s.Hero);
            s.Send(WorldMap_SM_Protocol.SM_AUCTION_SETTLEUP, w => w.U64(l.Idx).U64(l.Price));
        }
    }
}
