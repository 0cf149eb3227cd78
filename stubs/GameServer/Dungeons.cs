// Stand-in for the game server's single-player contents (the web lobby's dungeon mode): entry and return, each content's basic info, free-entry reset, story stages, daily dungeons, tower of ordeal, sealed memory and hero combat starts, finishes and rewards.
using System;
using System.Collections.Generic;
using System.Linq;
using MMO;

namespace GameServer
{
    /// <summary>
    /// Plain rules: no fight is decided here. A stage's finish is what the client reports (its clear flag and
    /// time); a cleared stage gets the grade of its time against StageResult's grade columns and the reward
    /// items of its StageResult row; the next stage is that row's next stage. Each content starts with
    /// FreePlays free entries; a start uses one, the free-entry reset gives them back (the reset is counted,
    /// no crystals are taken). The tower's floors and the sealed memory's stages follow the same rule from
    /// their StageResult_Trial / StageResult_Seal rows.
    /// Entry: the client leaves the lobby or field for the single mode with a check-out that no connect info
    /// announced, then checks in sealed at the web lobby; so a world connection of an account that checks out and
    /// closes with no check-in announced is followed by a single-mode check-in (answered with the dungeon map
    /// entry), or, from the single mode, by the return to the lobby. (A field's "go to lobby" also checks out
    /// unannounced: the request that leads to it has to announce the lobby's check-in.)
    /// </summary>
    public sealed class Dungeons : IArea
    {
        /// <summary>A content's free entries a day: its DungeonManagement row's most free entries (column 5).</summary>
        public static int FreePlays(SingleDungeonType t)
        {
            return Tables.Int(Tables.Rows("DungeonManagement").FirstOrDefault(row => Tables.Int(row, "C2") == (int)t), "C5");
        }

        /// <summary>
        /// The contents' first-visit tutorials (story 200, daily dungeons 201, tower 202, hero combat 204): the
        /// tutorial screens are not part of these views, so the single-mode entry lists them as seen.
        /// </summary>
        static readonly int[] ContentTutorials = { 200, 201, 202, 203, 204 };

        /// <summary>A hero's progress in the single contents.</summary>
        public sealed class Progress
        {
            public readonly Dictionary<SingleDungeonType, int> Free = new Dictionary<SingleDungeonType, int>();
            public readonly Dictionary<SingleDungeonType, int> Resets = new Dictionary<SingleDungeonType, int>();
            /// <summary>Story stages played: stage id → best grade (0: not cleared).</summary>
            public readonly Dictionary<uint, byte> Story = new Dictionary<uint, byte>();
            public readonly HashSet<int> StoryThemes = new HashSet<int>();
            /// <summary>The story's highest stage open to play, and the stage played last (the basic info's usable last and current stages).</summary>
            public uint StoryCurrent, StoryPlayed;
            public readonly Dictionary<uint, byte> Memory = new Dictionary<uint, byte>();
            public readonly HashSet<int> MemoryThemes = new HashSet<int>();
            /// <summary>The tower's highest floor cleared (0: none); the floor after it (its row's next) can be started.</summary>
            public uint TowerCleared;
            /// <summary>The daily dungeons' last stage cleared, by challenge type (StageResult_DayDungeon's column 1: 1 defence, 2 annihilation).</summary>
            public readonly Dictionary<int, uint> WeekStage = new Dictionary<int, uint>();
            /// <summary>Hero combat: tier, score, wins and streak, the day's and season's wins, rewards taken, the rival lists' resets, the rivals beaten (hero ids), the rival of the run.</summary>
            public int Tier = 1, Wins, Streak, DailyWins, SeasonWins, RivalResets, GradeResets;
            public long Score;
            public bool DailyTaken, SeasonTaken;
            public readonly HashSet<long> Beaten = new HashSet<long>();
            public ulong Rival;
            /// <summary>Free battle: the score, kills and deaths (no fight here: they stay 0 until the arena counts them), the rewards taken (FreeBattle_Reward sub group ids).</summary>
            public uint FreeScore, Kills, Deaths;
            public readonly HashSet<int> FreeRewards = new HashSet<int>();
            public ulong Token;
            public uint Started;
            /// <summary>The content whose info the client asked last (a free-entry reset applies to it).</summary>
            public SingleDungeonType Content = SingleDungeonType.NONE;

            public int FreeOf(SingleDungeonType t) => Free.TryGetValue(t, out int n) ? n : FreePlays(t);
            public int ResetsOf(SingleDungeonType t) => Resets.TryGetValue(t, out int n) ? n : 0;
        }

        /// <summary>Whether the account's world connection is in the single mode now.</summary>
        public sealed class Mode
        {
            public bool Single;
        }

        static readonly Random s_Random = new Random();

        public void Register(Router router)
        {
            router.OnClose(Channel.World, Closed);
            router.On(WorldMap_CM_Protocol.CM_BASIC_INFO_GROW, (s, r) => Hero(s, r, h => BasicGrow(s, h)));
            router.On(WorldMap_CM_Protocol.CM_BASIC_INFO_WEEK, (s, r) => Hero(s, r, h => BasicWeek(s, h)));
            router.On(WorldMap_CM_Protocol.CM_BASIC_INFO_ENDLESS, (s, r) => Hero(s, r, h => BasicEndless(s, h)));
            router.On(WorldMap_CM_Protocol.CM_BASIC_INFO_MEMORY, (s, r) => Hero(s, r, h => BasicMemory(s, h)));
            router.On(WorldMap_CM_Protocol.CM_BASIC_INFO_COMBAT, (s, r) => Hero(s, r, h => BasicCombat(s, h)));
            router.On(WorldMap_CM_Protocol.CM_GAME_FREEUSE_INIT, (s, r) => Hero(s, r, h => FreeUseInit(s, h)));
            router.On(WorldMap_CM_Protocol.CM_GAME_START_GROW, (s, r) => Hero(s, r, h => StartGrow(s, r, h)));
            router.On(WorldMap_CM_Protocol.CM_GAME_FINISH_GROW, (s, r) => Hero(s, r, h => FinishGrow(s, r, h)));
            router.On(WorldMap_CM_Protocol.CM_GAME_THEME_REWARD_GROW, (s, r) => Hero(s, r, h => ThemeReward(s, r, h, false)));
            router.On(WorldMap_CM_Protocol.CM_DUNGEON_RESURRECTION, (s, r) => Hero(s, r, h => Resurrection(s, h)));
            router.On(WorldMap_CM_Protocol.CM_GAME_START_WEEK, (s, r) => Hero(s, r, h => StartWeek(s, r, h)));
            router.On(WorldMap_CM_Protocol.CM_GAME_FINISH_WEEK, (s, r) => Hero(s, r, h => FinishWeek(s, r, h)));
            router.On(WorldMap_CM_Protocol.CM_GAME_START_ENDLESS, (s, r) => Hero(s, r, h => StartEndless(s, r, h)));
            router.On(WorldMap_CM_Protocol.CM_GAME_FINISH_ENDLESS, (s, r) => Hero(s, r, h => FinishEndless(s, r, h)));
            router.On(WorldMap_CM_Protocol.CM_GAME_START_MEMORY, (s, r) => Hero(s, r, h => StartMemory(s, r, h)));
            router.On(WorldMap_CM_Protocol.CM_GAME_FINISH_MEMORY, (s, r) => Hero(s, r, h => FinishMemory(s, r, h)));
            router.On(WorldMap_CM_Protocol.CM_GAME_THEME_REWARD_MEMORY, (s, r) => Hero(s, r, h => ThemeReward(s, r, h, true)));
            router.On(WorldMap_CM_Protocol.CM_RIVAL_INFO, (s, r) => Hero(s, r, h => RivalInfo(s, r, h)));
            router.On(WorldMap_CM_Protocol.CM_RIVAL_CHANGE, (s, r) => Hero(s, r, h => RivalChange(s, r, h)));
            router.On(WorldMap_CM_Protocol.CM_GAME_START_COMBAT, (s, r) => Hero(s, r, h => StartCombat(s, r, h)));
            router.On(WorldMap_CM_Protocol.CM_GAME_FINISH_COMBAT, (s, r) => Hero(s, r, h => FinishCombat(s, r, h)));
            router.On(WorldMap_CM_Protocol.CM_GAME_REWARD_COMBAT, (s, r) => Hero(s, r, h => RewardCombat(s, r, h)));
            router.On(WorldMap_CM_Protocol.CM_MAP_DUNGEON_PORTALWARP, SpecialMapWarp);
            router.On(WorldMap_CM_Protocol.CM_FREEBATTLE_INFO, (s, r) => Hero(s, r, h => FreeBattleInfo(s, h)));
            router.On(WorldMap_CM_Protocol.CM_FREEBATTLE_REWARD, (s, r) => Hero(s, r, h => FreeBattleReward(s, r, h)));
            router.On(WorldMap_CM_Protocol.CM_FREEBATTLE_ENTER_PVPZONE, (s, r) => Hero(s, r, h => FreeBattleEnter(s, h)));
            router.On(WorldMap_CM_Protocol.CM_FREEBATTLE_USER_INFO_LIST, (s, r) => Hero(s, r, h => FreeBattleUsers(s)));
            router.On(WorldMap_CM_Protocol.CM_DUNGEON_LEAVE, (s, r) => Hero(s, r, h => Leave(s, h)));
        }

        // Leaving the single mode (the back button): a region warp back to the hero's place, whose check-in World announces.
        static void Leave(Session s, Hero h)
        {
            s.Account.Part<Mode>().Single = false;
            s.Hero = h;
            World.SendRegionWarp(s, WorldMap_SM_Protocol.LOBBY_SM_REGION_WARP, 0);
            s.Hero = null;
        }

        // A special map's portal (region code; the mine's is 100001, the quest dungeon's 100005 from a quest slot's
        // path-finder): a region warp to the first area of that region in World_FieldArea (its scene, the area's
        // middle), whose check-in World announces. One that comes after the check-out (the auto quest option's move,
        // fired once the client had taken the field portal's warp) is not answered, as World's portals after it: the
        // client has left on the warp it took, and a second warp would load one map while the hero stands in another.
        static void SpecialMapWarp(Session s, PacketReader r)
        {
            int region = (int)r.U32();
            Dictionary<string, string> area = Tables.Rows("World_FieldArea").FirstOrDefault(row => Tables.Int(row, "REGION") == region);
            if (s.Hero == null || Login.Expects(Channel.World, s.Account))
                return;
            if (area == null)
            {
                s.Send(WorldMap_SM_Protocol.SM_ERROR, p => p.U32(r.Id).U16((int)E_ERR_PACKET.ERR_PORTAL_INVALIDREGIONDATA));
                return;
            }
            Place place = s.Hero.Part<Place>();
            place.Region = region;
            place.Scene = Tables.Int(area, "SCENE");
            s.Hero.X = (Tables.Int(area, "MINX") + Tables.Int(area, "MAXX")) / 2f;
            s.Hero.Z = (Tables.Int(area, "MINZ") + Tables.Int(area, "MAXZ")) / 2f;
            World.SendRegionWarp(s, World.InField(s) ? WorldMap_SM_Protocol.FIELD_SM_REGION_WARP : WorldMap_SM_Protocol.LOBBY_SM_REGION_WARP, 0);
        }

        // ---- free battle ----

        /// <summary>The day's rewards of free battle: FreeBattle_Reward rows of result type 1 (column 11), by sub group (column 2).</summary>
        static List<Dictionary<string, string>> FreeBattleRewards()
        {
            return Tables.Rows("FreeBattle_Reward").Where(row => Tables.Int(row, "C11") == 1).OrderBy(row => Tables.Int(row, "C2")).ToList();
        }

        // The hero's battle power (its level), score, kills, deaths, the day's rewards (sub group, taken), rank 0.
        static void FreeBattleInfo(Session s, Hero h)
        {
            Progress g = h.Part<Progress>();
            List<Dictionary<string, string>> rewards = FreeBattleRewards();
            s.Send(WorldMap_SM_Protocol.SM_FREEBATTLE_INFO, p =>
            {
                p.U32((uint)h.Level).U32(g.FreeScore).U32(g.Kills).U32(g.Deaths).U16(rewards.Count);
                foreach (Dictionary<string, string> row in rewards)
                    p.U32((uint)Tables.Int(row, "C2")).Bool(g.FreeRewards.Contains(Tables.Int(row, "C2")));
                p.U32(0);
            });
        }

        // The first reward not taken whose goal points (column 5) the score reaches; its item (column 8, count 9): gold goes
        // to the hero as gold, another item is named in the reply's counts.
        static void FreeBattleReward(Session s, PacketReader r, Hero h)
        {
            Progress g = h.Part<Progress>();
            Dictionary<string, string> row = FreeBattleRewards().FirstOrDefault(x => !g.FreeRewards.Contains(Tables.Int(x, "C2")));
            if (row == null || Tables.Int(row, "C5") > g.FreeScore)
            {
                s.Send(WorldMap_SM_Protocol.SM_ERROR, p => p.U32(r.Id).U16((int)(row == null ? E_ERR_PACKET.ERR_FREEBATTLE_ALREADY_GET_ALL_REWARD : E_ERR_PACKET.ERR_FREEBATTLE_NOT_ENOUGH_SCORE)));
                return;
            }
            int id = Tables.Int(row, "C2");
            g.FreeRewards.Add(id);
            bool gold = Tables.Int(row, "C8") == (int)WealthType.Gold;
            int count = Tables.Int(row, "C9");
            if (gold)
                h.Goods[(int)WealthType.Gold] = Gold(h) + count;
            List<(int Id, int Qty)> items = gold ? new List<(int Id, int Qty)>() : new List<(int Id, int Qty)> { (Tables.Int(row, "C8"), count) };
            s.Send(WorldMap_SM_Protocol.SM_FREEBATTLE_REWARD, p =>
            {
                p.U32((uint)id).U8(1).U64(gold ? (ulong)count : 0).U64(0).U64(0).U16(0).U16(items.Count);
                foreach ((int item, int qty) in items)
                    p.U32((uint)item).U16(qty);
                p.U16(0);
            });
        }

        /// <summary>Free battle's zone: the region of the free battle panel's start (UI_Pvp.PvpStart).</summary>
        public const int FreeBattleRegion = 100002;

        /// <summary>The heroes in free battle's zone now: those whose field connection is in its region.</summary>
        static List<Hero> ZoneHeroes()
        {
            return Server.Sessions(Channel.World).Where(o => o.Hero != null && World.InField(o) && o.Hero.Part<Place>().Region == FreeBattleRegion)
                .Select(o => o.Hero).Distinct().OrderBy(o => o.Id).ToList();
        }

        // Into the fight area (the zone's door closes behind the hero): the entry, the hero's score and the zone's users with
        // their kills, their count.
        static void FreeBattleEnter(Session s, Hero h)
        {
            List<Hero> users = ZoneHeroes();
            s.Send(WorldMap_SM_Protocol.SM_FREEBATTLE_ENTER_PVPZONE);
            s.Send(WorldMap_SM_Protocol.SM_FREEBATTLE_ALL_USERINFO, p =>
            {
                p.U32(h.Part<Progress>().FreeScore).U16(users.Count);
                foreach (Hero u in users)
                    p.U32(World.ObjectId(u)).WFixed(u.Name, 34).U32(u.Part<Progress>().Kills);
            });
            s.Send(WorldMap_SM_Protocol.SM_FREEBATTLE_ROOM_USER_COUNT, p => p.U16(users.Count));
        }

        // The zone's users (the list button): their count, then each one's object id, class, level, name and power.
        static void FreeBattleUsers(Session s)
        {
            List<Hero> users = ZoneHeroes();
            s.Send(WorldMap_SM_Protocol.SM_FREEBATTLE_ROOM_USER_COUNT, p => p.U16(users.Count));
            s.Send(WorldMap_SM_Protocol.SM_FREEBATTLE_USER_INFO_LIST, p =>
            {
                p.U16(users.Count);
                foreach (Hero u in users)
                    p.U32(World.ObjectId(u)).U32((uint)u.Class).U16(u.Level).WFixed(u.Name, 34).U32((uint)World.BattlePower(u));
            });
        }

        // ---- entry and return ----

        static void Closed(Session s)
        {
            Account account = s.Account;
            // Only a close after the check-out (the hero has left the world on this connection) leads to the single
            // mode: a connection dropped in the lobby or field, or the web lobby's, is not followed by it; a field's
            // check-out leads back to the town (Party.cs): single contents are entered from the lobby.
            if (account == null || account.Heroes.Count == 0 || Login.Expects(Channel.World, account) || (s.Hero != null && !account.Part<Mode>().Single) || World.InField(s))
                return;
            Mode mode = account.Part<Mode>();
            if (mode.Single)
                Login.ExpectCheckIn(Channel.World, account, back =>
                {
                    mode.Single = false;
                    back.Hero = account.Heroes[0];
                    back.Send(WorldMap_SM_Protocol.LOBBY_SM_ACCOUNT_CHECKIN, p => p.U16(0));
                });
            else
                Login.ExpectCheckIn(Channel.World, account, EnterSingle);
        }

        /// <summary>The single-mode check-in: its result, the contents' tutorials seen, the dungeon map entry (the client then asks the info of its content).</summary>
        public static void EnterSingle(Session single)
        {
            single.Account.Part<Mode>().Single = true;
            single.Send(WorldMap_SM_Protocol.SM_ACCOUNT_CHECKIN_WEBLOBBY, p => p.U16(0));
            single.Send(WorldMap_SM_Protocol.SM_TUTORIAL_LIST, p =>
            {
                p.U16(ContentTutorials.Length);
                foreach (int tutorial in ContentTutorials)
                    p.U16(tutorial);
            });
            single.Send(WorldMap_SM_Protocol.SM_MAP_DUNGEON_ENTER);
        }

        /// <summary>The hero of the connection: the one in the world on it, else the account's (single mode).</summary>
        static void Hero(Session s, PacketReader r, Action<Hero> then)
        {
            Hero hero = s.Hero ?? s.Account?.Heroes.FirstOrDefault();
            if (hero == null)
            {
                s.Send(WorldMap_SM_Protocol.SM_ERROR, p => p.U32(r.Id).U16((int)E_ERR_PACKET.ERR_ACCOUNT_LOGIN_SELECTACCOUNTINFO_NOTEXISTS));
                return;
            }
            then(hero);
        }

        // ---- records ----

        /// <summary>CSPACKET_SINGLE_DUNGEON_GROW_CHAR_INFO (71 bytes): the hero's class, exp, level; for the class it plays, its power, job step,
        /// the item ids worn in its set (head, armour, cloak, weapon), the weapon's enchant and its skill slots; no costumes.</summary>
        static void CharInfo(PacketWriter p, Hero h, int cls)
        {
            bool own = cls == h.Class;
            Growing g = Growth.Of(h);
            Bag bag = h.Part<Bag>();
            EquipItem Worn(int part) => own ? bag.Equips.FirstOrDefault(e => e.Set == bag.CurrentSet && e.Part == part) : null;
            p.U32((uint)cls).U64((ulong)(own ? h.Exp : 0)).U16(h.Level).I32(own ? World.BattlePower(h) : 0).U32((uint)(own ? g.JobStep : 1));
            for (int part = 0; part < Protocol_Item.WEARING_SLOT_TYPE_NUM; part++)
                p.U32(Worn(part)?.ItemId ?? 0);
            p.U8(Worn((int)ItemKind.WEAPON)?.Enchant ?? 0);
            for (int i = 0; i < Protocol_Item.MAX_USE_SKILL_SLOT; i++)
                p.U32(own ? g.Selected[i] : 0);
            p.Zeros(4 * Protocol_Item.WEARING_COSTUME_SLOT_TYPE_NUM).Zeros(Protocol_Item.WEARING_COSTUME_SLOT_TYPE_NUM);
        }

        /// <summary>Its status and skill lists, both empty.</summary>
        static void NoStatsNoSkills(PacketWriter p)
        {
            p.U16(0).U16(0);
        }

        static void FreeCounts(PacketWriter p, Progress g, SingleDungeonType t)
        {
            p.U8(g.FreeOf(t)).U8(g.ResetsOf(t));
        }

        static void NoTicket(PacketWriter p)
        {
            p.U32(0).U16(0);
        }

        /// <summary>Starts a run: one free entry used, a new token.</summary>
        static void Begin(Progress g, SingleDungeonType t, uint stage)
        {
            g.Free[t] = Math.Max(0, g.FreeOf(t) - 1);
            g.Token = (ulong)s_Random.NextInt64(1, long.MaxValue);
            g.Started = stage;
        }

        /// <summary>A finish names the run that the start gave (its token and stage).</summary>
        static bool Finishing(Session s, PacketReader r, Progress g, ulong token, uint stage)
        {
            if (token == g.Token && stage == g.Started && token != 0)
            {
                g.Token = 0;
                return true;
            }
            s.Send(WorldMap_SM_Protocol.SM_ERROR, p => p.U32(r.Id).U16((int)E_ERR_PACKET.ERR_SINGLE_DUNGEON_GROW_FINISH_INVALIDTOCKENKEY));
            return false;
        }

        static Dictionary<string, string> Row(string table, uint id)
        {
            return Tables.Rows(table).FirstOrDefault(row => Tables.Int(row, "C0") == (int)id);
        }

        /// <summary>The reward items of a StageResult row (columns 14, 16 ... 32), one of each.</summary>
        static List<(int Id, int Qty)> RewardItems(Dictionary<string, string> row)
        {
            List<(int Id, int Qty)> items = new List<(int Id, int Qty)>();
            for (int c = 14; c <= 32; c += 2)
                if (Tables.Int(row, "C" + c) > 0)
                    items.Add((Tables.Int(row, "C" + c), 1));
            return items;
        }

        /// <summary>Grade 1-3 by the clear time against the row's grade-3 and grade-2 times (StageResult: columns 6 and 5).</summary>
        static byte Grade(Dictionary<string, string> row, int seconds, int grade3Column = 6, int grade2Column = 5)
        {
            if (seconds <= Tables.Int(row, "C" + grade3Column, int.MaxValue))
                return 3;
            return (byte)(seconds <= Tables.Int(row, "C" + grade2Column, int.MaxValue) ? 2 : 1);
        }

        /// <summary>The rewards' lists: no equipment, the items (id, count), no skill books.</summary>
        static void Rewards(PacketWriter p, List<(int Id, int Qty)> items)
        {
            p.U16(0).U16(items.Count);
            foreach ((int id, int qty) in items)
                p.U32((uint)id).U16(qty);
            p.U16(0);
        }

        static long Gold(Hero h)
        {
            return h.Goods.TryGetValue((int)WealthType.Gold, out long g) ? g : 0;
        }

        // ---- basic info ----

        static void BasicGrow(Session s, Hero h)
        {
            Progress g = h.Part<Progress>();
            g.Content = SingleDungeonType.STORY;
            uint first = (uint)Tables.Int(Tables.Rows("StageEvent").FirstOrDefault(row => row.GetValueOrDefault("C1") == "Story"), "C2");
            if (g.StoryCurrent == 0)
                g.StoryCurrent = first;
            s.Send(WorldMap_SM_Protocol.SM_BASIC_INFO_GROW, p =>
            {
                FreeCounts(p, g, SingleDungeonType.STORY);
                NoTicket(p);
                foreach (int cls in Characters.Classes.Take(Protocol_Item.POSSESSION_MAX_CHARACTER_QTY))
                    p.U32((uint)cls).U16(h.Level).I32(0).U32(1).Zeros(4 * Protocol_Item.MAX_USE_SKILL_SLOT);
                p.U32(g.StoryPlayed == 0 ? g.StoryCurrent : g.StoryPlayed).U32(g.StoryCurrent);
                p.U16(g.Story.Count);
                foreach (KeyValuePair<uint, byte> stage in g.Story)
                    p.U32(stage.Key).U8(stage.Value);
                p.U16(g.StoryThemes.Count);
                foreach (int theme in g.StoryThemes)
                    p.U16(theme);
            });
        }

        static void BasicWeek(Session s, Hero h)
        {
            Progress g = h.Part<Progress>();
            g.Content = SingleDungeonType.DAYDUNGEON;
            s.Send(WorldMap_SM_Protocol.SM_BASIC_INFO_WEEK, p =>
            {
                FreeCounts(p, g, SingleDungeonType.DAYDUNGEON);
                NoTicket(p);
                WeekGrades(p, g);
            });
        }

        // Annihilation's grade and stage, then defence's: each type's last stage cleared and its row's difficulty.
        static void WeekGrades(PacketWriter p, Progress g)
        {
            foreach (int type in new[] { 2, 1 })
            {
                uint stage = g.WeekStage.GetValueOrDefault(type);
                p.U32((uint)Tables.Int(Row("StageResult_DayDungeon", stage), "C2")).U32(stage);
            }
        }

        static void BasicEndless(Session s, Hero h)
        {
            Progress g = h.Part<Progress>();
            g.Content = SingleDungeonType.TRIALTOWER;
            s.Send(WorldMap_SM_Protocol.SM_BASIC_INFO_ENDLESS, p =>
            {
                FreeCounts(p, g, SingleDungeonType.TRIALTOWER);
                NoTicket(p);
                CharInfo(p, h, h.Class);
                p.U32(g.TowerCleared).U32(g.TowerCleared);
            });
        }

        static void BasicMemory(Session s, Hero h)
        {
            Progress g = h.Part<Progress>();
            g.Content = SingleDungeonType.SEALSTONE;
            s.Send(WorldMap_SM_Protocol.SM_BASIC_INFO_MEMORY, p =>
            {
                FreeCounts(p, g, SingleDungeonType.SEALSTONE);
                NoTicket(p);
                CharInfo(p, h, h.Class);
                p.U16(g.Memory.Count);
                foreach (KeyValuePair<uint, byte> stage in g.Memory)
                    p.U32(stage.Key).U8(stage.Value);
                p.U16(g.MemoryThemes.Count);
                foreach (int theme in g.MemoryThemes)
                    p.U16(theme);
            });
        }

        // Hero combat's info: the tier, score, wins, the day's and season's wins and rewards taken, the list resets, the
        // hero's four classes, its rivals.
        static void BasicCombat(Session s, Hero h)
        {
            Progress g = h.Part<Progress>();
            g.Content = SingleDungeonType.HEROCOMBAT;
            s.Send(WorldMap_SM_Protocol.SM_BASIC_INFO_COMBAT, p =>
            {
                FreeCounts(p, g, SingleDungeonType.HEROCOMBAT);
                NoTicket(p);
                p.U32((uint)g.Tier).U64((ulong)g.Score).U64(0).U32((uint)g.Streak).U32((uint)g.Wins).U16(g.DailyWins).U16(g.SeasonWins)
                    .Bool(g.DailyTaken).Bool(g.SeasonTaken).U32((uint)g.RivalResets).U32((uint)g.GradeResets).U64(0).Bool(CanRise(g)).U32(0);
                foreach (int cls in Characters.Classes.Take(4))
                    CharInfo(p, h, cls);
                Rivals(p, h, g);
            });
        }

        // ---- hero combat ----

        /// <summary>
        /// The rivals: copies of the other heroes of this run (five, by id), the list turned on by five at each
        /// change; each with its score, whether this hero beat it, its four classes.
        /// </summary>
        static List<Hero> RivalsOf(Hero h, Progress g)
        {
            List<Hero> others = State.Heroes.Values.Where(o => o.Account != h.Account).OrderBy(o => o.Id).ToList();
            int turn = others.Count == 0 ? 0 : (g.RivalResets + g.GradeResets) * 5 % others.Count;
            return others.Skip(turn).Concat(others.Take(turn)).Take(5).ToList();
        }

        static void Rivals(PacketWriter p, Hero h, Progress g)
        {
            List<Hero> rivals = RivalsOf(h, g);
            p.U16(rivals.Count);
            foreach (Hero rival in rivals)
            {
                p.U64((ulong)rival.Id).U32((uint)rival.Class).U64(0).U64((ulong)rival.Part<Progress>().Score).U16(g.Beaten.Contains(rival.Id) ? 1 : 0)
                    .WFixed(rival.Name, 34);
                foreach (int cls in Characters.Classes.Take(4))
                    CharInfo(p, rival, cls);
            }
        }

        // Rival type (1 ranking, 2 tier-up): the rivals.
        static void RivalInfo(Session s, PacketReader r, Hero h)
        {
            int type = r.U8();
            Progress g = h.Part<Progress>();
            s.Send(WorldMap_SM_Protocol.SM_RIVAL_INFO, p =>
            {
                p.U8(type);
                Rivals(p, h, g);
            });
        }

        // Rival type, pay type (0 free after all were beaten, 1 paid): a new list, the beaten marks cleared; the
        // type's reset is counted; nothing is taken.
        static void RivalChange(Session s, PacketReader r, Hero h)
        {
            int type = r.U8();
            bool paid = r.U8() == 1;
            Progress g = h.Part<Progress>();
            // A paid change (not the free one after every rival is beaten) takes the price the client showed: Reset_Wealth's
            // row of the list's kind and the resets so far (its goods and amount); the new total is pushed.
            Dictionary<string, string> cost = paid ? Tables.Rows("Reset_Wealth").FirstOrDefault(x => Tables.Int(x, "C1") == type
                && Tables.Int(x, "C2") == (type == 2 ? g.GradeResets : g.RivalResets)) : null;
            if (cost != null)
            {
                int goods = Tables.Int(cost, "C3");
                long left = Items.AddGoods(h, goods, -Tables.Int(cost, "C4"));
                s.Send(WorldMap_SM_Protocol.SM_HERO_WEALTH_INFO, w => w.U32((uint)goods).U64((ulong)left));
            }
            int resets = type == 2 ? ++g.GradeResets : ++g.RivalResets;
            g.Beaten.Clear();
            s.Send(WorldMap_SM_Protocol.SM_RIVAL_CHANGE, p =>
            {
                p.U8(type).U32((uint)resets);
                Rivals(p, h, g);
            });
        }

        // Combat type, rival: the run's token and rival, the free entries, the hero's four classes and the rival's,
        // no stats or skills.
        static void StartCombat(Session s, PacketReader r, Hero h)
        {
            r.U8();
            ulong rivalId = r.U64();
            Progress g = h.Part<Progress>();
            Hero rival = RivalsOf(h, g).FirstOrDefault(o => (ulong)o.Id == rivalId);
            if (rival == null)
            {
                s.Send(WorldMap_SM_Protocol.SM_ERROR, p => p.U32(r.Id).U16((int)E_ERR_PACKET.ERR_SINGLE_DUNGEON_COMBAT_START_NOTEXISTSRIVAL));
                return;
            }
            Begin(g, SingleDungeonType.HEROCOMBAT, 0);
            g.Rival = rivalId;
            s.Send(WorldMap_SM_Protocol.SM_GAME_START_COMBAT, p =>
            {
                p.U64(g.Token).U64(rivalId);
                FreeCounts(p, g, SingleDungeonType.HEROCOMBAT);
                NoTicket(p);
                for (int side = 0; side < 2; side++)
                {
                    foreach (int cls in Characters.Classes.Take(4))
                        p.U32((uint)cls);
                    p.Zeros(2 * 8);
                }
            });
        }

        /// <summary>The tier-up is open when the score has reached the tier's most points (Rank_Tier column 5) and a next tier's row is there.</summary>
        static bool CanRise(Progress g)
        {
            return g.Score >= Tables.Int(Row("Rank_Tier", (uint)g.Tier), "C5", int.MaxValue) && Row("Rank_Tier", (uint)g.Tier + 1) != null;
        }

        /// <summary>A win: 10 points (up to the tier's most points, Rank_Tier column 5), a win of the day and the season, the streak; the rival is beaten. A loss or draw ends the streak.</summary>
        const int WinPoints = 10;

        // Token, combat type (1 ranking, 2 tier-up), rival, clear time, clear flag (0 win, 1 loss, 2 draw), pause time. A
        // tier-up won raises the tier, its score starting again.
        static void FinishCombat(Session s, PacketReader r, Hero h)
        {
            ulong token = r.U64();
            int type = r.U8();
            ulong rivalId = r.U64();
            r.U16();
            int result = r.U8();
            Progress g = h.Part<Progress>();
            if (!Finishing(s, r, g, token, 0))
                return;
            if (rivalId != g.Rival)
            {
                s.Send(WorldMap_SM_Protocol.SM_ERROR, p => p.U32(r.Id).U16((int)E_ERR_PACKET.ERR_SINGLE_DUNGEON_COMBAT_FINISH_NOTMATCH_RIVALIDX));
                return;
            }
            if (result == 0 && type == 2 && CanRise(g))
            {
                g.Tier++;
                g.Score = 0;
            }
            if (result == 0)
            {
                int most = Tables.Int(Row("Rank_Tier", (uint)g.Tier), "C5", int.MaxValue);
                g.Score = Math.Min(most, g.Score + WinPoints);
                g.Wins++;
                g.Streak++;
                g.DailyWins++;
                g.SeasonWins++;
                g.Beaten.Add((long)rivalId);
            }
            else
                g.Streak = 0;
            s.Send(WorldMap_SM_Protocol.SM_GAME_FINISH_COMBAT, p =>
            {
                FreeCounts(p, g, SingleDungeonType.HEROCOMBAT);
                p.U8(type).U32((uint)g.Tier).U64((ulong)g.Score).U32((uint)g.Streak).U32((uint)g.Wins).U16(g.DailyWins).U16(g.SeasonWins).Bool(CanRise(g)).U8(result);
            });
        }

        // Reward type, one byte as the request's size says (1 the day's, 2 the season's): once, when its Result_Rank row's wins are reached; the row's gold
        // (column 8) goes to the hero, its green and red crystals (9, 10) are shown.
        static void RewardCombat(Session s, PacketReader r, Hero h)
        {
            int type = r.U8();
            Progress g = h.Part<Progress>();
            Dictionary<string, string> row = Row("Result_Rank", (uint)type);
            bool day = type == (int)PeriodType.DAILY;
            E_ERR_PACKET refusal = row == null || (!day && type != (int)PeriodType.SEASON) ? E_ERR_PACKET.ERR_SINGLE_DUNGEON_COMBAT_REWARD_WLONG_TYPE
                : (day ? g.DailyTaken : g.SeasonTaken) ? E_ERR_PACKET.ERR_SINGLE_DUNGEON_COMBAT_REWARD_ALREADY_GET
                : (day ? g.DailyWins : g.SeasonWins) < Tables.Int(row, "C3") ? E_ERR_PACKET.ERR_SINGLE_DUNGEON_COMBAT_REWARD_NOTENOUGH_SCORE
                : E_ERR_PACKET.ERR_SUCCESS;
            if (refusal != E_ERR_PACKET.ERR_SUCCESS)
            {
                s.Send(WorldMap_SM_Protocol.SM_ERROR, p => p.U32(r.Id).U16((int)refusal));
                return;
            }
            if (day)
                g.DailyTaken = true;
            else
                g.SeasonTaken = true;
            int gold = Tables.Int(row, "C8");
            h.Goods[(int)WealthType.Gold] = Gold(h) + gold;
            s.Send(WorldMap_SM_Protocol.SM_GAME_REWARD_COMBAT, p => p.U8(type).U16(0).U16(0).U16(0)
                .U64((ulong)gold).U64((ulong)Tables.Int(row, "C9")).U64((ulong)Tables.Int(row, "C10")));
        }

        // The free entries of the content last asked for come back; the reset is counted; crystals stay.
        static void FreeUseInit(Session s, Hero h)
        {
            Progress g = h.Part<Progress>();
            g.Free[g.Content] = FreePlays(g.Content);
            g.Resets[g.Content] = g.ResetsOf(g.Content) + 1;
            s.Send(WorldMap_SM_Protocol.SM_GAME_FREEUSE_INIT, p =>
            {
                FreeCounts(p, g, g.Content);
                p.U64((ulong)h.Goods.GetValueOrDefault((int)WealthType.Crystal)).U64((ulong)h.Goods.GetValueOrDefault((int)WealthType.Cash));
            });
        }

        // ---- story ----

        // Sub character, stage: the run's token and stage, the free entries, the main and sub characters.
        static void StartGrow(Session s, PacketReader r, Hero h)
        {
            uint sub = r.U32();
            uint stage = r.U32();
            Progress g = h.Part<Progress>();
            if (!Tables.Rows("StageEvent").Any(row => Tables.Int(row, "C2") == (int)stage))
            {
                s.Send(WorldMap_SM_Protocol.SM_ERROR, p => p.U32(r.Id).U16((int)E_ERR_PACKET.ERR_SINGLE_DUNGEON_GROW_START_NOTEXISTSSTAGEINFO));
                return;
            }
            Begin(g, SingleDungeonType.STORY, stage);
            g.StoryPlayed = stage;
            s.Send(WorldMap_SM_Protocol.SM_GAME_START_GROW, p =>
            {
                p.U64(g.Token).U32(stage);
                FreeCounts(p, g, SingleDungeonType.STORY);
                NoTicket(p);
                CharInfo(p, h, h.Class);
                NoStatsNoSkills(p);
                CharInfo(p, h, sub == 0 ? h.Class : (int)sub);
                NoStatsNoSkills(p);
            });
        }

        // Token, stage, clear time, clear flag (0: cleared, the StageResult's Success), pause time.
        static void FinishGrow(Session s, PacketReader r, Hero h)
        {
            ulong token = r.U64();
            uint stage = r.U32();
            int seconds = r.U16();
            bool cleared = r.U8() == 0;
            Progress g = h.Part<Progress>();
            if (!Finishing(s, r, g, token, stage))
                return;
            Dictionary<string, string> row = Row("StageResult", stage);
            byte grade = cleared ? Grade(row, seconds) : (byte)0;
            List<(int Id, int Qty)> items = cleared ? RewardItems(row) : new List<(int Id, int Qty)>();
            uint next = (uint)Tables.Int(row, "C34");
            if (cleared)
            {
                g.Story[stage] = Math.Max(grade, g.Story.GetValueOrDefault(stage));
                if (next != 0 && !g.Story.ContainsKey(next))
                {
                    g.Story[next] = 0;
                    g.StoryCurrent = next;
                }
            }
            else if (!g.Story.ContainsKey(stage))
                g.Story[stage] = 0;
            s.Send(WorldMap_SM_Protocol.SM_GAME_FINISH_GROW, p =>
            {
                p.U32(stage).U8(grade).U16(seconds).U8(cleared ? 0 : 1).U32(next).U64(0).U64(0);
                FreeCounts(p, g, SingleDungeonType.STORY);
                NoTicket(p);
                p.U64((ulong)Gold(h)).U64((ulong)h.Exp).U64(0);
                Rewards(p, items);
            });
        }

        // A theme's reward once: the theme back, the reward items of its last stage's row.
        static void ThemeReward(Session s, PacketReader r, Hero h, bool memory)
        {
            int theme = (int)r.U32();
            Progress g = h.Part<Progress>();
            HashSet<int> taken = memory ? g.MemoryThemes : g.StoryThemes;
            if (!taken.Add(theme))
            {
                s.Send(WorldMap_SM_Protocol.SM_ERROR, p => p.U32(r.Id).U16((int)E_ERR_PACKET.ERR_SINGLE_DUNGEON_GROW_ALREADY_GOT));
                return;
            }
            s.Send(memory ? WorldMap_SM_Protocol.SM_GAME_THEME_REWARD_MEMORY : WorldMap_SM_Protocol.SM_GAME_THEME_REWARD_GROW, p => p.U16(theme).U16(0).U16(0));
        }

        // The revive costs nothing here: no crystals taken, the hero's crystals as they are.
        static void Resurrection(Session s, Hero h)
        {
            s.Send(WorldMap_SM_Protocol.SM_DUNGEON_RESURRECTION, p => p.U64(0).U64((ulong)h.Goods.GetValueOrDefault((int)WealthType.Crystal)));
        }

        // ---- way of asceticism (daily dungeons) ----

        static void StartWeek(Session s, PacketReader r, Hero h)
        {
            uint stage = r.U32();
            Progress g = h.Part<Progress>();
            Begin(g, SingleDungeonType.DAYDUNGEON, stage);
            s.Send(WorldMap_SM_Protocol.SM_GAME_START_WEEK, p =>
            {
                p.U64(g.Token).U32(stage);
                FreeCounts(p, g, SingleDungeonType.DAYDUNGEON);
                NoTicket(p);
                CharInfo(p, h, h.Class);
                NoStatsNoSkills(p);
            });
        }

        // Token, stage, kills, clear time, clear flag, pause time.
        static void FinishWeek(Session s, PacketReader r, Hero h)
        {
            ulong token = r.U64();
            uint stage = r.U32();
            r.U16();
            int seconds = r.U16();
            bool cleared = r.U8() == 0;
            Progress g = h.Part<Progress>();
            if (!Finishing(s, r, g, token, stage))
                return;
            if (cleared)
                g.WeekStage[Tables.Int(Row("StageResult_DayDungeon", stage), "C1")] = stage;
            List<(int Id, int Qty)> items = new List<(int Id, int Qty)>();
            s.Send(WorldMap_SM_Protocol.SM_GAME_FINISH_WEEK, p =>
            {
                p.U32(stage).U16(seconds).U8(cleared ? 0 : 1);
                FreeCounts(p, g, SingleDungeonType.DAYDUNGEON);
                NoTicket(p);
                p.U64(0).U64(0).U64((ulong)Gold(h)).U64((ulong)h.Exp);
                WeekGrades(p, g);
                Rewards(p, items);
            });
        }

        // ---- tower of ordeal ----

        /// <summary>The highest floor that can be started: the first row's floor, or the next floor of the highest cleared.</summary>
        static uint TowerNext(Progress g)
        {
            List<Dictionary<string, string>> floors = Tables.Rows("StageResult_Trial");
            if (g.TowerCleared == 0)
                return (uint)Tables.Int(floors.FirstOrDefault(), "C0");
            int next = Tables.Int(Row("StageResult_Trial", g.TowerCleared), "C5");
            return next == 0 ? g.TowerCleared : (uint)next;
        }

        static void StartEndless(Session s, PacketReader r, Hero h)
        {
            uint floor = r.U32();
            Progress g = h.Part<Progress>();
            if (floor == 0 || floor > TowerNext(g) || Row("StageResult_Trial", floor) == null)
            {
                s.Send(WorldMap_SM_Protocol.SM_ERROR, p => p.U32(r.Id).U16((int)E_ERR_PACKET.ERR_SINGLE_DUNGEON_ENDLESS_START_NOTPASSEDPRESTAGE));
                return;
            }
            Begin(g, SingleDungeonType.TRIALTOWER, floor);
            s.Send(WorldMap_SM_Protocol.SM_GAME_START_ENDLESS, p =>
            {
                p.U64(g.Token).U32(floor);
                FreeCounts(p, g, SingleDungeonType.TRIALTOWER);
                NoTicket(p);
                CharInfo(p, h, h.Class);
                NoStatsNoSkills(p);
            });
        }

        // A floor cleared the first time becomes the highest cleared, which opens its row's next floor (column 5); the
        // reward is the row's first-clear (8, count 9) or repeat (10, count 11) item.
        static void FinishEndless(Session s, PacketReader r, Hero h)
        {
            ulong token = r.U64();
            uint floor = r.U32();
            r.U16();
            int seconds = r.U16();
            bool cleared = r.U8() == 0;
            Progress g = h.Part<Progress>();
            if (!Finishing(s, r, g, token, floor))
                return;
            Dictionary<string, string> row = Row("StageResult_Trial", floor);
            uint next = (uint)Tables.Int(row, "C5");
            bool first = floor > g.TowerCleared;
            if (cleared && first)
                g.TowerCleared = floor;
            List<(int Id, int Qty)> items = new List<(int Id, int Qty)>();
            int item = Tables.Int(row, first ? "C8" : "C10");
            if (cleared && item > 0)
                items.Add((item, Tables.Int(row, first ? "C9" : "C11", 1)));
            s.Send(WorldMap_SM_Protocol.SM_GAME_FINISH_ENDLESS, p =>
            {
                p.U32(floor).U16(seconds).U8(cleared ? 0 : 1).U32(next).U16(0);
                FreeCounts(p, g, SingleDungeonType.TRIALTOWER);
                NoTicket(p);
                p.U64(0).U64(0).U64((ulong)Gold(h)).U64((ulong)h.Exp).U32(g.TowerCleared);
                Rewards(p, items);
            });
        }

        // ---- sealed memory ----

        static void StartMemory(Session s, PacketReader r, Hero h)
        {
            uint stage = r.U32();
            Progress g = h.Part<Progress>();
            Begin(g, SingleDungeonType.SEALSTONE, stage);
            s.Send(WorldMap_SM_Protocol.SM_GAME_START_MEMORY, p =>
            {
                p.U64(g.Token).U32(stage);
                FreeCounts(p, g, SingleDungeonType.SEALSTONE);
                NoTicket(p);
                CharInfo(p, h, h.Class);
                NoStatsNoSkills(p);
            });
        }

        static void FinishMemory(Session s, PacketReader r, Hero h)
        {
            ulong token = r.U64();
            uint stage = r.U32();
            r.U16();
            int seconds = r.U16();
            bool cleared = r.U8() == 0;
            Progress g = h.Part<Progress>();
            if (!Finishing(s, r, g, token, stage))
                return;
            Dictionary<string, string> row = Row("StageResult_Seal", stage);
            byte grade = cleared ? Grade(row, seconds, 13, 12) : (byte)0;
            bool first = !g.Memory.ContainsKey(stage);
            if (cleared)
                g.Memory[stage] = Math.Max(grade, g.Memory.GetValueOrDefault(stage));
            List<(int Id, int Qty)> items = new List<(int Id, int Qty)>();
            if (cleared && first && Tables.Int(row, "C14") > 0)
                items.Add((Tables.Int(row, "C14"), Tables.Int(row, "C15", 1)));
            uint next = (uint)Tables.Int(row, "C16");
            s.Send(WorldMap_SM_Protocol.SM_GAME_FINISH_MEMORY, p =>
            {
                p.U32(stage).U8(grade).U16(seconds).U8(cleared ? 0 : 1).U32(next).U16(0);
                FreeCounts(p, g, SingleDungeonType.SEALSTONE);
                NoTicket(p);
                p.U64(0).U64(0).U64((ulong)Gold(h)).U64((ulong)h.Exp).U16(0).U16(0);
                Rewards(p, items);
            });
        }
    }
}
