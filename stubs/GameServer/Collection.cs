// Stand-in for the game server's monster collection book: each hero's registered pages and levels a monster, the
// area rewards taken; replies built from the request, that per-run state and the tables Journal_Stat and Zone_Reward in data/.
using System.Collections.Generic;
using System.Linq;
using MMO;

namespace GameServer
{
    /// <summary>A hero's book: per monster (its page item), the Journal_Stat row it stands at and the pages registered toward the next level; the areas whose reward is taken.</summary>
    public sealed class BookState
    {
        public readonly Dictionary<uint, (uint Row, uint Value)> Monsters = new Dictionary<uint, (uint Row, uint Value)>();
        public readonly HashSet<uint> AreaRewards = new HashSet<uint>();
    }

    public sealed class Collection : IArea
    {
        public void Register(Router router)
        {
            router.On(WorldMap_CM_Protocol.CM_MONSTERBOOK_INFO, Info);
            router.On(WorldMap_CM_Protocol.CM_MONSTERBOOK_LEVELUP, LevelUp);
            router.On(WorldMap_CM_Protocol.CM_MONSTERBOOK_ACCEPT_GROUP_REWARD, AreaReward);
        }

        static List<Dictionary<string, string>> Rows()
        {
            return Tables.Rows("Journal_Stat");
        }

        static Dictionary<string, string> Row(uint id)
        {
            return Rows().FirstOrDefault(x => Tables.Int(x, "ID") == (int)id);
        }

        /// <summary>The monsters of an area (Journal_Stat's BASEMAP_ID): each one's row for the hero, its level-1 row at first.</summary>
        static List<(uint Item, uint Row, uint Value)> Area(Hero h, uint area)
        {
            BookState b = h.Part<BookState>();
            return Rows().Where(x => Tables.Int(x, "BASEMAP_ID") == (int)area && Tables.Int(x, "JOURNAL_LV") == 1).Select(x =>
            {
                uint item = (uint)Tables.Int(x, "ITEM_ID");
                (uint Row, uint Value) at = b.Monsters.TryGetValue(item, out (uint Row, uint Value) v) ? v : ((uint)Tables.Int(x, "ID"), 0u);
                return (item, at.Row, at.Value);
            }).ToList();
        }

        // Request_MonsterBookInfo: the area (a BaseMap id). Its reward taken or not, its monsters' rows and registered pages.
        static void Info(Session s, PacketReader r)
        {
            uint area = r.U32();
            List<(uint Item, uint Row, uint Value)> monsters = Area(s.Hero, area);
            s.Send(WorldMap_SM_Protocol.SM_MONSTERBOOK_INFO, w =>
            {
                w.Bool(s.Hero.Part<BookState>().AreaRewards.Contains(area)).U16(monsters.Count);
                foreach ((uint item, uint row, uint value) in monsters)
                    w.U32(row).U32(value);
            });
        }

        /// <summary>
        /// A monster's pages used from the bag (Items.cs's item use): registered toward its next level (Journal_Stat's
        /// JOURNAL_LEVELUP_COST); the book's entry is told (SM_MONSTERBOOK_ITEM_USE). Whether the item is a page.
        /// </summary>
        public static bool PagesUsed(Session s, uint item, int count)
        {
            Dictionary<string, string> first = Rows().FirstOrDefault(x => Tables.Int(x, "ITEM_ID") == (int)item && Tables.Int(x, "JOURNAL_LV") == 1);
            if (first == null)
                return false;
            BookState b = s.Hero.Part<BookState>();
            (uint Row, uint Value) at = b.Monsters.TryGetValue(item, out (uint Row, uint Value) v) ? v : ((uint)Tables.Int(first, "ID"), 0u);
            at.Value += (uint)count;
            b.Monsters[item] = at;
            s.Send(WorldMap_SM_Protocol.SM_MONSTERBOOK_ITEM_USE, w => w.U32(item).U32(at.Row).U32(at.Value));
            return true;
        }

        // Request_MonsterBookLevelup: the monster's page item. With its level's cost registered it goes to the row's next
        // level (JOURNAL_NEXT_LV), the cost spent, the rest kept; the reply carries its new row and the pages held.
        static void LevelUp(Session s, PacketReader r)
        {
            uint item = r.U32();
            BookState b = s.Hero.Part<BookState>();
            Dictionary<string, string> row = b.Monsters.TryGetValue(item, out (uint Row, uint Value) at) ? Row(at.Row) : null;
            int next = Tables.Int(row, "JOURNAL_NEXT_LV");
            if (row == null || next == 0 || at.Value < Tables.Int(row, "JOURNAL_LEVELUP_COST"))
            {
                s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)WorldMap_CM_Protocol.CM_MONSTERBOOK_LEVELUP).U16((int)E_ERR_PACKET.ERROR_MONSTERBOOK_NOTENOUGH_COUNT));
                return;
            }
            uint left = at.Value - (uint)Tables.Int(row, "JOURNAL_LEVELUP_COST");
            b.Monsters[item] = ((uint)next, left);
            int held = Items.BagOf(s.Hero).Count(item);
            s.Send(WorldMap_SM_Protocol.SM_MONSTERBOOK_LEVELUP, w => w.U32((uint)next).U32(left).U16(0).U16(1).U32(item).U16(held));
        }

        // Request_MonsterbookAcceptGroupReward: the area. Once every monster of it is past level 1 and the reward is not taken,
        // its Zone_Reward row's goods are given (and their total pushed).
        static void AreaReward(Session s, PacketReader r)
        {
            uint area = r.U32();
            Hero h = s.Hero;
            BookState b = h.Part<BookState>();
            List<(uint Item, uint Row, uint Value)> monsters = Area(h, area);
            Dictionary<string, string> reward = Tables.Rows("Zone_Reward").FirstOrDefault(x => Tables.Int(x, "ID") == (int)area);
            if (reward == null || b.AreaRewards.Contains(area) || monsters.Count == 0 || monsters.Any(m => Tables.Int(Row(m.Row), "JOURNAL_LV") <= 1))
            {
                s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)WorldMap_CM_Protocol.CM_MONSTERBOOK_ACCEPT_GROUP_REWARD).U16((int)E_ERR_PACKET.ERROR_MONSTERBOOK_ALREADY_RECEIVE_REWARD));
                return;
            }
            b.AreaRewards.Add(area);
            int goods = Tables.Int(reward, "REWARD_ITEM_ID"), count = Tables.Int(reward, "REWARD_ITEM_COUNT");
            h.Goods.TryGetValue(goods, out long have);
            h.Goods[goods] = have + count;
            s.Send(WorldMap_SM_Protocol.SM_HERO_WEALTH_INFO, w => w.U32((uint)goods).U64((ulong)(have + count)));
            s.Send(WorldMap_SM_Protocol.SM_MONSTERBOOK_ACCEPT_GROUP_REWARD, w =>
                w.U32(area).U16(1).U32((uint)goods).U64((ulong)count).U64((ulong)(have + count)).U16(0).U16(0).U16(0));
        }
    }
}
