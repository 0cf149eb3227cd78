// Stand-in for the game server's shop: its catalogue (a few goods, a limited offer, a package, a mission package, BaseInfo_Item's costumes and one in-app product), buying with the hero's goods, mission rewards, purchase limits; an in-app purchase is only reserved (the QuickSDK stand-in answers it unpaid, so nothing is granted).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using MMO;

namespace GameServer
{
    /// <summary>A hero's purchases: bought counts by shop id, mission packages and their missions.</summary>
    public sealed class Purchases
    {
        public readonly Dictionary<uint, int> Bought = new Dictionary<uint, int>();
        public readonly List<BoughtPackage> Packages = new List<BoughtPackage>();
    }

    public sealed class BoughtPackage
    {
        public ulong Idx;
        public uint Id;
        public ulong BuyDate;
        public readonly List<uint> Missions = new List<uint>();
        public readonly HashSet<uint> Done = new HashSet<uint>();
        public bool AllDone => Done.Count == Missions.Count;
    }

    public sealed class Shop : IArea
    {
        public const uint Version = 1;
        const uint Gold = 50000001, Crystal = 50000002, AP = 50000003;
        const ulong Forever = 4102444800; // 2100-01-01: the catalogue's rows sell from 1970 until then
        const int PackageSlots = 7, RewardSlots = 3;
        const string Icons = "UI/Atlas/Shop/";

        /// <summary>A row of the catalogue: what it sells (goods by type), what it costs, its limit and in-app product.</summary>
        sealed class Offer
        {
            public uint Id;
            public int Category;
            /// <summary>1: a shop item (TBL_SHOP); 2: a package (TBL_PACKAGEGOODS); 3: a costume (a package of the costume shop).</summary>
            public int Kind;
            /// <summary>The Localize key of its name.</summary>
            public string Name;
            /// <summary>Its icon: an atlas (data/Resources/UI/Atlas/Shop) and a sprite of it.</summary>
            public string Icon;
            public uint[] Goods;
            public uint[] Counts;
            public uint CostType, Cost;
            public int Limit;
            public uint PurchaseId;
            public uint MissionPackage;
            public uint Job;
        }

        static readonly Offer[] s_Offers = new[]
        {
            new Offer { Id = 1001, Category = 1, Kind = 1, Name = "IDS_Shop_Goods_1001", Icon = Icons + "icon_ap", Goods = new[] { AP }, Counts = new uint[] { 50 }, CostType = Gold, Cost = 500 },
            new Offer { Id = 1002, Category = 1, Kind = 1, Name = "IDS_Shop_Goods_1002", Icon = Icons + "icon_crystal", Goods = new[] { Crystal }, Counts = new uint[] { 10 }, CostType = Gold, Cost = 2000, Limit = 1 },
            new Offer { Id = 1003, Category = 1, Kind = 1, Name = "IDS_Shop_Goods_1003", Icon = Icons + "icon_crystal", Goods = new[] { Crystal }, Counts = new uint[] { 100 }, PurchaseId = 1 },
            new Offer { Id = 2001, Category = 2, Kind = 2, Name = "IDS_Shop_Goods_2001", Icon = Icons + "icon_package", Goods = new[] { Gold, AP }, Counts = new uint[] { 1000, 50 }, CostType = Crystal, Cost = 10 },
            new Offer { Id = 2002, Category = 100, Kind = 2, Name = "IDS_Shop_Goods_2002", Icon = Icons + "icon_package", Goods = new uint[0], Counts = new uint[0], CostType = Gold, Cost = 100, MissionPackage = 4000 },
        }.Concat(Costumes()).ToArray();

        /// <summary>The costume shop's packages: BaseInfo_Item's costumes (item type 100 and up), each for its class (the row's job), for 30
        /// crystals; ids from 3001.</summary>
        static IEnumerable<Offer> Costumes()
        {
            uint id = 3001;
            foreach (Dictionary<string, string> row in Tables.Rows("BaseInfo_Item").Where(r => Tables.Int(r, "C2") >= 100))
                yield return new Offer { Id = id++, Category = 1, Kind = 3, Name = row["C4"], Icon = Icons + "icon_package", Goods = new[] { (uint)Tables.Int(row, "C0") },
                    Counts = new uint[] { 1 }, CostType = Crystal, Cost = 30, Job = (uint)Tables.Int(row, "C5") };
        }

        /// <summary>The mission package 4000 (its head row) and its missions 4001-4002: reach a level (met once the hero has it), get the
        /// reward by mail; the package's claim takes every met mission's reward.</summary>
        static readonly (uint Id, int Type, int Num, uint Min, uint Max, int ClearValue, uint Reward, uint Count)[] s_Missions =
        {
            (4000, 1, 2, 4001, 4002, 0, 0, 0),
            (4001, 6, 0, 0, 0, 1, Gold, 500),
            (4002, 6, 0, 0, 0, 1, Crystal, 20),
        };

        static readonly (uint Id, string Code, string Name)[] s_PurchaseIds = { (1, "crystal_100", "Crystal x100") };

        public void Register(Router router)
        {
            router.On(WorldMap_CM_Protocol.CM_SHOP_ALLINFOS, AllInfos);
            router.On(WorldMap_CM_Protocol.CM_SHOP_BUY_PRE_CHECK, PreCheck);
            router.On(WorldMap_CM_Protocol.CM_SHOP_BUY, Buy);
            router.On(WorldMap_CM_Protocol.CM_SHOP_MISSION_COMPLETE, MissionComplete);
            router.On(WorldMap_CM_Protocol.CM_SHOP_PPURCHASELIMIT_INIT, LimitInit);
            router.On(WorldMap_CM_Protocol.CM_SHOP_COSTUME_INFOS, CostumeInfos);
            router.On(WorldMap_CM_Protocol.CM_SHOP_INAPP_RESERVE, InAppReserve);
        }

        static void Error(Session s, WorldMap_CM_Protocol request, E_ERR_PACKET code)
        {
            s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)request).U16((int)code));
        }

        static PacketWriter Text(PacketWriter w, string text)
        {
            return w.WCounted(text ?? "");
        }

        static ulong Now => (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        static PacketWriter Limits(PacketWriter w, Hero h)
        {
            List<Offer> limited = s_Offers.Where(o => o.Limit > 0).ToList();
            w.U16(limited.Count);
            foreach (Offer o in limited)
                w.U32(o.Id).U16(h.Part<Purchases>().Bought.GetValueOrDefault(o.Id)).U16(o.Limit).U64(0);
            return w;
        }

        // CSPACKET_SHOP_TBL_SHOP
        static void ShopRow(PacketWriter w, Offer o)
        {
            w.U32(o.Id).U16(o.Category).U16(1).U64(0).U64(Forever).U16(0).U16(1).U32(o.Goods[0]).U32(o.Counts[0]).U32(0)
                .U32(0).U16(0).U16(0).U32(0).U16(0).U32(o.CostType).U32(o.Cost).U16(0).U16(0).U16(0).U16((int)o.PurchaseId).U16(0).U16(0)
                .U8(o.Limit > 0 ? 1 : 0).U16(o.Limit).U16(0);
            foreach (string t in new[] { o.Name, o.Name, "", "", o.Icon, "", o.Limit > 0 ? "IDS_Shop_LimitValue" : "" })
                Text(w, t);
        }

        // CSPACKET_SHOP_TBL_PACKAGEGOODS
        static void PackageRow(PacketWriter w, Offer o)
        {
            w.U32(o.Id).U16(o.Category).U16(1);
            for (int i = 0; i < PackageSlots; i++)
                w.U32(i < o.Goods.Length ? (Items.ItemRow(o.Goods[i]) != null ? 1u : 0u) : uint.MaxValue); // goods type: ProductType 0 goods, 1 equipment (an item row); -1 for no goods
            for (int i = 0; i < PackageSlots; i++)
                w.U32(i < o.Goods.Length ? o.Goods[i] : 0u);
            for (int i = 0; i < PackageSlots; i++)
                w.U32(i < o.Counts.Length ? o.Counts[i] : 0u);
            w.U32(0).U32(o.CostType).U32(o.Cost).U16(0).U32(o.MissionPackage).U64(0).U64(Forever).U32(0).U32(o.Job).U32(o.PurchaseId)
                .U16(0).U16(0).U32(0).U32(0).U16(0);
            foreach (string t in new[] { o.Name, "", o.Icon, o.Icon, "", "" })
                Text(w, t);
            w.U8(o.Limit > 0 ? 1 : 0).U16(o.Limit).U16(0);
            Text(w, "");
            Text(w, "");
            w.U16(0);
        }

        static void AllInfos(Session s, PacketReader r)
        {
            uint version = r.U32();
            Hero h = s.Hero;
            if (h == null)
                return;
            Purchases p = h.Part<Purchases>();
            PacketWriter tables = new PacketWriter();
            tables.U8(PackageSlots).U8(RewardSlots);
            List<Offer> items = s_Offers.Where(o => o.Kind == 1).ToList(), packages = s_Offers.Where(o => o.Kind == 2).ToList();
            tables.U16(items.Count);
            items.ForEach(o => ShopRow(tables, o));
            tables.U16(packages.Count);
            packages.ForEach(o => PackageRow(tables, o));
            tables.U16(s_Missions.Length);
            foreach (var m in s_Missions)
            {
                tables.U32(m.Id).U16(m.Type).U16(m.Num).U32(m.Min).U32(m.Max).U16(1).U16(m.ClearValue);
                tables.I32(m.Reward != 0 ? 0 : -1).I32(-1).I32(-1).U32(m.Reward).U32(0).U32(0).U32(m.Count).U32(0).U32(0).U32(1);
                foreach (string t in new[] { "Mission " + m.Id, "", "", "", "", "", "" })
                    Text(tables, t);
            }
            tables.U16(s_PurchaseIds.Length);
            foreach (var pid in s_PurchaseIds)
            {
                tables.U32(pid.Id).U32(0).U32(0).U32(0);
                foreach (string t in new[] { pid.Id.ToString(), pid.Name, pid.Code, pid.Code, pid.Code })
                    Text(tables, t);
            }
            tables.U16(0);
            byte[] packed = ZLib(tables.Frame(0).Skip(8).ToArray());
            s.Send(WorldMap_SM_Protocol.SM_SHOP_ALLINFOS, w =>
            {
                w.U32(Version).U8(version == Version ? 0 : 1).U8(0).U16(0);
                w.U16(p.Packages.Count);
                foreach (BoughtPackage b in p.Packages)
                    w.U64(b.Idx).U32(b.Id).U16(b.Missions.Count).U16(Met(h, b)).U8(b.AllDone ? 1 : 0).U64(b.BuyDate).U64(b.AllDone ? Now : 0);
                w.U16(p.Packages.Sum(b => b.Missions.Count));
                foreach (BoughtPackage b in p.Packages)
                    foreach (uint m in b.Missions)
                        w.U64(b.Idx).U32(m).U32(Met(h, m) ? 1u : 0u).U8(b.Done.Contains(m) ? 2 : Met(h, m) ? 1 : 0).U64(0);
                Limits(w, h);
                w.Bytes(packed);
            });
        }

        static byte[] ZLib(byte[] plain)
        {
            MemoryStream packed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true))
                z.Write(plain, 0, plain.Length);
            return packed.ToArray();
        }

        // The offer a request names, and whether the hero may buy it now (its goods, its limit); an error is sent when not.
        static Offer Check(Session s, WorldMap_CM_Protocol request, uint version, uint id)
        {
            Offer o = s_Offers.FirstOrDefault(x => x.Id == id);
            Hero h = s.Hero;
            if (h == null)
                return null;
            if (version != Version)
                Error(s, request, E_ERR_PACKET.ERR_SHOP_VERSION_DIFFERENT);
            else if (o == null || o.PurchaseId != 0)
                Error(s, request, E_ERR_PACKET.ERR_SHOP_NOTEXIST_PRODUCT_DATA);
            else if (o.Limit > 0 && h.Part<Purchases>().Bought.GetValueOrDefault(o.Id) >= o.Limit)
                Error(s, request, E_ERR_PACKET.ERR_SHOP_PURCHASELIMIT_OVERBUY);
            else if (h.Goods.GetValueOrDefault((int)o.CostType) < o.Cost)
                Error(s, request, E_ERR_PACKET.ERR_SHOP_NOTENOUGH_COST);
            else
                return o;
            return null;
        }

        static void PreCheck(Session s, PacketReader r)
        {
            uint version = r.U32(), id = r.U32();
            int type = r.U8();
            if (Check(s, WorldMap_CM_Protocol.CM_SHOP_BUY_PRE_CHECK, version, id) != null)
                s.Send(WorldMap_SM_Protocol.SM_SHOP_BUY_PRE_CHECK, w => w.U32(version).U32(id).U8(type));
        }

        // The cost leaves the hero's goods, the offer's goods come in; a mission package starts its missions.
        static void Buy(Session s, PacketReader r)
        {
            uint version = r.U32(), id = r.U32();
            Offer o = Check(s, WorldMap_CM_Protocol.CM_SHOP_BUY, version, id);
            if (o == null)
                return;
            Hero h = s.Hero;
            Purchases p = h.Part<Purchases>();
            p.Bought[o.Id] = p.Bought.GetValueOrDefault(o.Id) + 1;
            var changed = new Dictionary<uint, ulong>();
            if (o.Cost > 0)
            {
                h.Goods[(int)o.CostType] = h.Goods.GetValueOrDefault((int)o.CostType) - o.Cost;
                changed[o.CostType] = 0;
            }
            // A costume (an item row of BaseInfo_Item) goes into the bag as equipment.
            List<EquipItem> equips = o.Goods.Where(g => Items.ItemRow(g) != null).Select(g => Items.NewEquip(g)).ToList();
            Items.BagOf(h).Equips.AddRange(equips);
            for (int i = 0; i < o.Goods.Length; i++)
            {
                if (Items.ItemRow(o.Goods[i]) != null)
                    continue;
                h.Goods[(int)o.Goods[i]] = h.Goods.GetValueOrDefault((int)o.Goods[i]) + o.Counts[i];
                changed[o.Goods[i]] = changed.GetValueOrDefault(o.Goods[i]) + o.Counts[i];
            }
            BoughtPackage bought = null;
            if (o.MissionPackage != 0)
            {
                var head = s_Missions.First(m => m.Id == o.MissionPackage);
                bought = new BoughtPackage { Idx = (ulong)State.NextId(), Id = o.Id, BuyDate = Now };
                for (uint m = head.Min; m <= head.Max; m++)
                    bought.Missions.Add(m);
                p.Packages.Add(bought);
            }
            // The goods' new totals come first (the store's top bar reads them when the buy's reply comes).
            foreach (uint goods in changed.Keys)
                s.Send(WorldMap_SM_Protocol.SM_HERO_WEALTH_INFO, w => w.U32(goods).U64((ulong)h.Goods[(int)goods]));
            s.Send(WorldMap_SM_Protocol.SM_SHOP_BUY, w =>
            {
                w.U32(Version).U16(changed.Count);
                foreach (KeyValuePair<uint, ulong> c in changed)
                    w.U32(c.Key).U64(c.Value).U64((ulong)h.Goods[(int)c.Key]);
                w.U16(equips.Count);
                equips.ForEach(e => e.Write(w));
                w.U16(0).U16(0);
                w.U16(bought == null ? 0 : 1);
                if (bought != null)
                    w.U64(bought.Idx).U32(bought.Id).U16(bought.Missions.Count).U16(Met(h, bought)).U8(0).U64(bought.BuyDate).U64(0).U64((ulong)h.Id);
                w.U16(bought == null ? 0 : bought.Missions.Count);
                if (bought != null)
                    foreach (uint m in bought.Missions)
                        w.U64(bought.Idx).U32(m).U32(Met(h, m) ? 1u : 0u).U8(Met(h, m) ? 1 : 0).U64(0);
            });
        }

        // A mission of a bought package is done when the hero has reached its level; its reward comes by mail (the purchase box).
        static void MissionComplete(Session s, PacketReader r)
        {
            ulong idx = r.U64();
            uint id = r.U32();
            Hero h = s.Hero;
            BoughtPackage b = h?.Part<Purchases>().Packages.FirstOrDefault(x => x.Idx == idx);
            // The package's own id claims every mission it holds (the mission store's claim), else one mission.
            bool whole = b != null && s_Offers.Any(o => o.Id == b.Id && o.MissionPackage == id);
            if (b == null || (!whole && !b.Missions.Contains(id)))
            {
                Error(s, WorldMap_CM_Protocol.CM_SHOP_MISSION_COMPLETE, E_ERR_PACKET.ERR_SHOP_CAN_NOT_FIND_BUY_PACKAGE_MISSION);
                return;
            }
            List<uint> claimed = (whole ? b.Missions : new List<uint> { id }).Where(m => !b.Done.Contains(m)).ToList();
            if (claimed.Count == 0)
            {
                Error(s, WorldMap_CM_Protocol.CM_SHOP_MISSION_COMPLETE, E_ERR_PACKET.ERR_SHOP_MISSION_ALREADY_COMPLETE);
                return;
            }
            if (!claimed.All(m => Met(h, m)))
            {
                Error(s, WorldMap_CM_Protocol.CM_SHOP_MISSION_COMPLETE, E_ERR_PACKET.ERR_SHOP_NOTENOUGH_COMPLETE_CONDITION);
                return;
            }
            foreach (uint c in claimed)
            {
                var m = s_Missions.First(x => x.Id == c);
                b.Done.Add(c);
                Mail.Deliver(h, new Post { Sender = "Shop", Box = 2, Message = "Mission " + c, ItemType = 0, ItemId = m.Reward, ItemValue = m.Count });
            }
            s.Send(WorldMap_SM_Protocol.SM_SHOP_MISSION_COMPLETE, w => w.U64(b.Idx).U16(b.Done.Count).U8(b.AllDone ? 1 : 0).U64(b.AllDone ? Now : 0)
                .U32(id).U32(1).U8(1).U64(Now));
        }

        // A mission is met once the hero has reached its level.
        static bool Met(Hero h, uint mission)
        {
            return h.Level >= s_Missions.First(x => x.Id == mission).ClearValue;
        }

        static int Met(Hero h, BoughtPackage b)
        {
            return b.Missions.Count(m => Met(h, m));
        }

        // A limit's count starts again (the client asks with an item that resets it).
        static void LimitInit(Session s, PacketReader r)
        {
            uint id = r.U32();
            if (s.Hero == null || !s_Offers.Any(o => o.Id == id && o.Limit > 0))
            {
                Error(s, WorldMap_CM_Protocol.CM_SHOP_PPURCHASELIMIT_INIT, E_ERR_PACKET.ERR_SHOP_NOTEXIST_PRODUCT_DATA);
                return;
            }
            s.Hero.Part<Purchases>().Bought.Remove(id);
            s.Send(WorldMap_SM_Protocol.SM_SHOP_PPURCHASELIMIT_INIT, w => w.U16(0).U32(id));
        }

        static void CostumeInfos(Session s, PacketReader r)
        {
            uint version = r.U32();
            if (s.Hero == null)
                return;
            List<Offer> costumes = s_Offers.Where(o => o.Kind == 3).ToList();
            s.Send(WorldMap_SM_Protocol.SM_SHOP_COSTUME_INFOS, w =>
            {
                w.U32(Version).U8(version == Version ? 0 : 1);
                Limits(w, s.Hero);
                w.U16(costumes.Count);
                costumes.ForEach(o => PackageRow(w, o));
            });
        }

        // An in-app product is reserved: the reply names the product and an order; the payment itself is the sign-in SDK's (unpaid here).
        static void InAppReserve(Session s, PacketReader r)
        {
            r.U8();
            string code = r.WZ();
            if (s.Hero == null || !s_PurchaseIds.Any(p => p.Code == code))
            {
                Error(s, WorldMap_CM_Protocol.CM_SHOP_INAPP_RESERVE, E_ERR_PACKET.ERR_SHOP_INVALID_PRODUCT);
                return;
            }
            string order = "{\"order\":\"" + State.NextId() + "\"}";
            s.Send(WorldMap_SM_Protocol.SM_SHOP_INAPP_RESERVE, w => Text(Text(w, code), order));
        }
    }
}
