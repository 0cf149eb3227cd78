// Stand-in for the game server's crafting area (not the real server): the make-item limits and crafting by the rows of Normal_MakeItem, on the hero's bag (Items.cs), with the plainest rule: every try succeeds, its materials and cost are spent.
using System;
using System.Collections.Generic;
using System.Linq;
using MMO;

namespace GameServer
{
    /// <summary>How many of each limited recipe a hero has made (hero.Part&lt;Crafted&gt;()).</summary>
    public sealed class Crafted
    {
        public readonly SortedDictionary<uint, uint> Made = new SortedDictionary<uint, uint>();
    }

    public sealed class Crafting : IArea
    {
        public void Register(Router router)
        {
            // The limits: what the hero made of each recipe (index, quantity).
            router.On(WorldMap_CM_Protocol.CM_MAKE_ITEM_LIMIT_INFO, (s, r) => SendLimits(s));

            // Crafting: the recipe's amount times the request's count, when the bag holds the materials and the goods pay the cost; the materials and cost are spent (their new amounts pushed) and the made items given.
            router.On(WorldMap_CM_Protocol.CM_MAKE_ITEM, (s, r) =>
            {
                uint id = r.U32();
                int times = (int)Math.Max(1, r.U32());
                Dictionary<string, string> row = Tables.Rows("Normal_MakeItem").FirstOrDefault(x => Tables.Int(x, "INDEX") == (int)id);
                Bag bag = Items.BagOf(s.Hero);
                int costType = Tables.Int(row, "COST_IDX", Items.Gold);
                long cost = (long)Tables.Int(row, "COST_VALUE") * times;
                var materials = Enumerable.Range(1, 4).Select(i => (id: (uint)Tables.Int(row, "MATERIAL_IDX_" + i), count: Tables.Int(row, "MATERIAL_VALUE_" + i) * times)).Where(m => m.id != 0).ToList();
                bool made = row != null && Items.GoodsOf(s.Hero, costType) >= cost && materials.All(m => bag.Count(m.id) >= m.count);
                List<EquipItem> equips = new List<EquipItem>();
                if (made)
                {
                    Items.AddGoods(s.Hero, costType, -cost);
                    Items.SendGoods(s, costType);
                    foreach (var m in materials)
                        Items.SendCountChanged(s, m.id, -m.count, bag.AddCount(m.id, -m.count));
                    uint product = (uint)Tables.Int(row, "ITEM_IDX");
                    int amount = Math.Max(1, Tables.Int(row, "ITEM_VALUE", 1)) * times;
                    if (Tables.Int(row, "PRODUCT_ITEM_TYPE") == (int)ProductType.Equip)
                        for (int i = 0; i < amount; i++)
                            equips.Add(Items.NewEquip(product));
                    else
                        Items.SendCountChanged(s, product, amount, bag.AddCount(product, amount));
                    bag.Equips.AddRange(equips);
                    Crafted crafted = s.Hero.Part<Crafted>();
                    crafted.Made[id] = crafted.Made.GetValueOrDefault(id) + (uint)times;
                }
                s.Send(WorldMap_SM_Protocol.SM_MAKE_ITEM, w =>
                {
                    w.U32(id).U16(made ? times : 0);
                    for (int i = 0; made && i < times; i++)
                        w.U8((int)MakeResult.MAKEITEM_SUCCESS);
                    w.U16(equips.Count);
                    foreach (EquipItem e in equips)
                        e.Write(w);
                    w.U16(0);
                });
            });
        }

        static void SendLimits(Session s)
        {
            Crafted crafted = s.Hero.Part<Crafted>();
            s.Send(WorldMap_SM_Protocol.SM_MAKE_ITEM_LIMIT_INFO, w =>
            {
                w.U16(crafted.Made.Count);
                foreach (KeyValuePair<uint, uint> m in crafted.Made)
                    w.U32(m.Key).U32(m.Value);
            });
        }
    }
}
