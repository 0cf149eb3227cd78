// Stand-in for the game server's gacha box inventory (not the real server): the hero's boxes and box slots, opening the boxes (free once a day, else for BoxSlot_Info's cost) and buying a slot, with the plainest rule: a box gives a piece of the hero's class's equipment with RandomOption's first option.
using System;
using System.Collections.Generic;
using System.Linq;
using MMO;

namespace GameServer
{
    /// <summary>A hero's gacha box inventory (Gacha.Of(hero)): its slots, the boxes held (Gacha_Item ids), the next free opening (seconds since 1970).</summary>
    public sealed class GachaBoxes
    {
        public bool Filled;
        public int Slots = 2;
        public readonly List<uint> Boxes = new List<uint>();
        public long NextFree;
        /// <summary>The bead row (five grades, 0 an empty place): a monster's kill adds one; the fifth becomes a box (Combat.cs).</summary>
        public readonly byte[] Beads = new byte[5];
    }

    public sealed class Gacha : IArea
    {
        /// <summary>The hero's box inventory; a new hero holds one box of Gacha_Item's first row.</summary>
        public static GachaBoxes Of(Hero hero)
        {
            GachaBoxes g = hero.Part<GachaBoxes>();
            if (!g.Filled)
            {
                g.Filled = true;
                Dictionary<string, string> first = Tables.Rows("Gacha_Item").FirstOrDefault();
                if (first != null)
                    g.Boxes.Add((uint)Tables.Int(first, "ID"));
            }
            return g;
        }

        /// <summary>The lobby load info's box list (u16 count, u32 each).</summary>
        public static void WriteBoxes(PacketWriter p, Hero hero)
        {
            GachaBoxes g = Of(hero);
            p.U16(g.Boxes.Count);
            foreach (uint box in g.Boxes)
                p.U32(box);
        }

        static Dictionary<string, string> SlotRow(int slot)
        {
            return Tables.Rows("BoxSlot_Info").FirstOrDefault(x => Tables.Int(x, "SLOT_ID") == slot);
        }

        public void Register(Router router)
        {
            // Opening every box held: free (type 0) when the day's free opening is due, else for BoxSlot_Info's opening cost of that many boxes; each box gives a piece of the class's equipment (BaseInfo_Item's rows of the class in turn) with RandomOption's first option at its lowest value.
            router.On(WorldMap_CM_Protocol.CM_INVEN_GACHA_BOX_OPEN, (s, r) =>
            {
                int type = r.U8();
                GachaBoxes g = Of(s.Hero);
                long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                Dictionary<string, string> row = SlotRow(g.Boxes.Count);
                int wealth = Tables.Int(row, "OPEN_WEALTH", Items.Crystal);
                long cost = type == 0 ? 0 : Tables.Int(row, "OPEN_COST");
                List<EquipItem> given = new List<EquipItem>();
                if (g.Boxes.Count > 0 && (type == 0 ? g.NextFree <= now : Items.GoodsOf(s.Hero, wealth) >= cost))
                {
                    List<Dictionary<string, string>> equipment = Tables.Rows("BaseInfo_Item").Where(x => Tables.Int(x, "C5") == s.Hero.Class).ToList();
                    Dictionary<string, string> option = Tables.Rows("RandomOption").FirstOrDefault();
                    for (int i = 0; i < g.Boxes.Count && equipment.Count > 0; i++)
                    {
                        EquipItem e = Items.NewEquip((uint)Tables.Int(equipment[i % equipment.Count], "C0"));
                        e.OptionId[0] = (ushort)Tables.Int(option, "ID");
                        e.OptionValue[0] = (ushort)Tables.Int(option, "BASEVALUE_MIN");
                        given.Add(e);
                    }
                    Items.BagOf(s.Hero).Equips.AddRange(given);
                    g.Boxes.Clear();
                    if (type == 0)
                        g.NextFree = now + 24 * 3600;
                    else
                    {
                        Items.AddGoods(s.Hero, wealth, -cost);
                        Items.SendGoods(s, wealth);
                    }
                }
                s.Send(WorldMap_SM_Protocol.SM_INVEN_GACHA_BOX_OPEN, w =>
                {
                    w.U8(type).U32((uint)s.Hero.Level).U64((ulong)s.Hero.Exp).U64(0).U64(0)
                        .U64((ulong)Items.GoodsOf(s.Hero, Items.Crystal)).U64((ulong)g.NextFree);
                    w.U16(given.Count);
                    foreach (EquipItem e in given)
                        e.Write(w);
                    w.U16(0).U16(0);
                });
            });

            // A slot more, for BoxSlot_Info's price of the next slot.
            router.On(WorldMap_CM_Protocol.CM_INVEN_MMO_BUYSLOT, (s, r) =>
            {
                GachaBoxes g = Of(s.Hero);
                Dictionary<string, string> row = SlotRow(g.Slots + 1);
                int wealth = Tables.Int(row, "BUY_WEALTH", Items.Crystal);
                long cost = Tables.Int(row, "BUY_COST");
                if (row != null && Items.GoodsOf(s.Hero, wealth) >= cost)
                {
                    g.Slots++;
                    Items.AddGoods(s.Hero, wealth, -cost);
                    Items.SendGoods(s, wealth);
                }
                s.Send(WorldMap_SM_Protocol.SM_INVEN_MMO_BUYSLOT, w => w.U16(g.Slots).U64((ulong)Items.GoodsOf(s.Hero, wealth)));
            });
        }
    }
}
