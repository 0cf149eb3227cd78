// Stand-in for the game server's inventory area (not the real server): a hero's bag of equipment, stacked items and skill books, its worn sets, quick slots and the account's storage, kept per run; the inventory pushes at the lobby entry; equip, unequip, auto-equip, sets, costume view, use, sell, lock, share, quick slots, bag and storage slots, gacha boxes.
using System;
using System.Collections.Generic;
using System.Linq;
using CHAT;
using MMO;

namespace GameServer
{
    /// <summary>One piece of equipment (the 79-byte CSPACKET_EQUIPITEMINFO).</summary>
    public sealed class EquipItem
    {
        public ulong Id;
        public uint ItemId;
        public int Grade = 1;
        public int Level = 1;
        public uint Exp;
        public int Enchant;
        /// <summary>The item's kind (ItemKind, the table's item type).</summary>
        public int Kind;
        /// <summary>Random options by slot: status id and value.</summary>
        public readonly ushort[] OptionId = new ushort[7];
        public readonly ushort[] OptionValue = new ushort[7];
        public readonly uint[] Jewels = new uint[6];
        /// <summary>The equip set it is worn in (0: not worn) and the part it was put on.</summary>
        public int Set;
        public int Part;
        public bool Locked;

        public void Write(PacketWriter w)
        {
            w.U64(Id).U32(ItemId).U8(Grade).U8(Level).U32(Exp).U8(Enchant).U8(Kind);
            for (int i = 0; i < 7; i++)
                w.U16(OptionId[i]).U16(OptionValue[i]);
            w.Zeros(4);
            foreach (uint jewel in Jewels)
                w.U32(jewel);
            w.U8(Set).U8(0).U8(Locked ? 1 : 0);
        }
    }

    /// <summary>One skill book (the 19-byte CSPACKET_SKILLBOOKITEMINFO).</summary>
    public sealed class SkillBook
    {
        public ulong Id;
        public uint SkillId;
        public int Percent;
        public int LifeTime;
        public int Value;

        public void Write(PacketWriter w)
        {
            w.U64(Id).U32(SkillId).U16(Percent).U16(LifeTime).U16(Value).U8(0);
        }
    }

    /// <summary>A hero's inventory (hero.Part&lt;Bag&gt;()); Items.BagOf fills it with the first items on first use.</summary>
    public sealed class Bag
    {
        public bool Filled;
        public readonly List<EquipItem> Equips = new List<EquipItem>();
        /// <summary>Stacked items: table id to amount.</summary>
        public readonly SortedDictionary<uint, int> Counts = new SortedDictionary<uint, int>();
        public readonly List<SkillBook> Books = new List<SkillBook>();
        public int CurrentSet = 1;
        public int Slots = 100;
        public readonly Dictionary<int, uint> QuickSlots = new Dictionary<int, uint>();
        public readonly Dictionary<int, bool> CostumeShown = new Dictionary<int, bool>();
        public int GachaSlots = 1;

        public EquipItem Equip(ulong id)
        {
            return Equips.FirstOrDefault(e => e.Id == id);
        }

        public int Count(uint itemId)
        {
            return Counts.TryGetValue(itemId, out int n) ? n : 0;
        }

        public int AddCount(uint itemId, int delta)
        {
            int n = Math.Max(0, Count(itemId) + delta);
            if (n == 0)
                Counts.Remove(itemId);
            else
                Counts[itemId] = n;
            return n;
        }
    }

    /// <summary>The account's storage (account.Part&lt;Storage&gt;()).</summary>
    public sealed class Storage
    {
        public int Slots = 20;
        public long Gold;
        public readonly List<EquipItem> Equips = new List<EquipItem>();
        public readonly SortedDictionary<uint, int> Counts = new SortedDictionary<uint, int>();
        public readonly List<SkillBook> Books = new List<SkillBook>();
    }

    public sealed class Items : IArea
    {
        public const int Gold = 50000001;
        public const int Crystal = 50000002;
        public const int Cash = 50000010;

        /// <summary>The hero's bag; on first use it gets the first items of the data: one piece of each equipment row of its class, five of each stacked item and one of each skill book of the tables, and gold and crystals when the hero has none.</summary>
        public static Bag BagOf(Hero hero)
        {
            Bag bag = hero.Part<Bag>();
            if (bag.Filled)
                return bag;
            bag.Filled = true;
            // The equipment rows of the hero's class (BaseInfo_Item's job column), none worn yet.
            foreach (Dictionary<string, string> row in Tables.Rows("BaseInfo_Item").Where(r => Tables.Int(r, "C5") == hero.Class).GroupBy(r => Tables.Int(r, "C0")).Select(g => g.First()).Take(8))
                bag.Equips.Add(NewEquip((uint)Tables.Int(row, "C0")));
            foreach (string table in new[] { "MaterialItem", "UpgradeItem" })
                foreach (Dictionary<string, string> row in Tables.Rows(table))
                    bag.AddCount((uint)Tables.Int(row, "C0"), 5);
            foreach (Dictionary<string, string> row in Tables.Rows("Skill_SecretBook").Take(4))
                bag.Books.Add(new SkillBook { Id = (ulong)State.NextId(), SkillId = (uint)Tables.Int(row, "C0"), Percent = 100, LifeTime = 10, Value = 1 });
            if (!hero.Goods.ContainsKey(Gold))
                hero.Goods[Gold] = 100000;
            if (!hero.Goods.ContainsKey(Crystal))
                hero.Goods[Crystal] = 1000;
            return bag;
        }

        /// <summary>A new piece of equipment of a table row, with the row's grade and kind (a costume's item type 100-103 is its part, 0-3); from grade 5 on, with an option.</summary>
        public static EquipItem NewEquip(uint itemId)
        {
            Dictionary<string, string> row = ItemRow(itemId);
            int kind = Tables.Int(row, "C2");
            EquipItem e = new EquipItem { Id = (ulong)State.NextId(), ItemId = itemId, Kind = kind >= 100 ? kind - 100 : kind, Grade = Math.Max(1, Tables.Int(row, "C6")) };
            // Equipment of grade 5 and up comes with RandomOption's first option at its lowest value.
            Dictionary<string, string> option = e.Grade >= 5 ? Tables.Rows("RandomOption").FirstOrDefault() : null;
            if (option != null)
            {
                e.OptionId[0] = (ushort)Tables.Int(option, "ID");
                e.OptionValue[0] = (ushort)Tables.Int(option, "BASEVALUE_MIN");
            }
            return e;
        }

        public static Dictionary<string, string> ItemRow(uint itemId)
        {
            return Tables.Rows("BaseInfo_Item").FirstOrDefault(r => Tables.Int(r, "C0") == (int)itemId);
        }

        public static long GoodsOf(Hero hero, int type)
        {
            return hero.Goods.TryGetValue(type, out long v) ? v : 0;
        }

        public static long AddGoods(Hero hero, int type, long delta)
        {
            long v = Math.Max(0, GoodsOf(hero, type) + delta);
            hero.Goods[type] = v;
            return v;
        }

        /// <summary>The hero's inventory as the lobby entry pushes it: the equipment (with the worn sets), the stacked items, the skill books, the quick slots and the goods.</summary>
        public static void Enter(Session s)
        {
            Bag bag = BagOf(s.Hero);
            SendEquipList(s, bag);
            SendCountList(s, bag);
            s.Send(WorldMap_SM_Protocol.SM_INVEN_SKILLBOOK_INFO, w =>
            {
                w.U16(bag.Books.Count);
                foreach (SkillBook b in bag.Books)
                    b.Write(w);
            });
            foreach (KeyValuePair<int, long> goods in s.Hero.Goods)
                SendGoods(s, goods.Key);
            Growth.Enter(s);
        }

        public static void SendEquipList(Session s, Bag bag)
        {
            s.Send(WorldMap_SM_Protocol.SM_INVEN_EQUIP_INFO, w =>
            {
                w.U16(bag.Equips.Count);
                foreach (EquipItem e in bag.Equips)
                    e.Write(w);
            });
        }

        public static void SendCountList(Session s, Bag bag)
        {
            s.Send(WorldMap_SM_Protocol.SM_INVEN_COUNT_INFO, w =>
            {
                w.U16(bag.Counts.Count);
                foreach (KeyValuePair<uint, int> c in bag.Counts)
                    w.U32(c.Key).U16(c.Value);
            });
        }

        /// <summary>A goods total (SM_HERO_WEALTH_INFO: goods id, final value).</summary>
        public static void SendGoods(Session s, int type)
        {
            long v = GoodsOf(s.Hero, type);
            s.Send(WorldMap_SM_Protocol.SM_HERO_WEALTH_INFO, w => w.U32((uint)type).U64((ulong)v));
        }

        /// <summary>A stacked item's new amount in the bag (LOBBY_SM_ITEM_COUNTCHANGED: id, change, final amount).</summary>
        public static void SendCountChanged(Session s, uint itemId, int delta, int final)
        {
            s.Send(WorldMap_SM_Protocol.LOBBY_SM_ITEM_COUNTCHANGED, w => w.U32(itemId).I32(delta).U32((uint)final));
        }

        /// <summary>The sale price of a table row (BaseInfo_Item's price column; the material tables' price column).</summary>
        static long Price(uint itemId)
        {
            Dictionary<string, string> row = ItemRow(itemId);
            return row != null ? Tables.Int(row, "C20") : 0;
        }

        public void Register(Router router)
        {
            router.On(WorldMap_CM_Protocol.CM_INVEN_EQUIP_EQUIP, (s, r) =>
            {
                ulong id = r.U64();
                int set = r.U8();
                int part = r.U8();
                Bag bag = BagOf(s.Hero);
                EquipItem item = bag.Equip(id);
                if (item == null)
                    return;
                foreach (EquipItem other in bag.Equips.Where(e => e.Set == set && e.Part == part && e != item))
                    other.Set = 0;
                item.Set = set;
                item.Part = part;
                s.Send(WorldMap_SM_Protocol.SM_INVEN_EQUIP_EQUIP, w => w.U64(id).U8(set).U8(part));
            });
            router.On(WorldMap_CM_Protocol.CM_EQUIPITEM_UNEQUIP, (s, r) =>
            {
                int set = r.U8();
                int part = r.U8();
                foreach (EquipItem e in BagOf(s.Hero).Equips.Where(e => e.Set == set && e.Part == part))
                    e.Set = 0;
                s.Send(WorldMap_SM_Protocol.SM_EQUIPITEM_UNEQUIP, w => w.U8(set).U8(part));
            });
            router.On(WorldMap_CM_Protocol.CM_INVEN_EQUIP_AUTOEQUIP, (s, r) =>
            {
                int set = r.U8();
                Bag bag = BagOf(s.Hero);
                ulong[] ids = new ulong[8];
                for (int i = 0; i < 8; i++)
                {
                    ids[i] = r.U64();
                    EquipItem item = bag.Equip(ids[i]);
                    if (item == null)
                    {
                        ids[i] = 0;
                        continue;
                    }
                    foreach (EquipItem other in bag.Equips.Where(e => e.Set == set && e.Part == item.Kind && e != item))
                        other.Set = 0;
                    item.Set = set;
                    item.Part = item.Kind;
                }
                s.Send(WorldMap_SM_Protocol.SM_INVEN_EQUIP_AUTOEQUIP, w =>
                {
                    w.U8(set);
                    foreach (ulong id in ids)
                        w.U64(id);
                });
            });
            router.On(WorldMap_CM_Protocol.CM_EQUIPITEM_SET_CHANGE, (s, r) =>
            {
                int set = r.U16();
                BagOf(s.Hero).CurrentSet = set;
                s.Send(WorldMap_SM_Protocol.SM_EQUIPITEM_SET_CHANGE, w => w.U16(set));
            });
            router.On(WorldMap_CM_Protocol.CM_INVEN_COSTUME_SETTING_CHANGE, (s, r) =>
            {
                int slot = r.U8();
                bool show = r.U8() != 0;
                BagOf(s.Hero).CostumeShown[slot] = show;
                s.Send(WorldMap_SM_Protocol.SM_INVEN_COSTUME_SETTING_CHANGE, w => w.U8(slot).Bool(show));
            });
            router.On(WorldMap_CM_Protocol.CM_INVEN_EQUIP_ITEMLOCK, (s, r) =>
            {
                ulong id = r.U64();
                int locked = r.U8();
                EquipItem item = BagOf(s.Hero).Equip(id);
                if (item != null)
                    item.Locked = locked != 0;
                s.Send(WorldMap_SM_Protocol.SM_INVEN_EQUIP_ITEMLOCK, w => w.U64(id).U8(item != null && item.Locked ? 1 : 0));
            });

            // Sales: the items leave the bag and their table price is added to the gold.
            router.On(WorldMap_CM_Protocol.CM_INVEN_EQUIP_SELLITEM, (s, r) =>
            {
                Bag bag = BagOf(s.Hero);
                List<ulong> sold = new List<ulong>();
                int count = r.U16();
                for (int i = 0; i < count; i++)
                {
                    EquipItem item = bag.Equip(r.U64());
                    if (item == null || item.Locked || item.Set != 0)
                        continue;
                    bag.Equips.Remove(item);
                    AddGoods(s.Hero, Gold, Price(item.ItemId));
                    sold.Add(item.Id);
                }
                long gold = GoodsOf(s.Hero, Gold);
                s.Send(WorldMap_SM_Protocol.SM_INVEN_EQUIP_SELLITEM, w =>
                {
                    w.U64((ulong)gold).U16(sold.Count);
                    foreach (ulong id in sold)
                        w.U64(id);
                });
            });
            router.On(WorldMap_CM_Protocol.CM_INVEN_SKILLBOOK_SELLITEM, (s, r) =>
            {
                Bag bag = BagOf(s.Hero);
                List<ulong> sold = new List<ulong>();
                int count = r.U16();
                for (int i = 0; i < count; i++)
                {
                    ulong id = r.U64();
                    SkillBook book = bag.Books.FirstOrDefault(b => b.Id == id);
                    if (book == null)
                        continue;
                    bag.Books.Remove(book);
                    AddGoods(s.Hero, Gold, Tables.Int(SecretBookRow(book.SkillId), "C23"));
                    sold.Add(id);
                }
                long gold = GoodsOf(s.Hero, Gold);
                s.Send(WorldMap_SM_Protocol.SM_INVEN_SKILLBOOK_SELLITEM, w =>
                {
                    w.U64((ulong)gold).U16(sold.Count);
                    foreach (ulong id in sold)
                        w.U64(id);
                });
            });
            router.On(WorldMap_CM_Protocol.CM_INVEN_COUNT_SELLITEM, (s, r) =>
            {
                uint itemId = r.U32();
                int amount = Math.Min(r.U16(), BagOf(s.Hero).Count(itemId));
                int left = BagOf(s.Hero).AddCount(itemId, -amount);
                long gold = AddGoods(s.Hero, Gold, amount * CountPrice(itemId));
                s.Send(WorldMap_SM_Protocol.SM_INVEN_COUNT_SELLITEM, w => w.U32(itemId).U16(left).U64((ulong)gold));
            });

            // Use: one of the stack is spent (a potion's effect is the field's).
            router.On(WorldMap_CM_Protocol.CM_INVEN_COUNT_USE, (s, r) =>
            {
                uint itemId = r.U32();
                Bag bag = BagOf(s.Hero);
                int used = bag.Count(itemId) > 0 ? 1 : 0;
                int left = bag.AddCount(itemId, -used);
                s.Send(WorldMap_SM_Protocol.SM_INVEN_COUNT_USE, w => w.U32(itemId).U16(used).U16(left));
            });
            router.On(WorldMap_CM_Protocol.LOBBY_CM_ITEM_USE, (s, r) => UseItem(s, r, WorldMap_SM_Protocol.LOBBY_SM_ITEM_USE));
            router.On(WorldMap_CM_Protocol.FIELD_CM_ITEM_USE, (s, r) => UseItem(s, r, WorldMap_SM_Protocol.FIELD_SM_ITEM_USE));

            // Quick slots: the slot takes the item (0 empties it).
            router.On(WorldMap_CM_Protocol.LOBBY_CM_HERO_QUICKSLOTCHANGE, (s, r) => QuickSlot(s, r, WorldMap_SM_Protocol.LOBBY_SM_HERO_QUICKSLOTCHANGE));
            router.On(WorldMap_CM_Protocol.FIELD_CM_HERO_QUICKSLOTCHANGE, (s, r) => QuickSlot(s, r, WorldMap_SM_Protocol.FIELD_SM_HERO_QUICKSLOTCHANGE));

            // More bag slots for crystals, Wealth_Cost's price a slot.
            router.On(WorldMap_CM_Protocol.CM_INVEN_EQUIP_BUYSLOT, (s, r) =>
            {
                int qty = r.U16();
                Bag bag = BagOf(s.Hero);
                if (GoodsOf(s.Hero, Crystal) >= qty * SlotCost(51000001))
                {
                    AddGoods(s.Hero, Crystal, -qty * SlotCost(51000001));
                    bag.Slots += qty;
                }
                long crystal = GoodsOf(s.Hero, Crystal);
                s.Send(WorldMap_SM_Protocol.SM_INVEN_EQUIP_BUYSLOT, w => w.U16(bag.Slots).U64((ulong)crystal));
            });

            // Share: the chat server tells everyone in chat of the piece (its owner's name, the item, the owner's class).
            router.On(WorldMap_CM_Protocol.CM_INVEN_SHARE_ITEMINFO, (s, r) =>
            {
                EquipItem item = BagOf(s.Hero).Equip(r.U64());
                if (item == null)
                    return;
                foreach (Session chat in Server.Sessions(Channel.Chat))
                    chat.Send(Chat_SM_Protocol.SM_CHAT_SYSTEM_SHARE_ITEMINFO, w =>
                    {
                        w.WFixed(s.Hero.Name, 34);
                        item.Write(w);
                        w.U32((uint)s.Hero.Class);
                    });
            });

            RegisterStorage(router);

            // The lobby entry (Characters.cs answers LOBBY_CM_LOBBYINFO) is followed by the inventory's and growth's pushes.
            // Characters registers before Items (the core registers the areas by name).
            if (router.world.TryGetValue((uint)WorldMap_CM_Protocol.LOBBY_CM_LOBBYINFO, out Action<Session, PacketReader> lobbyInfo))
                router.world[(uint)WorldMap_CM_Protocol.LOBBY_CM_LOBBYINFO] = (s, r) =>
                {
                    lobbyInfo(s, r);
                    if (s.Hero != null)
                        Enter(s);
                };
        }

        /// <summary>Crystals for one bag or storage slot where Wealth_Cost has no row.</summary>
        public const int SlotPrice = 10;

        /// <summary>A slot's crystals: Wealth_Cost's first tier of the group (51000001 bag slots, 51000002 storage slots).</summary>
        static int SlotCost(int group)
        {
            return Tables.Int(Tables.Rows("Wealth_Cost").FirstOrDefault(x => Tables.Int(x, "C0") == group), "C2", SlotPrice);
        }

        static int CountPrice(uint itemId)
        {
            // MaterialItem's gold cost (column 7), UpgradeItem's price (column 8).
            Dictionary<string, string> row = Tables.Rows("MaterialItem").FirstOrDefault(x => Tables.Int(x, "C0") == (int)itemId);
            if (row != null)
                return Tables.Int(row, "C7");
            row = Tables.Rows("UpgradeItem").FirstOrDefault(x => Tables.Int(x, "C0") == (int)itemId);
            return Tables.Int(row, "C8");
        }

        public static Dictionary<string, string> SecretBookRow(uint id)
        {
            return Tables.Rows("Skill_SecretBook").FirstOrDefault(x => Tables.Int(x, "C0") == (int)id);
        }

        static void UseItem(Session s, PacketReader r, WorldMap_SM_Protocol reply)
        {
            uint itemId = r.U32();
            int count = (int)r.U32();
            if (Quests.ScrollHeld(s, itemId))
            {
                // A quest scroll whose quest is under way: refused, the scroll kept.
                s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32(r.Id).U16((int)E_ERR_PACKET.ERR_ITEM_USE_EXISTS_SCROLL_QUEST));
                return;
            }
            Bag bag = BagOf(s.Hero);
            int used = Math.Min(Math.Max(count, 1), bag.Count(itemId));
            int left = bag.AddCount(itemId, -used);
            s.Send(reply, w => w.U32(itemId).U32((uint)left).U16(0));
            Collection.PagesUsed(s, itemId, used);    // a monster's pages register in the collection book (Collection.cs)
            Quests.ScrollUsed(s, itemId);    // a quest scroll takes its quest on (Quests.cs)
        }

        static void QuickSlot(Session s, PacketReader r, WorldMap_SM_Protocol reply)
        {
            int slot = r.U16();
            uint itemId = r.U32();
            BagOf(s.Hero).QuickSlots[slot] = itemId;
            s.Send(reply, w => w.U16(slot).U32(itemId));
        }

        static void RegisterStorage(Router router)
        {
            router.On(WorldMap_CM_Protocol.CM_AWAREHOUSE_ITEM_INFO, (s, r) =>
            {
                Storage st = s.Account.Part<Storage>();
                s.Send(WorldMap_SM_Protocol.SM_AWAREHOUSE_ITEM_INFO, w =>
                {
                    w.U16(st.Slots).U64((ulong)st.Gold).U16(st.Equips.Count);
                    foreach (EquipItem e in st.Equips)
                        e.Write(w);
                    w.U16(st.Counts.Count);
                    foreach (KeyValuePair<uint, int> c in st.Counts)
                        w.U32(c.Key).U16(c.Value);
                    w.U16(st.Books.Count);
                    foreach (SkillBook b in st.Books)
                        b.Write(w);
                });
            });
            router.On(WorldMap_CM_Protocol.CM_AWAREHOUSE_GOLD_KEEP, (s, r) =>
            {
                Storage st = s.Account.Part<Storage>();
                long gold = Math.Min((long)r.U64(), GoodsOf(s.Hero, Gold));
                AddGoods(s.Hero, Gold, -gold);
                st.Gold += gold;
                SendGoods(s, Gold);
                s.Send(WorldMap_SM_Protocol.SM_AWAREHOUSE_GOLD_KEEP, w => w.U64((ulong)gold).U64((ulong)st.Gold).U64((ulong)GoodsOf(s.Hero, Gold)));
            });
            router.On(WorldMap_CM_Protocol.CM_AWAREHOUSE_GOLD_TAKE, (s, r) =>
            {
                Storage st = s.Account.Part<Storage>();
                long gold = Math.Min((long)r.U64(), st.Gold);
                st.Gold -= gold;
                AddGoods(s.Hero, Gold, gold);
                SendGoods(s, Gold);
                s.Send(WorldMap_SM_Protocol.SM_AWAREHOUSE_GOLD_TAKE, w => w.U64((ulong)gold).U64((ulong)st.Gold).U64((ulong)GoodsOf(s.Hero, Gold)));
            });
            router.On(WorldMap_CM_Protocol.CM_AWAREHOUSE_EQUIP_KEEP, (s, r) =>
            {
                ulong id = r.U64();
                Bag bag = BagOf(s.Hero);
                EquipItem item = bag.Equip(id);
                if (item == null)
                    return;
                // A worn item is not kept: the game's refusal (its tooltip).
                if (item.Set != 0)
                {
                    s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)WorldMap_CM_Protocol.CM_AWAREHOUSE_EQUIP_KEEP).U16((int)E_ERR_PACKET.ERR_AWAREHOUSE_NOTPERMIT_KEEP));
                    return;
                }
                bag.Equips.Remove(item);
                s.Account.Part<Storage>().Equips.Add(item);
                s.Send(WorldMap_SM_Protocol.SM_AWAREHOUSE_EQUIP_KEEP, w => w.U64(id));
            });
            router.On(WorldMap_CM_Protocol.CM_AWAREHOUSE_EQUIP_TAKE, (s, r) =>
            {
                ulong id = r.U64();
                Storage st = s.Account.Part<Storage>();
                EquipItem item = st.Equips.FirstOrDefault(e => e.Id == id);
                if (item == null)
                    return;
                st.Equips.Remove(item);
                BagOf(s.Hero).Equips.Add(item);
                s.Send(WorldMap_SM_Protocol.SM_AWAREHOUSE_EQUIP_TAKE, w => w.U64(id));
            });
            router.On(WorldMap_CM_Protocol.CM_AWAREHOUSE_SKILLBOK_KEEP, (s, r) =>
            {
                ulong id = r.U64();
                Bag bag = BagOf(s.Hero);
                SkillBook book = bag.Books.FirstOrDefault(b => b.Id == id);
                if (book == null)
                    return;
                bag.Books.Remove(book);
                s.Account.Part<Storage>().Books.Add(book);
                s.Send(WorldMap_SM_Protocol.SM_AWAREHOUSE_SKILLBOOK_KEEP, w => w.U64(id));
            });
            router.On(WorldMap_CM_Protocol.CM_AWAREHOUSE_SKILLBOK_TAKE, (s, r) =>
            {
                ulong id = r.U64();
                Storage st = s.Account.Part<Storage>();
                SkillBook book = st.Books.FirstOrDefault(b => b.Id == id);
                if (book == null)
                    return;
                st.Books.Remove(book);
                BagOf(s.Hero).Books.Add(book);
                s.Send(WorldMap_SM_Protocol.SM_AWAREHOUSE_SKILLBOOK_TAKE, w => w.U64(id));
            });
            // Stacked items: the storage's new amount (SM_AWAREHOUSE_COUNTITEM_QTY_CHANGED), the bag's new amount, then the reply.
            router.On(WorldMap_CM_Protocol.CM_AWAREHOUSE_COUNT_KEEP, (s, r) => MoveCount(s, r.U32(), r.U16(), true));
            router.On(WorldMap_CM_Protocol.CM_AWAREHOUSE_COUNT_TAKE, (s, r) => MoveCount(s, r.U32(), r.U16(), false));
            router.On(WorldMap_CM_Protocol.CM_AWAREHOUSE_SLOT_BUY, (s, r) =>
            {
                int qty = r.U16();
                Storage st = s.Account.Part<Storage>();
                if (GoodsOf(s.Hero, Crystal) >= qty * SlotCost(51000002))
                {
                    AddGoods(s.Hero, Crystal, -qty * SlotCost(51000002));
                    st.Slots += qty;
                    SendGoods(s, Crystal);
                }
                s.Send(WorldMap_SM_Protocol.SM_AWAREHOUSE_SLOT_BUY, w => w.U16(qty).U16(st.Slots));
            });
        }

        static void MoveCount(Session s, uint itemId, int qty, bool keep)
        {
            Bag bag = BagOf(s.Hero);
            Storage st = s.Account.Part<Storage>();
            int have = keep ? bag.Count(itemId) : (st.Counts.TryGetValue(itemId, out int n) ? n : 0);
            qty = Math.Min(qty, have);
            int delta = keep ? qty : -qty;
            int stored = (st.Counts.TryGetValue(itemId, out int m) ? m : 0) + delta;
            if (stored > 0)
                st.Counts[itemId] = stored;
            else
                st.Counts.Remove(itemId);
            int left = bag.AddCount(itemId, -delta);
            s.Send(WorldMap_SM_Protocol.SM_AWAREHOUSE_COUNTITEM_QTY_CHANGED, w => w.U32(itemId).I32(delta).U16(stored));
            SendCountChanged(s, itemId, -delta, left);
            s.Send(keep ? WorldMap_SM_Protocol.SM_AWAREHOUSE_COUNT_KEEP : WorldMap_SM_Protocol.SM_AWAREHOUSE_COUNT_TAKE);
        }
    }
}
