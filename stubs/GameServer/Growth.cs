// Stand-in for the game server's character growth area (not the real server): stat points, skills and their points, skill books in skills, the class's job step, titles and the hero's rename, kept per run from the tables in data/.
using System;
using System.Collections.Generic;
using System.Linq;
using MMO;

namespace GameServer
{
    /// <summary>A hero's growth (hero.Part&lt;Growing&gt;()): spent stat points, skills, skill points, the job step and titles.</summary>
    public sealed class Growing
    {
        public bool Filled;
        /// <summary>Spent stat points: strength, dexterity, intelligence, vital.</summary>
        public readonly int[] Alloc = new int[4];
        /// <summary>Skill id to level, in the order of the class's skill list.</summary>
        public readonly List<KeyValuePair<uint, int>> Skills = new List<KeyValuePair<uint, int>>();
        /// <summary>Skill id to the skill book (item index) put in it.</summary>
        public readonly Dictionary<uint, ulong> Books = new Dictionary<uint, ulong>();
        public readonly uint[] Selected = new uint[3];
        public int SkillPoint = 5;
        public int BoughtSkillPoint;
        public int JobStep = 1;
        public uint Title;
    }

    public sealed class Growth : IArea
    {
        /// <summary>Stat points a level (the plain rule: 5 a level).</summary>
        public const int StatPointsALevel = 5;
        /// <summary>Gold for one bought skill point where Wealth_Cost has no row (the plain rule).</summary>
        public const int SkillPointPrice = 1000;
        /// <summary>Wealth_Cost's id of a skill point.</summary>
        public const int SkillPointGoods = 50000004;

        /// <summary>The hero's growth; on first use, the skills of its class's skill list (BaseInfo_Character_SkillList; else BaseInfo_Skill's rows of its class) at level 1, the first three selected.</summary>
        public static Growing Of(Hero hero)
        {
            Growing g = hero.Part<Growing>();
            if (g.Filled)
                return g;
            g.Filled = true;
            IEnumerable<int> ids = Tables.Rows("BaseInfo_Character_SkillList").Where(r => r.TryGetValue("JOB_ID", out string job) && job == hero.Class.ToString()).Select(r => Tables.Int(r, "SKILL_ID"));
            if (!ids.Any())
                ids = Tables.Rows("BaseInfo_Skill").Where(r => Tables.Int(r, "C3") == hero.Class || Tables.Int(r, "C3") == 0).Select(r => Tables.Int(r, "C0"));
            foreach (int id in ids.Distinct().Take(12))
                g.Skills.Add(new KeyValuePair<uint, int>((uint)id, 1));
            for (int i = 0; i < 3 && i < g.Skills.Count; i++)
                g.Selected[i] = g.Skills[i].Key;
            return g;
        }

        /// <summary>The level that gains a title of BaseInfo_Title: its count (C8) where its first condition (C5) is a level-up, else 0.</summary>
        static int TitleLevel(Dictionary<string, string> row) => Tables.Int(row, "C5") == (int)QuestTitleType.LEVELUP ? Tables.Int(row, "C8") : 0;

        /// <summary>The hero's skill points, those left and those spent (a level above 1 took one): the skill replies' "max", from which
        /// the client takes those left to show what a reset of all gives back.</summary>
        static uint AllSkillPoints(Growing g)
        {
            return (uint)(g.SkillPoint + g.Skills.Sum(k => Math.Max(0, k.Value - 1)));
        }

        public static int AllStatPoints(Hero hero)
        {
            return StatPointsALevel * hero.Level;
        }

        public static int RemainStatPoints(Hero hero)
        {
            return AllStatPoints(hero) - Of(hero).Alloc.Sum();
        }

        /// <summary>What the lobby entry pushes of growth: the stat points, the stat window and the skills.</summary>
        public static void Enter(Session s)
        {
            PastTutorial(s.Hero);
            SendStatInfo(s, WorldMap_SM_Protocol.SM_HERO_STAT_INFO);
            SendStatWindow(s);
            SendSkillInfo(s);
        }

        /// <summary>The skills and their points (SM_SKILL_INFO: left, all, bought, the three selected, the skills).</summary>
        static void SendSkillInfo(Session s)
        {
            Growing g = Of(s.Hero);
            s.Send(WorldMap_SM_Protocol.SM_SKILL_INFO, w =>
            {
                w.U32((uint)g.SkillPoint).U32(AllSkillPoints(g)).U32((uint)g.BoughtSkillPoint);
                foreach (uint id in g.Selected)
                    w.U32(id);
                WriteSkills(w, g);
            });
        }

        /// <summary>The stand-in plays no tutorial: its heroes start past it, so the hero's quest data (Quests.cs's state, asked for after
        /// the lobby entry) holds MMO_Quest's tutorial quests (REPEAT_TYPE 9, QuestRepeatType.TUTORIAL) as done.</summary>
        static void PastTutorial(Hero hero)
        {
            List<uint> done = Quests.Of(hero).Done;
            foreach (Dictionary<string, string> row in Tables.Rows("MMO_Quest").Where(r => Tables.Int(r, "REPEAT_TYPE") == (int)global::QuestRepeatType.TUTORIAL))
                if (!done.Contains((uint)Tables.Int(row, "QUESTID")))
                    done.Add((uint)Tables.Int(row, "QUESTID"));
        }

        static void SendStatInfo(Session s, WorldMap_SM_Protocol id)
        {
            Growing g = Of(s.Hero);
            s.Send(id, w =>
            {
                w.U32((uint)AllStatPoints(s.Hero)).U32((uint)RemainStatPoints(s.Hero));
                w.Zeros(8);
                foreach (int a in g.Alloc)
                    w.U16(a);
            });
        }

        // The stat window (CSPACKET_HERO_STATWINDOW_ALLINFO: the four base stats, LevelUpInfo_Character's C4-C7 of the class and level, the
        // four chosen, max damage and critical; then four empty status lists).
        static void SendStatWindow(Session s)
        {
            Growing g = Of(s.Hero);
            Dictionary<string, string> row = Tables.Rows("LevelUpInfo_Character").FirstOrDefault(x => Tables.Int(x, "C0") == s.Hero.Class && Tables.Int(x, "C3") == s.Hero.Level);
            s.Send(WorldMap_SM_Protocol.SM_HERO_STATWINDOW_ALLINFOS, w =>
            {
                for (int i = 0; i < 4; i++)
                    w.U16(row != null ? Tables.Int(row, "C" + (4 + i)) : 0);
                foreach (int a in g.Alloc)
                    w.U16(a);
                w.U16(0).U16(0);
                w.U16(0).U16(0).U16(0).U16(0);
            });
        }

        static void WriteSkills(PacketWriter w, Growing g)
        {
            w.U16(g.Skills.Count);
            for (int i = 0; i < g.Skills.Count; i++)
                WriteSkill(w, g, g.Skills[i].Key, g.Skills[i].Value, i);
        }

        // CSPACKET_SKILLINFO (52 bytes): id, level, three runes (8 bytes each), slot, unlock level, sort index (from 1: the skill screen places a skill at index - 1), skill book.
        static void WriteSkill(PacketWriter w, Growing g, uint id, int level, int index)
        {
            int slot = Array.IndexOf(g.Selected, id);
            w.U32(id).U32((uint)level).Zeros(24).U32((uint)(slot + 1)).U32(1).U32((uint)(index + 1));
            w.U64(g.Books.TryGetValue(id, out ulong book) ? book : 0);
        }

        /// <summary>LevelUpInfo_Skill's row of a skill at a level (keys: skill id, level).</summary>
        static Dictionary<string, string> LevelRow(uint id, int level)
        {
            return Tables.Rows("LevelUpInfo_Skill").FirstOrDefault(r => Tables.Int(r, "INDEX") == (int)id && Tables.Int(r, "LEVEL") == level);
        }

        public void Register(Router router)
        {
            // Stats: the points spent are the request's; the reply has all, the rest, the base and the spent stats.
            router.On(WorldMap_CM_Protocol.CM_HERO_STAT_SET, (s, r) =>
            {
                Growing g = Of(s.Hero);
                int[] add = { r.U16(), r.U16(), r.U16(), r.U16() };
                if (add.Sum() <= RemainStatPoints(s.Hero))
                    for (int i = 0; i < 4; i++)
                        g.Alloc[i] += add[i];
                SendStatInfo(s, WorldMap_SM_Protocol.SM_HERO_STAT_SET);
            });
            // Reset: LevelUpInfo_Character's reset cost of the class and level (C23 amount, C24 goods) is paid.
            router.On(WorldMap_CM_Protocol.CM_HERO_STAT_RESET, (s, r) =>
            {
                Dictionary<string, string> row = Tables.Rows("LevelUpInfo_Character").FirstOrDefault(x => Tables.Int(x, "C0") == s.Hero.Class && Tables.Int(x, "C3") == s.Hero.Level);
                if (row != null && Tables.Int(row, "C23") > 0)
                {
                    Items.AddGoods(s.Hero, Tables.Int(row, "C24"), -Tables.Int(row, "C23"));
                    Items.SendGoods(s, Tables.Int(row, "C24"));
                }
                Array.Clear(Of(s.Hero).Alloc, 0, 4);
                s.Send(WorldMap_SM_Protocol.SM_HERO_STAT_RESET, w => w.U32((uint)AllStatPoints(s.Hero)).Zeros(8));
            });
            router.On(WorldMap_CM_Protocol.CM_HERO_STATWINDOW_ALLINFOS, (s, r) => SendStatWindow(s));

            // Skills: a level costs LevelUpInfo_Skill's skill points of the level, up to its top level (MAX_LEVEL, and no further than
            // the skill's last row): past it, the refusal ERR_SKILL_ALREADY_MAX_LEVEL.
            router.On(WorldMap_CM_Protocol.CM_SKILL_LEVELUP, (s, r) =>
            {
                int type = r.U8();
                uint id = r.U32();
                r.U32();
                Growing g = Of(s.Hero);
                int i = g.Skills.FindIndex(k => k.Key == id);
                if (i < 0)
                    return;
                Dictionary<string, string> row = LevelRow(id, g.Skills[i].Value);
                if (row == null || LevelRow(id, g.Skills[i].Value + 1) == null || g.Skills[i].Value >= Tables.Int(row, "MAX_LEVEL"))
                {
                    s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)WorldMap_CM_Protocol.CM_SKILL_LEVELUP).U16((int)E_ERR_PACKET.ERR_SKILL_ALREADY_MAX_LEVEL));
                    return;
                }
                int cost = Math.Max(1, Tables.Int(row, "C16", 1));
                if (g.SkillPoint >= cost)
                {
                    g.SkillPoint -= cost;
                    g.Skills[i] = new KeyValuePair<uint, int>(id, g.Skills[i].Value + 1);
                }
                s.Send(WorldMap_SM_Protocol.SM_SKILL_LEVELUP, w =>
                {
                    w.U8(type).U32((uint)g.SkillPoint);
                    WriteSkill(w, g, id, g.Skills[i].Value, i);
                });
            });
            router.On(WorldMap_CM_Protocol.CM_SKILL_CHANGE, (s, r) =>
            {
                Growing g = Of(s.Hero);
                for (int i = 0; i < 3; i++)
                    g.Selected[i] = r.U32();
                s.Send(WorldMap_SM_Protocol.SM_SKILL_CHANGE, w =>
                {
                    w.U32((uint)s.Hero.Id);
                    foreach (uint id in g.Selected)
                        w.U32(id);
                });
            });
            // Bought points: Wealth_Cost's row of skill points (50000004, one point: its goods and amount a point), up to the class's
            // buy limit (BaseInfo_Character's column 5).
            router.On(WorldMap_CM_Protocol.CM_SKILL_POINT_BUY, (s, r) =>
            {
                int points = (int)r.U32();
                Growing g = Of(s.Hero);
                Dictionary<string, string> cost = Tables.Rows("Wealth_Cost").FirstOrDefault(x => Tables.Int(x, "C0") == SkillPointGoods && Tables.Int(x, "C3") == 1);
                int goods = Tables.Int(cost, "C1", Items.Gold);
                long price = (long)points * Tables.Int(cost, "C2", SkillPointPrice);
                int limit = Tables.Int(Tables.Rows("BaseInfo_Character").FirstOrDefault(x => Tables.Int(x, "C0") == s.Hero.Class), "C5");
                if (points > 0 && g.BoughtSkillPoint + points <= limit && Items.GoodsOf(s.Hero, goods) >= price)
                {
                    Items.AddGoods(s.Hero, goods, -price);
                    g.SkillPoint += points;
                    g.BoughtSkillPoint += points;
                }
                s.Send(WorldMap_SM_Protocol.SM_SKILL_POINT_BUY, w => w.U32((uint)g.SkillPoint).U32(AllSkillPoints(g)).U32((uint)g.BoughtSkillPoint)
                    .U64((ulong)Items.GoodsOf(s.Hero, Items.Gold)).U64((ulong)Items.GoodsOf(s.Hero, Items.Crystal)).U64((ulong)Items.GoodsOf(s.Hero, Items.Cash)));
            });
            // Reset: type 0 one skill, type 1 all; the levels above 1 give their points back, for LevelUpInfo_Skill's reset cost of
            // the skill's level (C17 goods, C18 amount); all: of every skill's level, as the popup sums it, and the reply lists every skill.
            router.On(WorldMap_CM_Protocol.CM_SKILL_POINT_INIT, (s, r) =>
            {
                int type = r.U8();
                uint id = r.U32();
                Growing g = Of(s.Hero);
                List<int> reset = Enumerable.Range(0, g.Skills.Count).Where(i => type == 1 || (g.Skills[i].Key == id && g.Skills[i].Value > 1)).ToList();
                Dictionary<int, int> cost = reset.Select(i => LevelRow(g.Skills[i].Key, g.Skills[i].Value)).GroupBy(row => Tables.Int(row, "C17"))
                    .Where(x => x.Key != 0).ToDictionary(x => x.Key, x => x.Sum(row => Tables.Int(row, "C18")));
                if (cost.All(c => Items.GoodsOf(s.Hero, c.Key) >= c.Value))
                {
                    foreach (KeyValuePair<int, int> c in cost)
                        Items.AddGoods(s.Hero, c.Key, -c.Value);
                    foreach (int i in reset.Where(i => g.Skills[i].Value > 1))
                    {
                        g.SkillPoint += g.Skills[i].Value - 1;
                        g.Skills[i] = new KeyValuePair<uint, int>(g.Skills[i].Key, 1);
                    }
                }
                else if (type == 0)
                    reset.Clear();
                s.Send(WorldMap_SM_Protocol.SM_SKILL_POINT_INIT, w =>
                {
                    w.U8(type).U64((ulong)Items.GoodsOf(s.Hero, Items.Gold)).U64((ulong)Items.GoodsOf(s.Hero, Items.Crystal)).U64((ulong)Items.GoodsOf(s.Hero, Items.Cash));
                    w.U32((uint)g.SkillPoint).U32(AllSkillPoints(g));
                    w.U16(reset.Count);
                    foreach (int i in reset)
                        WriteSkill(w, g, g.Skills[i].Key, g.Skills[i].Value, i);
                });
            });

            // Skill books: a book goes into a skill (the one it replaces back to the bag), or out of it.
            router.On(WorldMap_CM_Protocol.CM_INVEN_SKILLBOOK_EQUIPITEM, (s, r) =>
            {
                ulong book = r.U64();
                uint skill = r.U32();
                Growing g = Of(s.Hero);
                g.Books.TryGetValue(skill, out ulong before);
                g.Books[skill] = book;
                s.Send(WorldMap_SM_Protocol.SM_INVEN_SKILLBOOK_EQUIPITEM, w => w.U64(book).U32(skill).U64(before));
            });
            router.On(WorldMap_CM_Protocol.CM_INVEN_SKILLBOOK_UNEQUIPITEM, (s, r) =>
            {
                uint skill = r.U32();
                Growing g = Of(s.Hero);
                g.Books.TryGetValue(skill, out ulong book);
                g.Books.Remove(skill);
                s.Send(WorldMap_SM_Protocol.SM_INVEN_SKILLBOOK_UNEQUIPITEM, w => w.U64(book).U32(skill));
            });

            // Job upgrade: the next step of the class's Job_Step rows, while there is one.
            router.On(WorldMap_CM_Protocol.CM_HERO_JOB_UPGRADE, (s, r) =>
            {
                Growing g = Of(s.Hero);
                int top = Tables.Rows("Job_Step").Where(x => Tables.Int(x, "C0") == s.Hero.Class).Select(x => Tables.Int(x, "C1")).DefaultIfEmpty(1).Max();
                if (g.JobStep < top)
                    g.JobStep++;
                s.Send(WorldMap_SM_Protocol.SM_HERO_JOB_UPGRADE, w => w.U8(g.JobStep));
                s.Send(WorldMap_SM_Protocol.SM_HERO_JOB_UPGRADABLE, w => w.U8(g.JobStep < top ? 1 : 0));
            });

            // Titles: every row of BaseInfo_Title is the hero's, but one whose first condition (C5) is a level-up
            // (QuestTitleType.LEVELUP), gained at the level of its count (C8): the kill that reaches it pushes it; the worn one changes.
            router.On(WorldMap_CM_Protocol.CM_TITLE_INFO, (s, r) =>
            {
                Growing g = Of(s.Hero);
                List<int> titles = Tables.Rows("BaseInfo_Title").Where(x => TitleLevel(x) <= s.Hero.Level).Select(x => Tables.Int(x, "C0")).ToList();
                s.Send(WorldMap_SM_Protocol.SM_TITLE_INFO, w =>
                {
                    w.U32(g.Title).U16(titles.Count);
                    foreach (int t in titles)
                        w.U32((uint)t);
                    w.U16(0);
                });
            });
            // A level-up's skill points: LevelUpInfo_Character's C13 of the class and each level reached (what the level-up popup
            // sums for its "+N"), pushed with the skill list (SM_SKILL_INFO, whose points the skill screen shows).
            Combat.LevelledUp += (s, before) =>
            {
                Growing g = Of(s.Hero);
                g.SkillPoint += Tables.Rows("LevelUpInfo_Character").Where(x => Tables.Int(x, "C0") == s.Hero.Class && Tables.Int(x, "C3") > before && Tables.Int(x, "C3") <= s.Hero.Level).Sum(x => Tables.Int(x, "C13"));
                SendSkillInfo(s);
            };
            Combat.LevelledUp += (s, before) =>
            {
                List<int> gained = Tables.Rows("BaseInfo_Title").Where(x => TitleLevel(x) > before && TitleLevel(x) <= s.Hero.Level).Select(x => Tables.Int(x, "C0")).ToList();
                if (gained.Count > 0)
                    s.Send(WorldMap_SM_Protocol.SM_TITLE_GET_NOTIFY, w =>
                    {
                        w.U16(gained.Count);
                        foreach (int t in gained)
                            w.U32((uint)t);
                    });
            };
            router.On(WorldMap_CM_Protocol.CM_TITLE_CHANGE, (s, r) =>
            {
                uint title = r.U32();
                Of(s.Hero).Title = title;
                s.Send(WorldMap_SM_Protocol.SM_TITLE_CHANGE, w => w.U32((uint)s.Hero.Id).U32(title));
                foreach (Session o in World.Neighbours(s))
                    o.Send(WorldMap_SM_Protocol.SM_TITLE_CHANGE, w => w.U32(World.ObjectId(s.Hero)).U32(title));
            });

            // Rename: a name that another hero has gets the error the character creation gives (ERR_ACCOUNT_CHARACTER_MAKE_EXISTNAME), an
            // empty one its wrong name's (ERR_ACCOUNT_CHARACTER_MAKE_SPECIALCHAR); without the ticket nothing changes (the game's own check refuses before asking).
            router.On(WorldMap_CM_Protocol.CM_HERO_NICKNAME_CHANGE, (s, r) =>
            {
                string name = r.WFixed(34);
                if (name.Length == 0 || State.HeroByName(name) != null)
                {
                    s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)WorldMap_CM_Protocol.CM_HERO_NICKNAME_CHANGE).U16((int)(name.Length == 0 ? E_ERR_PACKET.ERR_ACCOUNT_CHARACTER_MAKE_SPECIALCHAR : E_ERR_PACKET.ERR_ACCOUNT_CHARACTER_MAKE_EXISTNAME)));
                    return;
                }
                // The rename spends one of System_Variable 5015's item (the rename ticket), when the row names one.
                uint ticket = (uint)Tables.Int(Tables.Rows("System_Variable").FirstOrDefault(x => Tables.Int(x, "ID") == 5015), "VALUE");
                Bag bag = Items.BagOf(s.Hero);
                if (ticket != 0 && bag.Count(ticket) < 1)
                    return;
                s.Hero.Name = name;
                s.Send(WorldMap_SM_Protocol.SM_HERO_NICKNAME_CHANGE, w => w.WFixed(name, 34));
                foreach (Session o in World.Neighbours(s))
                    o.Send(WorldMap_SM_Protocol.SM_HERO_NICKNAME_CHANGED, w => w.U32(World.ObjectId(s.Hero)).WFixed(name, 34));
                if (ticket != 0)
                    Items.SendCountChanged(s, ticket, -1, bag.AddCount(ticket, -1));
            });
        }
    }
}
