// Stand-in for the game server's smithy area (not the real server): enchant, reinforce (level up), combine (upgrade), gems in and out, stone combining, option reroll, transcendence, disassembly and the restore box, on the hero's bag (Items.cs), with the plainest rules: every try succeeds, costs come from the tables in data/.
using System;
using System.Collections.Generic;
using System.Linq;
using MMO;

namespace GameServer
{
    /// <summary>A hero's disassembled equipment that can be bought back (hero.Part&lt;RestoreBox&gt;()).</summary>
    public sealed class RestoreBox
    {
        public readonly List<EquipItem> Items = new List<EquipItem>();
        /// <summary>Each item's expiry (seconds from 1970, UTC), by its id.</summary>
        public readonly Dictionary<ulong, long> Expires = new Dictionary<ulong, long>();
    }

    public sealed class Smithy : IArea
    {
        /// <summary>The next enchant level's cost, as the data gives it: Enchant_Data's cost of the item (its id less 1000 a grade above 1) times level / 30 (to level 30), in Enchant_Define's goods of the level.</summary>
        public static long EnchantCost(EquipItem item, out int costType)
        {
            int level = item.Enchant + 1;
            int code = (int)item.ItemId - (item.Grade - 1) * 1000;
            Dictionary<string, string> data = Tables.Rows("Enchant_Data").FirstOrDefault(x => Tables.Int(x, "C0") == code);
            Dictionary<string, string> define = Tables.Rows("Enchant_Define").FirstOrDefault(x => Tables.Int(x, "C0") == level);
            costType = Tables.Int(define, "C1", Items.Gold);
            if (data == null || define == null)
                return 0;
            float baseValue = Tables.Int(data, "C2");
            return level <= 30 ? (long)(baseValue * level / 30f) : (long)baseValue;
        }

        /// <summary>A System_Variable row's value by its id (the fallback when the data has no such row).</summary>
        static int SystemValue(int id, int fallback)
        {
            return Tables.Int(Tables.Rows("System_Variable").FirstOrDefault(x => Tables.Int(x, "ID") == id), "VALUE", fallback);
        }

        /// <summary>An item's LevelUpInfo_Item row (reinforce gold, combine's next item and cost).</summary>
        public static Dictionary<string, string> LevelUpRow(uint itemId)
        {
            return Tables.Rows("LevelUpInfo_Item").FirstOrDefault(x => Tables.Int(x, "ID") == (int)itemId);
        }

        /// <summary>The LevelUpExp_Item row of an item's level (BaseInfo_Item's exp id plus its level).</summary>
        static Dictionary<string, string> ExpRow(EquipItem item)
        {
            int row = Tables.Int(Items.ItemRow(item.ItemId), "C21") + item.Level;
            return Tables.Rows("LevelUpExp_Item").FirstOrDefault(x => Tables.Int(x, "ID") == row);
        }

        public void Register(Router router)
        {
            // Enchant: one level up for its cost (EnchantCost), each material item given (enchant scrolls) spent once; the enchant level stops at the row's top (ENCHANT_MAX_LEVEL); a success is announced in every chat (Chat.EnchantNotice).
            router.On(WorldMap_CM_Protocol.CM_INVEN_EQUIP_ENCHANT, (s, r) =>
            {
                ulong id = r.U64();
                Bag bag = Items.BagOf(s.Hero);
                EquipItem item = bag.Equip(id);
                if (item == null)
                    return;
                for (int i = 0; i < 4; i++)
                {
                    uint material = r.U32();
                    if (material != 0)
                        Items.SendCountChanged(s, material, -1, bag.AddCount(material, -1));
                }
                int old = item.Enchant;
                int top = Math.Max(1, Tables.Int(Items.ItemRow(item.ItemId), "C33", 10));
                long cost = EnchantCost(item, out int costType);
                if (item.Enchant < top && Items.GoodsOf(s.Hero, costType) >= cost)
                {
                    item.Enchant++;
                    Items.AddGoods(s.Hero, costType, -cost);
                    Items.SendGoods(s, costType);
                    Chat.EnchantNotice(s.Hero, item);
                }
                s.Send(WorldMap_SM_Protocol.SM_INVEN_EQUIP_ENCHANT, w => w.U64(id).U8(old).U8(item.Enchant).U8((int)ITEM_ENCHANT_RESULT.SUCCESS).U8(0));
            });

            // Reinforce: the materials (other equipment, neither worn nor locked) leave the bag for LevelUpInfo_Item's gold each and give LevelUpExp_Item's exp of their level; the item levels by LevelUpExp_Item's need of its level, to the row's top level.
            router.On(WorldMap_CM_Protocol.CM_INVEN_EQUIP_LEVELUP, (s, r) =>
            {
                ulong id = r.U64();
                Bag bag = Items.BagOf(s.Hero);
                EquipItem item = bag.Equip(id);
                ulong[] used = new ulong[10];
                for (int i = 0; i < 10; i++)
                {
                    ulong m = r.U64();
                    EquipItem material = bag.Equip(m);
                    long gold = material == null ? 0 : Tables.Int(LevelUpRow(material.ItemId), "LEVELUP_GOLDCOST");
                    if (item == null || material == null || material == item || material.Set != 0 || material.Locked || Items.GoodsOf(s.Hero, Items.Gold) < gold)
                        continue;
                    bag.Equips.Remove(material);
                    Items.AddGoods(s.Hero, Items.Gold, -gold);
                    item.Exp += (uint)Tables.Int(ExpRow(material), "GIVE_EXP");
                    used[i] = m;
                }
                if (item == null)
                    return;
                int top = Math.Max(1, Tables.Int(Items.ItemRow(item.ItemId), "C24", 10));
                for (int need = Tables.Int(ExpRow(item), "NEED_EXP"); need > 0 && item.Exp >= need && item.Level < top; need = Tables.Int(ExpRow(item), "NEED_EXP"))
                {
                    item.Exp -= (uint)need;
                    item.Level++;
                }
                s.Send(WorldMap_SM_Protocol.SM_INVEN_EQUIP_LEVELUP, w =>
                {
                    w.U64(id).U8(item.Level).U32(item.Exp);
                    foreach (ulong m in used)
                        w.U64(m);
                    w.U64((ulong)Items.GoodsOf(s.Hero, Items.Gold));
                });
            });

            // Combine: at its top level the item becomes LevelUpInfo_Item's upgrade item for its gold and stones (the next grade's row of its kind and class when the row names none); the equipment materials and one supplement stone are spent.
            router.On(WorldMap_CM_Protocol.CM_INVEN_EQUIP_UPGRADE, (s, r) =>
            {
                ulong id = r.U64();
                uint stone = r.U32();
                ulong[] materials = { r.U64(), r.U64() };
                Bag bag = Items.BagOf(s.Hero);
                EquipItem item = bag.Equip(id);
                if (item == null)
                    return;
                Dictionary<string, string> row = Items.ItemRow(item.ItemId);
                Dictionary<string, string> levelUp = LevelUpRow(item.ItemId);
                Dictionary<string, string> next = Items.ItemRow((uint)Tables.Int(levelUp, "UPGRADE_ID"))
                    ?? Tables.Rows("BaseInfo_Item").FirstOrDefault(x => Tables.Int(x, "C2") == Tables.Int(row, "C2") && Tables.Int(x, "C5") == Tables.Int(row, "C5") && Tables.Int(x, "C6") == Tables.Int(row, "C6") + 1);
                long gold = Tables.Int(levelUp, "UPGRADE_GOLDCOST");
                uint soul = (uint)Tables.Int(levelUp, "UPGRADE_STONE_ID");
                int souls = Tables.Int(levelUp, "UPGRADE_STONE_VALUE");
                int stoneLeft = stone != 0 ? bag.Count(stone) : 0;
                if (next != null && Items.GoodsOf(s.Hero, Items.Gold) >= gold && (soul == 0 || bag.Count(soul) >= souls))
                {
                    foreach (ulong m in materials)
                        bag.Equips.RemoveAll(e => e.Id == m && e != item);
                    if (stone != 0)
                        stoneLeft = bag.AddCount(stone, -1);
                    if (soul != 0 && souls > 0)
                        Items.SendCountChanged(s, soul, -souls, bag.AddCount(soul, -souls));
                    Items.AddGoods(s.Hero, Items.Gold, -gold);
                    item.ItemId = (uint)Tables.Int(next, "C0");
                    item.Grade = Math.Max(1, Tables.Int(next, "C6"));
                }
                s.Send(WorldMap_SM_Protocol.SM_INVEN_EQUIP_UPGRADE, w =>
                {
                    w.U64(id).U32(item.ItemId).U16(0).U32(0).U8(0).U32(stone).U16(stoneLeft);
                    foreach (ulong m in materials)
                        w.U64(m);
                    w.U64((ulong)Items.GoodsOf(s.Hero, Items.Gold));
                });
            });

            // Gems: one of the bag's gems into a socket of the item (the request's socket counts from 1), or the socket emptied and its gem back in the bag.
            router.On(WorldMap_CM_Protocol.CM_INVEN_EQUIP_JEWEL_MOUNT, (s, r) =>
            {
                ulong id = r.U64();
                int slot = r.U8();
                uint gem = r.U32();
                Bag bag = Items.BagOf(s.Hero);
                EquipItem item = bag.Equip(id);
                if (item == null || slot < 1 || slot > item.Jewels.Length || bag.Count(gem) <= 0)
                    return;
                item.Jewels[slot - 1] = gem;
                int left = bag.AddCount(gem, -1);
                s.Send(WorldMap_SM_Protocol.SM_INVEN_EQUIP_JEWEL_MOUNT, w => w.U64(id).U8(slot).U32(gem).U16(left));
            });
            router.On(WorldMap_CM_Protocol.CM_INVEN_EQUIP_JEWEL_UNMOUNT, (s, r) =>
            {
                ulong id = r.U64();
                int slot = r.U8();
                Bag bag = Items.BagOf(s.Hero);
                EquipItem item = bag.Equip(id);
                if (item == null || slot < 1 || slot > item.Jewels.Length)
                    return;
                uint gem = item.Jewels[slot - 1];
                item.Jewels[slot - 1] = 0;
                if (gem != 0)
                    Items.SendCountChanged(s, gem, 1, bag.AddCount(gem, 1));
                s.Send(WorldMap_SM_Protocol.SM_INVEN_EQUIP_JEWEL_UNMOUNT, w => w.U64(id).U8(slot));
            });

            // Stone combining: the request's amount of the next stone (UpgradeItem's upgrade id) for its upgrade amount of this one each, and its gold.
            router.On(WorldMap_CM_Protocol.CM_INVEN_COUNT_UPGRADEITEM_COMBINE, (s, r) =>
            {
                uint itemId = r.U32();
                int want = r.U16();
                Bag bag = Items.BagOf(s.Hero);
                Dictionary<string, string> row = Tables.Rows("UpgradeItem").FirstOrDefault(x => Tables.Int(x, "C0") == (int)itemId);
                uint next = (uint)Tables.Int(row, "C5");
                int each = Math.Max(1, Tables.Int(row, "C6", 1));
                int gold = Tables.Int(row, "C7");
                if (next != 0 && bag.Count(itemId) >= want * each && Items.GoodsOf(s.Hero, Items.Gold) >= (long)want * gold)
                {
                    bag.AddCount(itemId, -want * each);
                    bag.AddCount(next, want);
                    Items.AddGoods(s.Hero, Items.Gold, -(long)want * gold);
                }
                s.Send(WorldMap_SM_Protocol.SM_INVEN_COUNT_UPGRADEITEM_COMBINE, w => w.U32(itemId).U16(bag.Count(itemId)).U32(next).U16(bag.Count(next)).U64((ulong)Items.GoodsOf(s.Hero, Items.Gold)));
            });

            // Option reroll: each chosen slot that holds an option gets RandomOption's next row (in turn) at its lowest value, for BaseInfo_Item's reroll cost in its goods, plus RandomOption's cost of each option kept.
            router.On(WorldMap_CM_Protocol.CM_INVEN_EQUIP_OPTION_CHANGE, (s, r) =>
            {
                ulong id = r.U64();
                byte[] chosen = r.Bytes(7);
                EquipItem item = Items.BagOf(s.Hero).Equip(id);
                if (item == null)
                    return;
                List<Dictionary<string, string>> options = Tables.Rows("RandomOption");
                Dictionary<string, string> row = Items.ItemRow(item.ItemId);
                int wealth = Tables.Int(row, "C25", Items.Crystal);
                long cost = Tables.Int(row, "C19");
                for (int i = 0; i < 7; i++)
                    if (chosen[i] == 0 && item.OptionId[i] != 0)
                        cost += Tables.Int(options.FirstOrDefault(x => Tables.Int(x, "ID") == item.OptionId[i]), "ADD_RANDOPTION_COST");
                bool paid = options.Count > 0 && Items.GoodsOf(s.Hero, wealth) >= cost;
                if (paid)
                {
                    Items.AddGoods(s.Hero, wealth, -cost);
                    Items.SendGoods(s, wealth);
                }
                s.Send(WorldMap_SM_Protocol.SM_INVEN_EQUIP_OPTION_CHANGE, w =>
                {
                    w.U64(id).U64((ulong)Items.GoodsOf(s.Hero, Items.Crystal));
                    for (int i = 0; i < 7; i++)
                    {
                        if (paid && chosen[i] != 0 && item.OptionId[i] != 0)
                        {
                            int at = options.FindIndex(x => Tables.Int(x, "ID") == item.OptionId[i]);
                            Dictionary<string, string> next = options[(at + 1) % options.Count];
                            item.OptionId[i] = (ushort)Tables.Int(next, "ID");
                            item.OptionValue[i] = (ushort)Tables.Int(next, "BASEVALUE_MIN");
                            w.U16(item.OptionId[i]).U32(item.OptionValue[i]).U8(i);
                        }
                        else
                            w.U16(0).U32(0).U8(i);
                    }
                });
            });

            // Transcendence (type 1 an option, 2 a gem socket): the material equipment (not the item, not worn) is spent with System_Variable's cost of the
            // item's grade (5007/5006/5005 for grades 5/6/7, in 5004's goods); it always takes: type 1 adds RandomOption's first option at its lowest value
            // in the next empty slot, type 2 one more socket (the quality grade). A transcendence is announced in every chat (Chat.TranscendNotice). Refused (no material, too few goods): result 0, nothing spent.
            router.On(WorldMap_CM_Protocol.CM_INVEN_ITEM_TRANSCEND, (s, r) =>
            {
                int type = r.U8();
                ulong id = r.U64();
                r.U8();
                r.U8();
                ulong materialId = r.U64();
                Bag bag = Items.BagOf(s.Hero);
                EquipItem item = bag.Equip(id);
                EquipItem material = bag.Equip(materialId);
                if (item == null)
                    return;
                int wealth = SystemValue(5004, Items.Gold);
                long cost = item.Grade >= 5 && item.Grade <= 7 ? SystemValue(5012 - item.Grade, 0) : 0;
                Dictionary<string, string> option = Tables.Rows("RandomOption").FirstOrDefault();
                int slot = Array.IndexOf(item.OptionId, (ushort)0);
                bool done = material != null && material != item && material.Set == 0 && Items.GoodsOf(s.Hero, wealth) >= cost
                    && (type == 1 ? option != null && slot >= 0 : type == 2 && item.Grade < item.Jewels.Length);
                uint optionId = 0, optionValue = 0;
                if (done)
                {
                    bag.Equips.Remove(material);
                    Items.AddGoods(s.Hero, wealth, -cost);
                    Items.SendGoods(s, wealth);
                    if (type == 1)
                    {
                        item.OptionId[slot] = (ushort)(optionId = (uint)Tables.Int(option, "ID"));
                        item.OptionValue[slot] = (ushort)(optionValue = (uint)Tables.Int(option, "BASEVALUE_MIN"));
                    }
                    else
                        item.Grade++;
                    Chat.TranscendNotice(s.Hero, item, type);
                }
                s.Send(WorldMap_SM_Protocol.SM_INVEN_ITEM_TRANSCEND, w => w.U8(done ? 1 : 0).U64(id).U32(optionId).U32(optionValue).U32((uint)item.Grade).U64(done ? materialId : 0));
            });
            router.On(WorldMap_CM_Protocol.CM_INVEN_ITEM_TRANSCEND_ENCHANT, (s, r) =>
            {
                ulong id = r.U64();
                ulong material = r.U64();
                Bag bag = Items.BagOf(s.Hero);
                EquipItem item = bag.Equip(id);
                if (item == null)
                    return;
                bag.Equips.RemoveAll(e => e.Id == material && e != item);
                item.Enchant++;
                s.Send(WorldMap_SM_Protocol.SM_INVEN_ITEM_TRANSCEND_ENCHANT, w => w.U8(1).U64(id).U8(item.Enchant).U64(material));
            });

            // Disassembly: the item goes to the restore box and gives the row's disassembly item (DISASSEMBLE_ITEM, its minimum count).
            router.On(WorldMap_CM_Protocol.CM_INVEN_EQUIP_DISASSEMBLE, (s, r) =>
            {
                ulong id = r.U64();
                Bag bag = Items.BagOf(s.Hero);
                EquipItem item = bag.Equip(id);
                if (item == null || item.Set != 0 || item.Locked)
                    return;
                bag.Equips.Remove(item);
                s.Hero.Part<RestoreBox>().Items.Add(item);
                s.Hero.Part<RestoreBox>().Expires[item.Id] = DateTimeOffset.UtcNow.AddDays(1).ToUnixTimeSeconds();
                Dictionary<string, string> row = Items.ItemRow(item.ItemId);
                uint gives = (uint)Tables.Int(row, "C52");
                int count = Math.Max(1, Tables.Int(row, "C53", 1));
                if (gives != 0)
                    Items.SendCountChanged(s, gives, count, bag.AddCount(gives, count));
                s.Send(WorldMap_SM_Protocol.SM_INVEN_EQUIP_DISASSEMBLE, w =>
                {
                    w.U64(id).U16(gives != 0 ? 1 : 0);
                    if (gives != 0)
                        w.U32(gives).U16(bag.Count(gives));
                });
            });
            // The restore box's list: each disassembled item with its expiry (seconds from 1970, UTC), a day after its disassembly.
            router.On(WorldMap_CM_Protocol.CM_INVEN_EQUIP_RESTOREBOX_LIST, (s, r) =>
            {
                RestoreBox box = s.Hero.Part<RestoreBox>();
                s.Send(WorldMap_SM_Protocol.SM_INVEN_EQUIP_RESTOREBOX_LIST, w =>
                {
                    w.U16(box.Items.Count);
                    foreach (EquipItem e in box.Items)
                        w.U64(e.Id).U32(e.ItemId).U8(e.Grade).U8(e.Level).U8(e.Enchant).U8(0).U64((ulong)box.Expires[e.Id]);
                });
            });
            // Buying back: System_Variable's cost (5002 of the material item 5001, as the restore list shows it) leaves the bag; the item returns to it.
            router.On(WorldMap_CM_Protocol.CM_INVEN_EQUIP_RESTORE, (s, r) =>
            {
                ulong id = r.U64();
                RestoreBox box = s.Hero.Part<RestoreBox>();
                Bag bag = Items.BagOf(s.Hero);
                EquipItem item = box.Items.FirstOrDefault(e => e.Id == id);
                uint costItem = (uint)SystemValue(5001, 0);
                int cost = SystemValue(5002, 0);
                if (item == null || bag.Count(costItem) < cost)
                    return;
                box.Items.Remove(item);
                box.Expires.Remove(id);
                bag.Equips.Add(item);
                if (costItem != 0 && cost > 0)
                    Items.SendCountChanged(s, costItem, -cost, bag.AddCount(costItem, -cost));
                s.Send(WorldMap_SM_Protocol.SM_INVEN_EQUIP_RESTORE, item.Write);
            });
        }
    }
}
