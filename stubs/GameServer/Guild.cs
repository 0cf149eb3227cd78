// Stand-in for the game server's guild service: guilds in memory, created, searched, joined, run and strengthened by the requests the guild screens send; war and raid by the plainest rule that shows their result.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MMO;

namespace GameServer
{
    /// <summary>A guild of this run.</summary>
    public sealed class GuildRecord
    {
        public long Id;
        public string Name;
        public int Mark;
        /// <summary>"A" joins at once, "M" waits for the master's approval, "B" takes no one.</summary>
        public string JoinType = "A";
        public string Introduction = "";
        public string Notice = "";
        public int Level = 1;
        public long Exp;
        public long Gold;
        public long Seal;
        public Hero Master;
        public readonly List<Hero> Members = new List<Hero>();
        public readonly List<Hero> Applicants = new List<Hero>();
        /// <summary>War units (towers, soldiers, generals) by unit id: type, exp, level.</summary>
        public readonly Dictionary<int, int[]> Units = new Dictionary<int, int[]>();
        public readonly Dictionary<int, int> GrowTarget = new Dictionary<int, int>();
        /// <summary>War tower settings: slot, type, unit id.</summary>
        public readonly List<int[]> WarSettings = new List<int[]>();
        public int WarState;
        public int WarCount, WarWins, WarDraws;
        /// <summary>The war this guild is in: the members the master sent, the guild it is matched with, its times (Unix seconds).</summary>
        public readonly List<Hero> WarMembers = new List<Hero>();
        public GuildRecord Opponent;
        public long WarStart, WarEnd;
        /// <summary>The attacks of this war: attacker, defender, stars, destroyed (hundredths of a percent).</summary>
        public readonly List<(Hero attacker, string defender, int star, int destroy)> Attacks = new List<(Hero, string, int, int)>();
        /// <summary>The last war's result (CSPACKET_Guild_War_History): the opponent, then stars and destroyed of each side.</summary>
        public GuildRecord LastOpponent;
        public int LastStars, LastDestroy, LastOpponentStars, LastOpponentDestroy;
        /// <summary>The last war's rewards to the guild: exp, gold, seal (GuildWar.Rewards).</summary>
        public long[] LastRewards = new long[3];
        public readonly List<uint> RaidsUnlocked = new List<uint>();
        public uint RaidOpen;
        public long RaidEnd;
    }

    /// <summary>A hero's part of the guild state.</summary>
    public sealed class GuildMember
    {
        public GuildRecord Guild;
        /// <summary>0 member, 1 sub-leader, 2 leader (eGuildMemberGrade).</summary>
        public int Grade;
        public long Contribution;
        public int Attendance;
        public bool AttendedToday;
        public bool EntryWar;
        public long LastSeen;
        /// <summary>What the hero injected into the guild's units, by unit type.</summary>
        public readonly Dictionary<int, int> Injected = new Dictionary<int, int>();
        public readonly List<long> Bookmarks = new List<long>();
    }

    public sealed class Guild : IArea
    {
        public static readonly List<GuildRecord> Guilds = new List<GuildRecord>();

        public static GuildRecord Find(long id)
        {
            return Guilds.FirstOrDefault(g => g.Id == id);
        }

        static GuildMember Of(Hero hero)
        {
            return hero.Part<GuildMember>();
        }

        /// <summary>Tells the guild's master and sub-leaders online (those who approve) whether applications wait (the guild screen's mark).</summary>
        static void ApprovalExists(GuildRecord g)
        {
            foreach (Hero m in g.Members.Where(m => Of(m).Grade != 0))
                State.SessionOf(m)?.Send(WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL_EXISTINFO, w => w.Bool(g.Applicants.Count > 0));
        }

        /// <summary>A hero's applications end (he joined a guild): each guild he had applied to loses him, and its approvers hear whether others wait.</summary>
        static void Withdraw(Hero h)
        {
            foreach (GuildRecord other in Guilds.Where(x => x.Applicants.Remove(h)).ToList())
                ApprovalExists(other);
        }

        public void Register(Router router)
        {
            Chat.GuildMembers = h => Of(h).Guild?.Members.Where(m => m != h) ?? Enumerable.Empty<Hero>();

            router.On(WorldMap_CM_Protocol.CM_GUILD_MEMBER_APPROVAL_MYINFO, (s, r) =>
            {
                GuildMember me = Of(s.Hero);
                List<GuildRecord> applied = Guilds.Where(g => g.Applicants.Contains(s.Hero)).ToList();
                s.Send(WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL_MYINFO, w =>
                {
                    w.U64((ulong)(me.Guild?.Id ?? 0));
                    w.U16(applied.Count);
                    foreach (GuildRecord g in applied)
                        GuildInfo(w, g);
                });
            });
            router.On(WorldMap_CM_Protocol.CM_GUILD_INFO, (s, r) =>
            {
                GuildRecord g = Of(s.Hero).Guild;
                s.Send(WorldMap_SM_Protocol.SM_GUILD_INFO, w =>
                {
                    DetailInfo(w, g);
                    MemberInfo(w, g, s.Hero);
                    List<Hero> subs = g == null ? new List<Hero>() : g.Members.Where(m => Of(m).Grade == 1).ToList();
                    w.U16(subs.Count);
                    foreach (Hero m in subs)
                        w.U64((ulong)m.Id);
                    Members(w, g);
                    Units(w, g);
                    Settings(w, g);
                });
            });
            router.On(WorldMap_CM_Protocol.CM_GUILD_SEARCH, (s, r) =>
            {
                string name = r.WCounted();
                string[] types = { r.WCounted(), r.WCounted(), r.WCounted() };
                uint rank = r.U32();
                r.U32();
                uint level = r.U32(), min = r.U32(), max = r.U32(), from = r.U32();
                // The options' rank (0: any) keeps the guilds whose place by exp (1: the most) is within it.
                List<GuildRecord> found = Guilds.Where(g => (string.IsNullOrEmpty(name) || g.Name.Contains(name))
                    && (rank == 0 || Guilds.Count(o => o.Exp > g.Exp) < rank)
                    && types.Contains(g.JoinType) && g.Level >= level && g.Members.Count >= min && g.Members.Count <= max)
                    .Skip((int)from).Take(10).ToList();
                s.Send(WorldMap_SM_Protocol.SM_GUILD_SEARCH, w =>
                {
                    w.U16(found.Count);
                    foreach (GuildRecord g in found)
                        GuildInfo(w, g);
                });
            });
            router.On(WorldMap_CM_Protocol.CM_GUILD_REGIST, (s, r) =>
            {
                string name = r.WCounted();
                int mark = (int)r.U32();
                // The price of a guild: System_Variable's Guild_Create_Gold_Cost, in gold.
                long cost = Tables.Int(Tables.Rows("System_Variable").FirstOrDefault(x => x.TryGetValue("CODE", out string c) && c == "Guild_Create_Gold_Cost"), "VALUE");
                if (Of(s.Hero).Guild != null || Gold(s.Hero) < cost)
                    return;
                // A name a guild holds is refused as the rename refuses it, before the gold is taken.
                if (Guilds.Any(x => x.Name == name))
                {
                    s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)WorldMap_CM_Protocol.CM_GUILD_REGIST).U16((int)E_ERR_PACKET.ERR_GUILD_DB_GUILDNAME_IS_EXIST));
                    return;
                }
                s.Hero.Goods[(int)WealthType.Gold] = Gold(s.Hero) - cost;
                GuildRecord g = new GuildRecord
                {
                    Id = State.NextId(),
                    Name = name,
                    Mark = mark,
                    JoinType = r.WCounted(),
                    Introduction = r.WCounted(),
                    Notice = r.WCounted(),
                    Master = s.Hero,
                };
                Guilds.Add(g);
                Withdraw(s.Hero);
                Join(g, s.Hero, 2);
                s.Send(WorldMap_SM_Protocol.SM_GUILD_REGIST, w =>
                {
                    DetailInfo(w, g);
                    MemberInfo(w, g, s.Hero);
                    w.U64((ulong)s.Hero.Id).U32((uint)WealthType.Gold).U64((ulong)Gold(s.Hero));
                });
                HeroGuildInfo(s, s.Hero);
                ApprovalExists(g);
            });
            router.On(WorldMap_CM_Protocol.CM_GUILD_OPPONENT_INFO, (s, r) =>
            {
                GuildRecord g = Find((long)r.U64());
                s.Send(WorldMap_SM_Protocol.SM_GUILD_OPPONENT_INFO, w =>
                {
                    DetailInfo(w, g);
                    Members(w, g);
                });
            });
            router.On(WorldMap_CM_Protocol.CM_GUILD_MEMBER_REGIST, (s, r) =>
            {
                GuildRecord g = Find((long)r.U64());
                if (g == null || Of(s.Hero).Guild != null)
                    return;
                // A guild that takes no one ("B") refuses the application (the client's tooltip shows the error's text).
                if (g.JoinType == "B")
                {
                    s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32(r.Id).U16((int)E_ERR_PACKET.ERR_GUILD_STOPED_GUILD_JOIN));
                    return;
                }
                if (g.JoinType == "A")
                {
                    Join(g, s.Hero, 0);
                    s.Send(WorldMap_SM_Protocol.SM_GUILD_MEMBER_REGIST_A, w =>
                    {
                        w.U64((ulong)g.Id).WCounted(g.JoinType);
                        DetailInfo(w, g);
                        MemberInfo(w, g, s.Hero);
                        w.U16(0);
                        Members(w, g);
                        Units(w, g);
                        Settings(w, g);
                    });
                    HeroGuildInfo(s, s.Hero);
                    Withdraw(s.Hero);
                    return;
                }
                if (!g.Applicants.Contains(s.Hero))
                    g.Applicants.Add(s.Hero);
                s.Send(WorldMap_SM_Protocol.SM_GUILD_MEMBER_REGIST_M, w =>
                {
                    w.U64((ulong)g.Id).WCounted(g.JoinType);
                    GuildInfo(w, g);
                });
                ApprovalExists(g);
            });
            router.On(WorldMap_CM_Protocol.CM_GUILD_MEMBER_APPROVAL_MYINFO_DELETE, (s, r) =>
            {
                GuildRecord g = Find((long)r.U64());
                if (g != null && g.Applicants.Remove(s.Hero))
                    ApprovalExists(g);
                // A guild id in the reply tells the client it joined meanwhile (UI_GuildManager.EventMMOResultCancelJoinGuild).
                s.Send(WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL_MYINFO_DELETE, w => w.U64((ulong)(Of(s.Hero).Guild?.Id ?? 0)));
            });
            router.On(WorldMap_CM_Protocol.CM_GUILD_INFO_MODIFY, (s, r) =>
            {
                GuildRecord g = Of(s.Hero).Guild;
                int mark = (int)r.U32();
                string join = r.WCounted(), intro = r.WCounted(), notice = r.WCounted();
                if (g == null || Of(s.Hero).Grade == 0)
                    return;
                g.Mark = mark;
                g.JoinType = join;
                g.Introduction = intro;
                g.Notice = notice;
                s.Send(WorldMap_SM_Protocol.SM_GUILD_INFO_MODIFY, w => w.U32((uint)g.Mark).WCounted(g.JoinType).WCounted(g.Introduction).WCounted(g.Notice));
            });
            // The guild's rename: the master's, for one of System_Variable 5016's item (the rename ticket); a name a guild
            // (this one too) holds is refused (ERR_GUILD_DB_GUILDNAME_IS_EXIST), an empty one too (ERR_GUILD_WRONG_NAME_LENGTH). Every member online hears the new name.
            router.On(WorldMap_CM_Protocol.CM_GUILD_NAME_CHANGE, (s, r) =>
            {
                GuildRecord g = Of(s.Hero).Guild;
                string name = r.WFixed(50);
                if (g == null || Of(s.Hero).Grade != 2)
                    return;
                if (name.Length == 0 || Guilds.Any(x => x.Name == name))
                {
                    s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)WorldMap_CM_Protocol.CM_GUILD_NAME_CHANGE)
                        .U16((int)(name.Length == 0 ? E_ERR_PACKET.ERR_GUILD_WRONG_NAME_LENGTH : E_ERR_PACKET.ERR_GUILD_DB_GUILDNAME_IS_EXIST)));
                    return;
                }
                uint ticket = (uint)Tables.Int(Tables.Rows("System_Variable").FirstOrDefault(x => Tables.Int(x, "ID") == 5016), "VALUE");
                Bag bag = Items.BagOf(s.Hero);
                if (ticket != 0 && bag.Count(ticket) < 1)
                    return;
                g.Name = name;
                foreach (Hero m in g.Members)
                    State.SessionOf(m)?.Send(WorldMap_SM_Protocol.SM_GUILD_NAME_CHANGE, w => w.U32((uint)g.Id).WFixed(name, 50));
                if (ticket != 0)
                    Items.SendCountChanged(s, ticket, -1, bag.AddCount(ticket, -1));
            });
            router.On(WorldMap_CM_Protocol.CM_GUILD_BOOKMARK_LIST, (s, r) => BookmarkList(s));
            router.On(WorldMap_CM_Protocol.CM_GUILD_BOOKMARK_REGIST, (s, r) =>
            {
                GuildRecord g = Find((long)r.U64());
                if (g == null)
                    return;
                if (!Of(s.Hero).Bookmarks.Contains(g.Id))
                    Of(s.Hero).Bookmarks.Add(g.Id);
                s.Send(WorldMap_SM_Protocol.SM_GUILD_BOOKMARK_REGIST, w => GuildInfo(w, g));
            });
            router.On(WorldMap_CM_Protocol.CM_GUILD_BOOKMARK_DELETE, (s, r) =>
            {
                long id = (long)r.U64();
                Of(s.Hero).Bookmarks.Remove(id);
                s.Send(WorldMap_SM_Protocol.SM_GUILD_BOOKMARK_DELETE, w => w.U64((ulong)id));
            });

            // Running the guild.
            router.On(WorldMap_CM_Protocol.CM_GUILD_MEMBER_APPROVAL_INFO, (s, r) =>
            {
                GuildRecord g = Of(s.Hero).Guild;
                List<Hero> list = g == null ? new List<Hero>() : g.Applicants;
                s.Send(WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL_INFO, w =>
                {
                    w.U16(list.Count);
                    foreach (Hero h in list)
                        w.U64((ulong)h.Id).WCounted(h.Name).U32((uint)h.Class).U32((uint)h.Level).U32((uint)World.BattlePower(h)).U64(0);
                });
            });
            router.On(WorldMap_CM_Protocol.CM_GUILD_MEMBER_APPROVAL, (s, r) =>
            {
                GuildRecord g = Of(s.Hero).Guild;
                long id = (long)r.U64();
                Hero h = g?.Applicants.FirstOrDefault(a => a.Id == id);
                if (h == null || Of(s.Hero).Grade == 0)
                    return;
                if (Of(h).Guild != null)
                {
                    Withdraw(h);
                    return;
                }
                Join(g, h, 0);
                s.Send(WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL, w => MemberInfo(w, g, h));
                Withdraw(h);
                Session joined = State.SessionOf(h);
                if (joined != null)
                    HeroGuildInfo(joined, h);
            });
            router.On(WorldMap_CM_Protocol.CM_GUILD_MEMBER_NOT_APPROVAL, (s, r) =>
            {
                GuildRecord g = Of(s.Hero).Guild;
                long id = (long)r.U64();
                if (g == null || Of(s.Hero).Grade == 0)
                    return;
                g.Applicants.RemoveAll(a => a.Id == id);
                s.Send(WorldMap_SM_Protocol.SM_GUILD_MEMBER_NOT_APPROVAL, w => w.U64((ulong)id));
                if (g.Applicants.Count == 0)
                    ApprovalExists(g);
            });
            // Promote (entitle) to sub-leader, demote (dismiss) to member, hand over (authority) the leadership.
            router.On(WorldMap_CM_Protocol.CM_GUILD_ENTITLE, (s, r) => Grade(s, (long)r.U64(), 1, WorldMap_SM_Protocol.SM_GUILD_ENTITLE));
            router.On(WorldMap_CM_Protocol.CM_GUILD_DISMISS, (s, r) => Grade(s, (long)r.U64(), 0, WorldMap_SM_Protocol.SM_GUILD_DISMISS));
            router.On(WorldMap_CM_Protocol.CM_GUILD_AUTHORITY, (s, r) =>
            {
                GuildRecord g = Of(s.Hero).Guild;
                long id = (long)r.U64();
                Hero h = g?.Members.FirstOrDefault(m => m.Id == id);
                if (h == null || g.Master != s.Hero || h == s.Hero)
                    return;
                g.Master = h;
                Of(h).Grade = 2;
                Of(s.Hero).Grade = 1;
                s.Send(WorldMap_SM_Protocol.SM_GUILD_AUTHORITY, w =>
                {
                    w.U16(2);
                    w.U64((ulong)h.Id).U32(2);
                    w.U64((ulong)s.Hero.Id).U32(1);
                });
            });
            router.On(WorldMap_CM_Protocol.CM_GUILD_MEMBER_EXILE, (s, r) =>
            {
                GuildRecord g = Of(s.Hero).Guild;
                long id = (long)r.U64();
                Hero h = g?.Members.FirstOrDefault(m => m.Id == id);
                if (h == null || Of(s.Hero).Grade <= Of(h).Grade)
                    return;
                Leave(g, h, true);
                s.Send(WorldMap_SM_Protocol.SM_GUILD_MEMBER_EXILE, w => w.U64((ulong)h.Id));
            });
            router.On(WorldMap_CM_Protocol.CM_GUILD_MEMBER_UNREGIST, (s, r) =>
            {
                GuildRecord g = Of(s.Hero).Guild;
                // A leader with members must hand over first (result 1); the last one out closes the guild.
                bool stays = g == null || (g.Master == s.Hero && g.Members.Count > 1);
                if (!stays)
                {
                    Leave(g, s.Hero, false);
                    if (g.Members.Count == 0)
                        Guilds.Remove(g);
                }
                s.Send(WorldMap_SM_Protocol.SM_GUILD_MEMBER_UNREGIST, w => w.U16(stays ? 1 : 0));
                // Its own game hears the leave too (the field clears its own tag by it), a moment after the reply: the guild screen
                // takes the reply only while the game still holds the guild, which SM_HERO_GUILD_LEAVE drops.
                uint self = Party.ObjectId(s.Hero);
                if (!stays)
                    Task.Delay(200).ContinueWith(_ =>
                    {
                        lock (Server.Gate)
                            if (!s.Closed)
                                s.Send(WorldMap_SM_Protocol.SM_HERO_GUILD_LEAVE, w => w.U32(self));
                    });
            });
            router.On(WorldMap_CM_Protocol.CM_GUILD_DONTATION, (s, r) =>
            {
                GuildMember me = Of(s.Hero);
                uint type = r.U32();
                long qty = (long)r.U64();
                if (me.Guild == null || qty <= 0)
                    return;
                // Gold (goods 50000001) goes to the guild's gold, crystals (50000002) to its seals; one point of contribution a unit.
                bool gold = type == (uint)WealthType.Gold;
                int goods = gold ? (int)WealthType.Gold : (int)WealthType.Crystal;
                long have = s.Hero.Goods.TryGetValue(goods, out long n) ? n : 0;
                if (have < qty)
                    return;
                s.Hero.Goods[goods] = have - qty;
                if (gold)
                    me.Guild.Gold += qty;
                else
                    me.Guild.Seal += qty;
                me.Contribution += qty;
                me.Guild.Exp += qty;
                s.Send(WorldMap_SM_Protocol.SM_GUILD_DONATION, w => w.U32(type).U64((ulong)qty).U64((ulong)(have - qty))
                    .U64((ulong)me.Contribution).U64((ulong)me.Contribution).U64((ulong)me.Guild.Gold).U64((ulong)me.Guild.Seal));
            });
            // The guild's strength. Units by id: [type, exp, level]; a member's injection takes the unit's material (its level's
            // LevelUpExp_WarUnit row) from the bag and adds to the unit's exp, up to DailyInjection a kind; a level up takes
            // the next level's row's material from the exp and its cost from the guild's gold; an unlock makes the unit at
            // level 1. A guild holds the first unit of each kind of BaseInfo_WarUnit (tower, soldier, general) at level 1.
            router.On(WorldMap_CM_Protocol.CM_GUILD_TOWER_INFO, (s, r) =>
            {
                GuildRecord g = Of(s.Hero).Guild;
                FirstUnits(g);
                s.Send(WorldMap_SM_Protocol.SM_GUILD_TOWER_INFO, w =>
                {
                    w.U32((uint)(g == null ? 0 : Target(g, 3))).U32((uint)(g == null ? 0 : Target(g, 1))).U32((uint)(g == null ? 0 : Target(g, 2)));
                    Units(w, g);
                    Settings(w, g);
                    Injected(w, s.Hero);
                });
            });
            router.On(WorldMap_CM_Protocol.CM_GUILD_SETTING_UNIT, (s, r) =>
            {
                GuildRecord g = Of(s.Hero).Guild;
                int type = r.U16();
                uint id = r.U32();
                if (g == null || Of(s.Hero).Grade == 0)
                    return;
                g.GrowTarget[type] = (int)id;
                s.Send(WorldMap_SM_Protocol.SM_GUILD_SETTING_UNIT, w => w.U16(type).U32(id));
            });
            router.On(WorldMap_CM_Protocol.CM_GUILD_INJECTION_UNIT, (s, r) =>
            {
                GuildRecord g = Of(s.Hero).Guild;
                int type = r.U16();
                int id = (int)r.U32();
                int value = (int)r.U32();
                if (g == null || value <= 0 || !g.Units.TryGetValue(id, out int[] unit))
                    return;
                uint material = (uint)Tables.Int(UnitLevel(id, unit[2]), "MATERIAL");
                Bag bag = Items.BagOf(s.Hero);
                if (bag.Count(material) < value || Of(s.Hero).Injected.GetValueOrDefault(type) + value > DailyInjection)
                    return;
                int left = bag.AddCount(material, -value);
                Items.SendCountChanged(s, material, -value, left);
                unit[1] += value;
                Of(s.Hero).Injected[type] = Of(s.Hero).Injected.GetValueOrDefault(type) + value;
                s.Send(WorldMap_SM_Protocol.SM_GUILD_INJECTION_UNIT, w =>
                {
                    w.U64((ulong)s.Hero.Id).U16(type).U32(material).U32((uint)left);
                    w.U32((uint)id).U32((uint)unit[0]).U32((uint)unit[1]).U32((uint)unit[2]);
                    Injected(w, s.Hero);
                });
            });
            router.On(WorldMap_CM_Protocol.CM_GUILD_LEVEL_UP_UNIT, (s, r) =>
            {
                GuildRecord g = Of(s.Hero).Guild;
                r.U16();
                int id = (int)r.U32();
                if (g == null || Of(s.Hero).Grade == 0 || !g.Units.TryGetValue(id, out int[] unit))
                    return;
                Dictionary<string, string> next = UnitLevel(id, unit[2] + 1);
                int need = Tables.Int(next, "MATERIAL_VALUE"), cost = Tables.Int(next, "COST");
                if (next == null || unit[1] < need)
                    return;
                // Too little guild gold for the next level is refused (the client's tooltip shows the error's text).
                if (g.Gold < cost)
                {
                    s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32(r.Id).U16((int)E_ERR_PACKET.ERR_GUILD_NOT_ENOUGH_LEVELUP_UNIT_COST));
                    return;
                }
                g.Gold -= cost;
                unit[1] -= need;
                unit[2]++;
                s.Send(WorldMap_SM_Protocol.SM_GUILD_LEVEL_UP_UNIT, w => w.U64((ulong)s.Hero.Id).U32((uint)WealthType.guild_gold).U64((ulong)g.Gold)
                    .U32((uint)id).U32((uint)unit[0]).U32((uint)unit[1]).U32((uint)unit[2]));
            });
            router.On(WorldMap_CM_Protocol.CM_GUILD_UNLOCK_UNIT, (s, r) =>
            {
                GuildRecord g = Of(s.Hero).Guild;
                int type = r.U16();
                int id = (int)r.U32();
                if (g == null || Of(s.Hero).Grade == 0 || g.Units.ContainsKey(id))
                    return;
                int[] unit = g.Units[id] = new[] { type, 0, 1 };
                s.Send(WorldMap_SM_Protocol.SM_GUILD_UNLOCK_UNIT, w => w.U64((ulong)s.Hero.Id).U32((uint)WealthType.guild_gold).U64((ulong)g.Gold)
                    .U32((uint)id).U32((uint)unit[0]).U32((uint)unit[1]).U32((uint)unit[2]));
            });

            // The guild war, the member's side: sign up for the war or stand down (the member's entry flag), the master's
            // cancel, and the war's state (its start and end a day apart from the sign-up).
            router.On(WorldMap_CM_Protocol.CM_GUILD_WAR_ENTRY, (s, r) => Entry(s, true, WorldMap_SM_Protocol.SM_GUILD_WAR_ENTRY));
            router.On(WorldMap_CM_Protocol.CM_GUILD_WAR_ABSENCE, (s, r) => Entry(s, false, WorldMap_SM_Protocol.SM_GUILD_WAR_ABSENCE));
            router.On(WorldMap_CM_Protocol.CM_GUILD_WAR_CANCEL, (s, r) =>
            {
                GuildRecord g = Of(s.Hero).Guild;
                if (g == null || g.Master != s.Hero)
                    return;
                g.WarState = 0;
                s.Send(WorldMap_SM_Protocol.SM_GUILD_WAR_CANCEL, w => w.U32(0));
            });
            router.On(WorldMap_CM_Protocol.CM_GUILD_WAR_STATUS, (s, r) =>
            {
                GuildRecord g = Of(s.Hero).Guild;
                long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                GuildWar.Tick(g);
                // A war's own start and end (the tower setup counts down to the start, the battle to the end); else a day from now.
                bool war = g != null && g.Opponent != null && g.WarEnd > 0;
                s.Send(WorldMap_SM_Protocol.SM_GUILD_WAR_STATUS, w => w.U32((uint)(g?.WarState ?? 0)).U64((ulong)(war ? g.WarStart : now)).U64((ulong)(war ? g.WarEnd : now + 86400)));
            });

            // The guild war, the master's side: the members sent to the war (the participation panel). The war is matched at once
            // with another guild of this run (the first one): both set up their towers (maintenance, GuildWar.MaintenanceSeconds),
            // then are in battle for an hour; with none the guild waits. Each side's defence is BaseInfo_WarUnit's (GuildWar.Prepare).
            router.On(WorldMap_CM_Protocol.CM_GUILD_WAR_PARTICIPATION, (s, r) =>
            {
                GuildRecord g = Of(s.Hero).Guild;
                int count = r.U16();
                List<long> ids = Enumerable.Range(0, count).Select(_ => (long)r.U64()).ToList();
                if (g == null || g.Master != s.Hero)
                    return;
                g.WarMembers.Clear();
                g.WarMembers.AddRange(g.Members.Where(m => ids.Contains(m.Id)));
                g.Attacks.Clear();
                g.Opponent = Guilds.FirstOrDefault(o => o != g && o.Members.Count > 0);
                g.WarStart = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + GuildWar.MaintenanceSeconds;
                g.WarEnd = g.WarStart + 3600;
                g.WarState = g.Opponent == null ? 3 : 5;
                if (g.Opponent != null)
                {
                    GuildRecord o = g.Opponent;
                    o.Opponent = g;
                    o.WarState = 5;
                    GuildWar.Prepare(g);
                    GuildWar.Prepare(o);
                    (o.WarStart, o.WarEnd) = (g.WarStart, g.WarEnd);
                    o.Attacks.Clear();
                    if (o.WarMembers.Count == 0)
                        o.WarMembers.AddRange(o.Members);
                }
                s.Send(WorldMap_SM_Protocol.SM_GUILD_WAR_PARTICIPATION, w => WarInfo(w, g));
            });
            router.On(WorldMap_CM_Protocol.CM_GUILD_WAR_PARTICIPATION_INFO, (s, r) =>
            {
                GuildRecord g = Of(s.Hero).Guild;
                if (g == null)
                    return;
                GuildWar.Tick(g);
                s.Send(WorldMap_SM_Protocol.SM_GUILD_WAR_PARTICIPATION_INFO, w => WarInfo(w, g));
                // A war member's game takes the reply to the war's screen (UI_GuildWarData finds him in it): he leaves the guild
                // lobby, whose packets reach him again after his next lobby info.
                if (g.WarMembers.Contains(s.Hero))
                    World.LeaveLobby(s);
            });
            // The towers set for the war's defence (slot, type, unit id), kept as sent.
            router.On(WorldMap_CM_Protocol.CM_GUILD_WAR_TOWER_SETTING, (s, r) =>
            {
                GuildRecord g = Of(s.Hero).Guild;
                int count = r.U16();
                List<int[]> sets = Enumerable.Range(0, count).Select(_ => new[] { r.U16(), r.U16(), (int)r.U32() }).ToList();
                if (g == null || Of(s.Hero).Grade == 0)
                    return;
                g.WarSettings.Clear();
                g.WarSettings.AddRange(sets);
                s.Send(WorldMap_SM_Protocol.SM_GUILD_WAR_TOWER_SETTING, w =>
                {
                    w.U32((uint)g.WarState);
                    Settings(w, g);
                });
            });
            // An attack's end (the battle scene's result): its stars are the score the client reports, its destroyed rate the
            // share of the six towers it reports destroyed; the attacker gets System_Variable's gold a star. It is kept; when
            // each war member of both guilds has attacked once (or at the war's end, GuildWar.Tick), the war ends for both
            // guilds (more stars, then more destroyed, wins) and its result is kept.
            router.On(WorldMap_CM_Protocol.CM_GUILD_WAR_BATTLE_RESULT, (s, r) =>
            {
                GuildRecord g = Of(s.Hero).Guild;
                string enemy = r.WCounted();
                // The client sends its destroyed towers in the first count (destroyGuard), its destroyed generals in the next.
                uint score = r.U32(), towers = r.U32();
                r.U32();
                r.U32();
                r.U16();
                if (g == null || g.WarState != 7)
                    return;
                int star = (int)Math.Min(3, score);
                int destroy = (int)Math.Min(10000, towers * 10000 / 6);
                long gold = (long)star * GuildWar.Reward("Guild_War_Attack_Gold");
                s.Hero.Goods[(int)WealthType.Gold] = Gold(s.Hero) + gold;
                g.Attacks.Add((s.Hero, enemy, star, destroy));
                GuildWar.UnderAttack.RemoveWhere(h => h.Name == enemy);
                s.Send(WorldMap_SM_Protocol.SM_GUILD_WAR_BATTLE_RESULT, w => w.U32((uint)star).U32((uint)destroy)
                    .U64(0).U64((ulong)gold).U64(0).U64(0).U64((ulong)gold).U64(0));
                if (new[] { g, g.Opponent }.All(x => x == null || x.WarMembers.All(m => x.Attacks.Any(a => a.attacker == m))))
                    EndWar(g);
            });
            router.On(WorldMap_CM_Protocol.CM_GUILD_WAR_RESULT, (s, r) =>
            {
                GuildRecord g = Of(s.Hero).Guild;
                if (g == null)
                    return;
                s.Send(WorldMap_SM_Protocol.SM_GUILD_WAR_RESULT, w => History(w, g));
            });

            // The guild raid. Guild_Raid's rows name the raids; unlock needs the row's guild level and costs
            // its unlock value of guild gold, open costs its first open value and lasts its first open time
            // (minutes); a reservation answers with this program's world-map address and announces the raid scene's field check-in.
            router.On(WorldMap_CM_Protocol.CM_GUILD_RAID_INFO, (s, r) => RaidInfo(s));
            router.On(WorldMap_CM_Protocol.CM_GUILD_RAID_UNLOCK, (s, r) =>
            {
                GuildRecord g = Of(s.Hero).Guild;
                uint id = r.U32();
                Dictionary<string, string> row = Raid(id);
                if (g == null || row == null || Of(s.Hero).Grade == 0 || g.RaidsUnlocked.Contains(id)
                    || g.Level < Cell(row, 6) || g.Gold < Cell(row, 7))
                    return;
                g.Gold -= Cell(row, 7);
                g.RaidsUnlocked.Add(id);
                s.Send(WorldMap_SM_Protocol.SM_GUILD_RAID_UNLOCK, w => w.U32(id));
            });
            router.On(WorldMap_CM_Protocol.CM_GUILD_RAID_OPEN, (s, r) =>
            {
                GuildRecord g = Of(s.Hero).Guild;
                uint id = r.U32();
                r.U8();
                Dictionary<string, string> row = Raid(id);
                if (g == null || row == null || Of(s.Hero).Grade == 0 || !g.RaidsUnlocked.Contains(id) || g.Gold < Cell(row, 8))
                    return;
                g.Gold -= Cell(row, 8);
                g.RaidOpen = id;
                g.RaidEnd = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 60L * Math.Max(1, Cell(row, 9));
                foreach (Hero m in g.Members)
                    State.SessionOf(m)?.Send(WorldMap_SM_Protocol.SM_GUILD_RAID_OPEN, w => w.U32(id).U64((ulong)g.RaidEnd));
            });
            router.On(WorldMap_CM_Protocol.CM_GUILD_RAID_RESERVE, (s, r) =>
            {
                GuildRecord g = Of(s.Hero).Guild;
                uint id = r.U32();
                if (g == null || g.RaidOpen != id || g.RaidEnd < DateTimeOffset.UtcNow.ToUnixTimeSeconds())
                    return;
                // The client checks out and checks in at the raid's scene (Scene_total's row of the raid's id), a field:
                // the hero stands at its region's first area.
                Hero h = s.Hero;
                Place place = h.Part<Place>();
                place.Scene = (int)id;
                place.Region = World.RegionOfScene((int)id);
                Login.ExpectCheckIn(Channel.World, h.Account, joined =>
                {
                    joined.Hero = h;
                    World.EnterField(joined);
                });
                s.Send(WorldMap_SM_Protocol.SM_GUILD_RAID_RESERVE, w => w.U32(id).SockAddr(Server.Address, Server.PortOf(h.Account, Channel.World)));
            });

            router.On(WorldMap_CM_Protocol.CM_GUILD_ATTENDANCE_INFO, (s, r) => Attendance(s, WorldMap_SM_Protocol.SM_GUILD_ATTENDANCE_INFO));
            router.On(WorldMap_CM_Protocol.CM_GUILD_MEMBER_ATTENDANCE, (s, r) =>
            {
                GuildMember me = Of(s.Hero);
                if (me.Guild != null && !me.AttendedToday)
                {
                    me.AttendedToday = true;
                    me.Attendance++;
                }
                Attendance(s, WorldMap_SM_Protocol.SM_GUILD_MEMBER_ATTENDANCE);
            });
        }

        /// <summary>The war's end: both guilds count it, the winner (stars, then destroyed) a win, an even end a draw; each keeps the result.</summary>
        public static void EndWar(GuildRecord g)
        {
            GuildRecord o = g.Opponent;
            int stars = g.Attacks.Sum(a => a.star), destroy = g.Attacks.Sum(a => a.destroy);
            int oStars = o?.Attacks.Sum(a => a.star) ?? 0, oDestroy = o?.Attacks.Sum(a => a.destroy) ?? 0;
            foreach ((GuildRecord x, GuildRecord y, int sx, int dx, int sy, int dy) in new[] { (g, o, stars, destroy, oStars, oDestroy), (o, g, oStars, oDestroy, stars, destroy) })
            {
                if (x == null)
                    continue;
                x.WarState = 8;
                x.WarCount++;
                if (sx > sy || (sx == sy && dx > dy))
                    x.WarWins++;
                else if (sx == sy && dx == dy)
                    x.WarDraws++;
                GuildWar.Rewards(x, sx > sy || (sx == sy && dx > dy));
                x.LastOpponent = y;
                (x.LastStars, x.LastDestroy, x.LastOpponentStars, x.LastOpponentDestroy) = (sx, dx, sy, dy);
            }
        }

        /// <summary>A guild's units from the start: the first unit of each kind of BaseInfo_WarUnit (tower, soldier, general) at level 1.</summary>
        internal static void FirstUnits(GuildRecord g)
        {
            if (g != null && g.Units.Count == 0)
                foreach (var kind in new[] { ("tower", GuildStrengthType.Tower), ("merc", GuildStrengthType.Soldier), ("mboss", GuildStrengthType.General) })
                {
                    Dictionary<string, string> row = Tables.Rows("BaseInfo_WarUnit").FirstOrDefault(x => x["TYPE"] == kind.Item1);
                    if (row != null)
                        g.Units[Cell(row, 0)] = new[] { (int)kind.Item2, 0, 1 };
                }
        }

        /// <summary>CSPACKET_Guild_War_History: the last war's result, as this guild saw it.</summary>
        static void History(PacketWriter w, GuildRecord g)
        {
            GuildRecord o = g.LastOpponent;
            Hero m = o?.Master;
            int wins = g.WarWins, oWins = o?.WarWins ?? 0;
            w.U64((ulong)(o?.Id ?? 0)).WCounted(o?.Name).U32((uint)(o?.Mark ?? 0)).WCounted(m?.Name).U32((uint)(m?.Class ?? 0)).U32((uint)(m?.Level ?? 0))
                .U32((uint)g.LastStars).U32((uint)g.LastDestroy).U32((uint)wins).U32((uint)g.LastStars)
                .U32((uint)g.LastOpponentStars).U32((uint)g.LastOpponentDestroy).U32((uint)oWins).U32((uint)g.LastOpponentStars)
                .U64((ulong)g.LastRewards[0]).U64((ulong)g.LastRewards[1]).U64((ulong)g.LastRewards[2]);
        }

        /// <summary>Receive_Guild_War_Participation(_Info): the state, the last result, the match, then each side's summary, members, units, towers and attack count.</summary>
        static void WarInfo(PacketWriter w, GuildRecord g)
        {
            GuildRecord o = g.Opponent;
            w.U32((uint)g.WarState);
            History(w, g);
            w.U64((ulong)g.Id).U64((ulong)g.Id).WCounted(g.Name).U64((ulong)(o?.Id ?? 0)).WCounted(o?.Name)
                .U64((ulong)g.WarStart).U64((ulong)g.WarEnd).U64((ulong)g.WarStart).U64((ulong)g.WarEnd);
            WarSide(w, g);
            WarSide(w, o);
        }

        static void WarSide(PacketWriter w, GuildRecord g)
        {
            Hero master = g?.Master;
            w.U64((ulong)(g?.Id ?? 0)).WCounted(g?.Name).U32((uint)(g?.Mark ?? 0)).WCounted(master?.Name).U32((uint)(master?.Class ?? 0)).U32((uint)(master?.Level ?? 0)).U16(0);
            List<Hero> members = g?.WarMembers ?? new List<Hero>();
            w.U16(members.Count);
            foreach (Hero h in members)
            {
                // The attacks this member made (at most two), and whether it is defending (under an attack now: DEFENSE, 1).
                var made = g.Attacks.Where(a => a.attacker == h).Take(2).ToList();
                w.U64((ulong)h.Id).WCounted(h.Name).U64((ulong)h.Id).U32((uint)h.Class).U32((uint)h.Level).U32((uint)(100 * h.Level)).U32((uint)Of(h).Grade).U32(0);
                for (int i = 0; i < 2; i++)
                    w.WCounted(i < made.Count ? made[i].defender : "").U16(i < made.Count ? made[i].star : 0).U32((uint)(i < made.Count ? made[i].destroy : 0));
                w.U32((uint)made.Count).U16(GuildWar.UnderAttack.Contains(h) ? 1 : 0);
            }
            Units(w, g);
            Settings(w, g);
            // One attack a member.
            w.U32(1);
        }

        static void Entry(Session s, bool entry, WorldMap_SM_Protocol reply)
        {
            GuildMember me = Of(s.Hero);
            if (me.Guild == null)
                return;
            me.EntryWar = entry;
            s.Send(reply, w => w.U16(entry ? 1 : 0));
        }

        /// <summary>The materials a member may inject into each kind of unit (the client reads CSPACKET_Guild_Char_Unit_Injection as what is left of it).</summary>
        const int DailyInjection = 100;

        /// <summary>CSPACKET_Guild_Char_Unit_Injection: what the hero may still put into soldiers, generals and towers, and when.</summary>
        static void Injected(PacketWriter w, Hero h)
        {
            Dictionary<int, int> inj = Of(h).Injected;
            w.U32((uint)(DailyInjection - inj.GetValueOrDefault(3))).U32((uint)(DailyInjection - inj.GetValueOrDefault(1))).U32((uint)(DailyInjection - inj.GetValueOrDefault(2))).U64(0);
        }

        /// <summary>A war unit's LevelUpExp_WarUnit row of a level (its material, the material to reach it and its cost).</summary>
        static Dictionary<string, string> UnitLevel(int id, int level)
        {
            return Tables.Rows("LevelUpExp_WarUnit").FirstOrDefault(x => Tables.Int(x, "ID") == id && Tables.Int(x, "LEVEL") == level);
        }

        static Dictionary<string, string> Raid(uint id)
        {
            return Tables.Rows("Guild_Raid").FirstOrDefault(x => Cell(x, 0) == id);
        }

        /// <summary>A cell of a row by its column's place (Guild_Raid's Parse reads by place).</summary>
        static int Cell(Dictionary<string, string> row, int column)
        {
            return column < row.Count && int.TryParse(row.Values.ElementAt(column), out int n) ? n : 0;
        }

        static void RaidInfo(Session s)
        {
            GuildRecord g = Of(s.Hero).Guild;
            bool open = g != null && g.RaidEnd > DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            s.Send(WorldMap_SM_Protocol.SM_GUILD_RAID_INFO, w =>
            {
                w.U32(open ? g.RaidOpen : 0).U64((ulong)(open ? g.RaidEnd : 0));
                w.U16(g?.RaidsUnlocked.Count ?? 0);
                if (g != null)
                    foreach (uint id in g.RaidsUnlocked)
                        w.U32(id);
            });
        }

        static void Attendance(Session s, WorldMap_SM_Protocol reply)
        {
            GuildMember me = Of(s.Hero);
            int count = me.Guild == null ? 0 : me.Guild.Members.Count(m => Of(m).AttendedToday);
            s.Send(reply, w => w.U32((uint)count).U32((uint)(me.Guild?.Members.Count ?? 0)).U32((uint)me.Attendance).Bool(me.Guild != null && !me.AttendedToday));
        }

        static void Grade(Session s, long userId, int grade, WorldMap_SM_Protocol reply)
        {
            GuildRecord g = Of(s.Hero).Guild;
            Hero h = g?.Members.FirstOrDefault(m => m.Id == userId);
            if (h == null || g.Master != s.Hero || h == s.Hero)
                return;
            Of(h).Grade = grade;
            s.Send(reply, w => w.U64((ulong)h.Id).U32((uint)grade));
        }

        static void Join(GuildRecord g, Hero h, int grade)
        {
            GuildMember m = Of(h);
            m.Guild = g;
            m.Grade = grade;
            m.Contribution = 0;
            if (!g.Members.Contains(h))
                g.Members.Add(h);
        }

        /// <summary>
        /// A hero leaves or is expelled: the world's other games hear it (SM_HERO_GUILD_LEAVE: its name tag's guild goes), and an
        /// expelled hero's own game too (it drops its guild); one who leaves hears it after its own game's reply.
        /// </summary>
        static void Leave(GuildRecord g, Hero h, bool tellSelf)
        {
            g.Members.Remove(h);
            Of(h).Guild = null;
            Of(h).Grade = 0;
            if (g.Master == h && g.Members.Count > 0)
            {
                g.Master = g.Members[0];
                Of(g.Master).Grade = 2;
            }
            foreach (Session o in Server.Sessions(Channel.World).Where(o => o.Hero != null && (tellSelf || o.Hero != h)).ToList())
                o.Send(WorldMap_SM_Protocol.SM_HERO_GUILD_LEAVE, w => w.U32(Party.ObjectId(h)));
        }

        static long Gold(Hero h)
        {
            return h.Goods.TryGetValue((int)WealthType.Gold, out long n) ? n : 0;
        }

        static void BookmarkList(Session s)
        {
            List<GuildRecord> marks = Of(s.Hero).Bookmarks.Select(Find).Where(g => g != null).ToList();
            s.Send(WorldMap_SM_Protocol.SM_GUILD_BOOKMARK_LIST, w =>
            {
                w.U16(marks.Count);
                foreach (GuildRecord g in marks)
                    GuildInfo(w, g);
            });
        }

        /// <summary>SM_HERO_GUILD_INFO (CSPACKET_HERO_GUILD_INFO): key 8, name 50 bytes, mark 4, grade 1; the heroes around him hear his
        /// tag's guild (SM_HERO_GUILD_INFO_FOR_OTHER: object id 4, name 50 bytes, mark 4).</summary>
        public static void HeroGuildInfo(Session s, Hero h)
        {
            GuildMember m = Of(h);
            s.Send(WorldMap_SM_Protocol.SM_HERO_GUILD_INFO, w => w.U64((ulong)(m.Guild?.Id ?? 0)).WFixed(m.Guild?.Name, 50).U32((uint)(m.Guild?.Mark ?? 0)).U8(m.Grade));
            foreach (Session o in World.Neighbours(s))
                o.Send(WorldMap_SM_Protocol.SM_HERO_GUILD_INFO_FOR_OTHER, w => w.U32(World.ObjectId(h)).WFixed(m.Guild?.Name, 50).U32((uint)(m.Guild?.Mark ?? 0)));
        }

        /// <summary>CSPACKET_Guild_Info.</summary>
        public static void GuildInfo(PacketWriter w, GuildRecord g)
        {
            Hero master = g.Master;
            w.U64((ulong)g.Id).U64((ulong)master.Id).WCounted(master.Name).U32((uint)master.Class).U32((uint)master.Level).U32((uint)World.BattlePower(master))
                .WCounted(g.Name).U64((ulong)g.Exp).U64((ulong)g.Exp).U32((uint)g.Level).U64((ulong)g.Gold).U64((ulong)g.Seal)
                .U32((uint)g.Members.Count).U32((uint)MaxMembers(g)).U32((uint)g.Mark).WCounted(g.JoinType).WCounted(g.Introduction).WCounted(g.Notice)
                .U32((uint)g.WarWins).U8(0).U32(Rank(g)).U32(Rank(g)).U64(0);
        }

        /// <summary>CSPACKET_Guild_Detail_Info; an empty one (guild id 0) when there is no guild.</summary>
        public static void DetailInfo(PacketWriter w, GuildRecord g)
        {
            if (g == null)
            {
                w.U64(0).U64(0).WCounted("").U32(0).U32(0).U32(0).WCounted("").U64(0).U64(0).U32(0).U32(0).U32(0).U64(0).U64(0)
                    .U32(0).U32(0).U32(0).WCounted("").WCounted("").WCounted("").U32(0).U32(0).U8(0).U32(0).U32(0).U32(0).U64(0).U32(0).U32(0).U64(0).U64(0).U32(0);
                return;
            }
            GuildWar.Tick(g);
            Hero master = g.Master;
            w.U64((ulong)g.Id).U64((ulong)master.Id).WCounted(master.Name).U32((uint)master.Class).U32((uint)master.Level).U32((uint)World.BattlePower(master))
                .WCounted(g.Name).U64((ulong)g.Exp).U64((ulong)g.Exp).U32((uint)g.Level).U32(Rank(g)).U32(Rank(g)).U64((ulong)g.Gold).U64((ulong)g.Seal)
                .U32((uint)g.Members.Count).U32((uint)MaxMembers(g)).U32((uint)g.Mark).WCounted(g.JoinType).WCounted(g.Introduction).WCounted(g.Notice)
                .U32((uint)g.WarCount).U32((uint)g.WarWins).U8(0)
                .U32((uint)Target(g, 3)).U32((uint)Target(g, 1)).U32((uint)Target(g, 2))
                .U64(0).U32(0).U32(0).U64(0).U64(0).U32((uint)g.WarState);
        }

        /// <summary>CSPACKET_Guild_Member_Info of a hero in a guild (zeros without one).</summary>
        public static void MemberInfo(PacketWriter w, GuildRecord g, Hero h)
        {
            GuildMember m = Of(h);
            // The last visit (Unix seconds): now while the hero is in the world.
            bool online = State.SessionOf(h) != null;
            if (online)
                m.LastSeen = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            w.U64((ulong)(g?.Id ?? 0)).U64((ulong)h.Id).WCounted(h.Name).U32((uint)h.Class).U32((uint)h.Level).U32((uint)World.BattlePower(h)).U32((uint)m.Grade)
                .U32(0).U32(0).U32(0).U32(0).U64((ulong)m.LastSeen).U64(0).U16(m.EntryWar ? 1 : 0).U8(0).U32(0)
                .U16(online ? 1 : 0).U64(0).U64((ulong)m.Contribution);
        }

        static void Members(PacketWriter w, GuildRecord g)
        {
            List<Hero> list = g == null ? new List<Hero>() : g.Members;
            w.U16(list.Count);
            foreach (Hero h in list)
                MemberInfo(w, g, h);
        }

        internal static void Units(PacketWriter w, GuildRecord g)
        {
            w.U16(g?.Units.Count ?? 0);
            if (g != null)
                foreach (KeyValuePair<int, int[]> u in g.Units)
                    w.U32((uint)u.Key).U32((uint)u.Value[0]).U32((uint)u.Value[1]).U32((uint)u.Value[2]);
        }

        internal static void Settings(PacketWriter w, GuildRecord g)
        {
            w.U16(g?.WarSettings.Count ?? 0);
            if (g != null)
                foreach (int[] set in g.WarSettings)
                    w.U16(set[0]).U16(set[1]).U32((uint)set[2]);
        }

        static int Target(GuildRecord g, int type)
        {
            return g.GrowTarget.TryGetValue(type, out int id) ? id : 0;
        }

        /// <summary>The guild's place among this run's guilds by exp.</summary>
        static uint Rank(GuildRecord g)
        {
            return (uint)(Guilds.OrderByDescending(x => x.Exp).ThenBy(x => x.Id).ToList().IndexOf(g) + 1);
        }

        /// <summary>The member limit: no table names one, so 20 and 5 more a guild level.</summary>
        public static int MaxMembers(GuildRecord g)
        {
            return 15 + 5 * g.Level;
        }
    }
}
