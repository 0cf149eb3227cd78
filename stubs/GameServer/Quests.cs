// Stand-in for the game server's quests (story and scroll quests and the kills they count, daily quests, achievements, the tutorial's saved step) and the login attendance it pushes: replies built from the request, the hero's quest state in memory and the tables MMO_Quest, Daily_Quest and Achieve in data/.
using System;
using System.Collections.Generic;
using System.Linq;
using MMO;

namespace GameServer
{
    /// <summary>A hero's quests: the story quests under way (id, value, grade, grade changes), those done, the scroll quests, daily quests and achievements claimed, the tutorial steps saved.</summary>
    public sealed class QuestState
    {
        public sealed class Quest
        {
            public uint Id, Value, Grade = QuestState.LowestGrade, Changes;
        }

        public sealed class Scroll
        {
            public uint Type, Id, Value;
        }

        /// <summary>The grades run from 0 (S) to 3 (C); a quest is taken up at C.</summary>
        public const uint LowestGrade = 3;

        public readonly List<Quest> Current = new List<Quest>();
        public readonly List<uint> Done = new List<uint>();
        public readonly List<Scroll> Scrolls = new List<Scroll>();
        public readonly HashSet<uint> DailyClaimed = new HashSet<uint>();
        public readonly HashSet<uint> AchievementsClaimed = new HashSet<uint>();
        public readonly List<ushort> Tutorials = new List<ushort>();
        public bool Started;
    }

    /// <summary>The account's login days in this run: the first world login of the run is the day's first.</summary>
    public sealed class AttendanceState
    {
        public int Normal, Continue;
        public bool Pushed;
    }

    public sealed class Quests : IArea
    {
        // Error codes of E_ERR_PACKET that the client's Packet_ErrorMessage shows.
        const int ErrQuestNotMine = (int)E_ERR_PACKET.ERR_QUEST_DIRECTMOVE_NOTMYQUEST;

        public void Register(Router router)
        {
            router.On(WorldMap_CM_Protocol.CM_QUEST_INFO, (s, r) =>
            {
                PushLoginDay(s);
                SendInfo(s);
            });
            router.On(WorldMap_CM_Protocol.CM_QUEST_PROGRESS, AccountsHero(Progress));
            router.On(WorldMap_CM_Protocol.CM_QUEST_COMPLETE, AccountsHero(Complete));
            router.On(WorldMap_CM_Protocol.CM_QUEST_GRADE_CHANGE, AccountsHero(GradeChange));
            router.On(WorldMap_CM_Protocol.CM_QUEST_GIVEUP, AccountsHero(GiveUp));
            router.On(WorldMap_CM_Protocol.CM_QUEST_DIRECTMOVE, DirectMove);
            router.On(WorldMap_CM_Protocol.CM_DAILY_QUEST_INFO, AccountsHero((s, r) => SendDailyInfo(s)));
            router.On(WorldMap_CM_Protocol.CM_DAILY_QUEST_REWARD, AccountsHero(DailyReward));
            router.On(WorldMap_CM_Protocol.CM_DAILY_QUEST_ALL_COMPLETE, AccountsHero(DailyAll));
            router.On(WorldMap_CM_Protocol.CM_ACHIEVEMENT_INFO, AccountsHero((s, r) => SendAchievementInfo(s)));
            router.On(WorldMap_CM_Protocol.CM_ACHIEVEMENT_REWARD, AccountsHero(AchievementReward));
            router.On(WorldMap_CM_Protocol.CM_ACHIEVEMENT_ALL_COMPLETE, AccountsHero(AchievementAll));
            router.On(WorldMap_CM_Protocol.CM_TUTORIAL_SAVE, AccountsHero(TutorialSave));
            Combat.Killed += MonsterKilled;
            Combat.LevelledUp += (s, before) =>
            {
                // The level-up achievements (QUESTTYPE LEVELUP) that were short of their level: their count is the new level.
                List<Dictionary<string, string>> grown = OpenAchievements(Of(s.Hero)).Where(x => IsLevelUp(x) && before < Tables.Int(x, "COUNT_CONDITION")).ToList();
                if (grown.Count > 0)
                    s.Send(WorldMap_SM_Protocol.SM_ACHIEVEMENT_CHANGE, w =>
                    {
                        w.U16(grown.Count);
                        foreach (Dictionary<string, string> row in grown)
                            w.U32((uint)Tables.Int(row, "QUESTID")).U32((uint)s.Hero.Level);
                    });
            };
        }

        /// <summary>
        /// A quest request that comes on a connection after its check-out (a hand-in sent just before the client took the
        /// warp it was answered, as the field portal's touch right after it) is still the account's hero's, as in
        /// Dungeons.cs: handled for that hero, not lost.
        /// </summary>
        static Action<Session, PacketReader> AccountsHero(Action<Session, PacketReader> handler)
        {
            return (s, r) =>
            {
                Hero hero = s.Hero ?? s.Account?.Heroes.FirstOrDefault();
                if (hero == null)
                    return;
                Hero was = s.Hero;
                s.Hero = hero;
                try
                {
                    handler(s, r);
                }
                finally
                {
                    s.Hero = was;
                }
            };
        }

        public static QuestState Of(Hero hero)
        {
            QuestState q = hero.Part<QuestState>();
            if (!q.Started)
            {
                // A new hero starts on the story's first quest: the first MMO_Quest row that needs no quest before it, unless
                // it names a start NPC (NPC_START_ID), whose talk takes it up (Progress).
                q.Started = true;
                Dictionary<string, string> first = Tables.Rows("MMO_Quest").FirstOrDefault(row => Tables.Int(row, "QUESTID_PREQUEST") == 0 && IsStory(row));
                if (first != null && Tables.Int(first, "NPC_START_ID") == 0)
                    q.Current.Add(new QuestState.Quest { Id = (uint)Tables.Int(first, "QUESTID") });
            }
            return q;
        }

        static bool IsStory(Dictionary<string, string> row)
        {
            int repeat = Tables.Int(row, "REPEAT_TYPE");
            // Scroll quests are taken on from their scrolls; the tutorial's (Growth.cs holds them done) start no story.
            return repeat != (int)global::QuestRepeatType.SCROLL_SINGLE && repeat != (int)global::QuestRepeatType.SCROLL_PARTY
                && repeat != (int)global::QuestRepeatType.TUTORIAL;
        }

        static Dictionary<string, string> QuestRow(uint id)
        {
            return Tables.Rows("MMO_Quest").FirstOrDefault(row => Tables.Int(row, "QUESTID") == (int)id);
        }

        static void Error(Session s, WorldMap_CM_Protocol request, int code)
        {
            s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)request).U16(code));
        }

        static void QuestValue(PacketWriter w, QuestState.Quest q)
        {
            w.U32(q.Id).U32(q.Value).U32(q.Grade).U32(q.Changes);
        }

        public static void SendInfo(Session s)
        {
            if (s.Hero == null)
                return;
            QuestState q = Of(s.Hero);
            s.Send(WorldMap_SM_Protocol.SM_QUEST_INFO, w =>
            {
                w.U8(0);
                w.U16(q.Current.Count);
                foreach (QuestState.Quest c in q.Current)
                    QuestValue(w, c);
                w.U16(q.Done.Count);
                foreach (uint d in q.Done)
                    w.U32(d);
                w.U16(q.Scrolls.Count);
                foreach (QuestState.Scroll sc in q.Scrolls)
                    w.U64(0).U32(sc.Type).U32(sc.Id).U32(sc.Value);
            });
        }

        // Request_Quest_Progress: npcID, questID. The quest is taken up; its reply names it. A story quest not yet under
        // way is taken on at its start NPC (the request names the row's NPC_START_ID) once the quest before it is done.
        static void Progress(Session s, PacketReader r)
        {
            uint npcId = r.U32();
            uint questId = r.U32();
            QuestState q = Of(s.Hero);
            Dictionary<string, string> row = QuestRow(questId);
            if (row != null && IsStory(row) && npcId != 0 && Tables.Int(row, "NPC_START_ID") == (int)npcId && !q.Done.Contains(questId)
                && q.Current.All(c => c.Id != questId)
                && (Tables.Int(row, "QUESTID_PREQUEST") == 0 || q.Done.Contains((uint)Tables.Int(row, "QUESTID_PREQUEST"))))
                // A talk quest (QUEST_TYPE ASK) is met by that talk: its count is reached.
                q.Current.Add(new QuestState.Quest { Id = questId, Value = Tables.Int(row, "QUEST_TYPE") == (int)global::QuestTitleType.ASK
                    ? (uint)Math.Max(1, Tables.Int(row, "COUNT_CONDITION")) : 0 });
            if (q.Current.All(c => c.Id != questId) && q.Scrolls.All(c => c.Id != questId))
            {
                Error(s, WorldMap_CM_Protocol.CM_QUEST_PROGRESS, ErrQuestNotMine);
                return;
            }
            s.Send(WorldMap_SM_Protocol.SM_QUEST_PROGRESS, w => w.U32(questId));
        }

        // Request_Quest_Complete: scroll type, npcID, questID. The quest is done, its grade's gold and EXP are given, the
        // quest the table names next (or the one that needs it) is taken on; the reply carries the new totals.
        static void Complete(Session s, PacketReader r)
        {
            uint scroll = r.U32();
            r.U32();
            uint questId = r.U32();
            Hero hero = s.Hero;
            QuestState q = Of(hero);
            QuestState.Quest quest = q.Current.FirstOrDefault(c => c.Id == questId);
            QuestState.Scroll sq = q.Scrolls.FirstOrDefault(c => c.Id == questId);
            if (quest == null && sq == null)
            {
                Error(s, WorldMap_CM_Protocol.CM_QUEST_COMPLETE, ErrQuestNotMine);
                return;
            }
            Dictionary<string, string> row = QuestRow(questId);
            // MMO_Quest's grade columns 1 to 4 are the grades 0 (S) to 3 (C).
            int column = (int)(quest != null ? Math.Min(QuestState.LowestGrade, quest.Grade) : QuestState.LowestGrade) + 1;
            long gold = Tables.Int(row, "GRADE_REWARD_GOLD_" + column);
            long exp = Tables.Int(row, "GRADE_REWARD_EXP_" + column);
            q.Current.Remove(quest);
            q.Scrolls.Remove(sq);
            if (!q.Done.Contains(questId))
                q.Done.Add(questId);
            if (quest != null)
            {
                int next = Tables.Int(row, "NEXT_QUEST_ID");
                Dictionary<string, string> nextRow = next != 0 ? QuestRow((uint)next)
                    : Tables.Rows("MMO_Quest").FirstOrDefault(x => Tables.Int(x, "QUESTID_PREQUEST") == (int)questId && IsStory(x));
                // One that names a start NPC is left to that NPC's talk (Progress), as the story's first is.
                if (nextRow != null && Tables.Int(nextRow, "NPC_START_ID") == 0)
                    q.Current.Add(new QuestState.Quest { Id = (uint)Tables.Int(nextRow, "QUESTID") });
            }

            // The row's item rewards (REWARDn: product type, id, count): stacked items into the bag, goods to the hero.
            for (int i = 1; i <= 3 && quest != null; i++)
            {
                int id = Tables.Int(row, "REWARD" + i + "_PRODUCTTABLE_ID"), count = Tables.Int(row, "REWARD" + i + "_COUNT");
                if (Tables.Int(row, "REWARD" + i + "_PRODUCTTABLE_TYPE") == (int)ProductType.MaterialItem && id != 0 && count > 0)
                    Items.SendCountChanged(s, (uint)id, count, Items.BagOf(hero).AddCount((uint)id, count));
                else if (Tables.Int(row, "REWARD" + i + "_PRODUCTTABLE_TYPE") == (int)ProductType.Goods)
                    Give(s, id, count);
            }
            hero.Goods.TryGetValue((int)WealthType.Gold, out long have);
            hero.Goods[(int)WealthType.Gold] = have + gold;
            // EXP is added; the level is left to the combat's level-up (no level rises here).
            hero.Exp += exp;
            hero.Goods.TryGetValue((int)WealthType.Crystal, out long crystal);
            s.Send(WorldMap_SM_Protocol.SM_QUEST_COMPLETE, w =>
            {
                w.U32(scroll).U32(quest != null ? (uint)QuestType.MMO : (uint)QuestType.SCROLL).U32(questId);
                w.U32((uint)hero.Goods[(int)WealthType.Gold]).U32((uint)crystal);
                w.Bool(false).U32((uint)hero.Level).U64((ulong)hero.Exp);
                w.U16(q.Done.Count);
                foreach (uint d in q.Done)
                    w.U32(d);
                w.U16(0);
            });
        }

        // Request_Quest_Grade_Change: questID. The grade goes up one (toward S, 0) for the fee of MMO_Quest's
        // GACHA_COST_GOLD_FEE of this change; the reply carries the gold left and the quest's new value.
        static void GradeChange(Session s, PacketReader r)
        {
            uint questId = r.U32();
            Hero hero = s.Hero;
            QuestState.Quest quest = Of(hero).Current.FirstOrDefault(c => c.Id == questId);
            if (quest == null)
            {
                Error(s, WorldMap_CM_Protocol.CM_QUEST_GRADE_CHANGE, ErrQuestNotMine);
                return;
            }
            int fee = Tables.Int(QuestRow(questId), "GACHA_COST_GOLD_FEE_" + Math.Min(5, quest.Changes + 1));
            hero.Goods.TryGetValue((int)WealthType.Gold, out long gold);
            if (gold < fee)
            {
                Error(s, WorldMap_CM_Protocol.CM_QUEST_GRADE_CHANGE, (int)E_ERR_PACKET.ERR_QUEST_DIRECTMOVE_NOTENOUGHCOST);
                return;
            }
            hero.Goods[(int)WealthType.Gold] = gold - fee;
            quest.Grade = quest.Grade > 0 ? quest.Grade - 1 : 0;
            quest.Changes++;
            hero.Goods.TryGetValue((int)WealthType.Crystal, out long crystal);
            s.Send(WorldMap_SM_Protocol.SM_QUEST_GRADE_CHANGE, w =>
            {
                w.U32((uint)(gold - fee)).U32((uint)crystal);
                QuestValue(w, quest);
            });
        }

        /// <summary>
        /// A quest scroll used from the bag (Items.cs's item use): the MissionScroll quest its MaterialItem row names (column
        /// 19) is taken on, and the hero's quests pushed. A scroll already under way is not taken twice.
        /// </summary>
        public static void ScrollUsed(Session s, uint itemId)
        {
            int questId = ScrollQuest(itemId);
            Dictionary<string, string> row = Tables.Rows("MissionScroll").FirstOrDefault(x => questId != 0 && Tables.Int(x, "QUESTID") == questId);
            QuestState q = Of(s.Hero);
            if (row == null || q.Scrolls.Any(c => c.Id == questId))
                return;
            q.Scrolls.Add(new QuestState.Scroll { Type = (uint)Tables.Int(row, "REPEAT_TYPE"), Id = (uint)questId });
            SendInfo(s);
        }

        // The quest a scroll's MaterialItem row names (column 19), 0 for another item.
        static int ScrollQuest(uint itemId)
        {
            return Tables.Int(Tables.Rows("MaterialItem").FirstOrDefault(x => Tables.Int(x, "C0") == (int)itemId), "C19");
        }

        /// <summary>Whether the item is a quest scroll whose quest the hero holds already (Items.cs refuses its use).</summary>
        public static bool ScrollHeld(Session s, uint itemId)
        {
            int questId = ScrollQuest(itemId);
            return questId != 0 && Of(s.Hero).Scrolls.Any(c => c.Id == questId);
        }

        // A monster struck dead (Combat.cs) counts for the killer's quests under way that name it (NPCID_CONDITION), up to
        // their COUNT_CONDITION; the hero's quests are pushed (SM_QUEST_INFO) with the new value.
        static void MonsterKilled(Session s, FieldMonster m)
        {
            bool counted = false;
            foreach (QuestState.Quest quest in Of(s.Hero).Current)
            {
                Dictionary<string, string> row = QuestRow(quest.Id);
                if (Tables.Int(row, "NPCID_CONDITION") == m.MonsterId && quest.Value < Math.Max(1, Tables.Int(row, "COUNT_CONDITION")))
                {
                    quest.Value++;
                    counted = true;
                }
            }
            if (counted)
                SendInfo(s);
        }

        // Request_Quest_GiveUp: questID of a scroll quest, dropped.
        static void GiveUp(Session s, PacketReader r)
        {
            uint questId = r.U32();
            QuestState q = Of(s.Hero);
            if (q.Scrolls.RemoveAll(c => c.Id == questId) == 0)
            {
                Error(s, WorldMap_CM_Protocol.CM_QUEST_GIVEUP, ErrQuestNotMine);
                return;
            }
            s.Send(WorldMap_SM_Protocol.SM_QUEST_GIVEUP, w => w.U32(questId));
        }

        // Request_Quest_DirectMove: questID of a quest under way. Its move tickets (DIRECTMOVE_TICKET_ID, _FEE) are taken
        // from the bag and the hero goes by a region warp through the portal the row names (PROGRESS_NPC_PORTALID, once
        // met COMPLETE_NPC_PORTALID: a World_Portal row) to where that portal leads, as the portal itself would take it.
        static void DirectMove(Session s, PacketReader r)
        {
            uint questId = r.U32();
            Hero hero = s.Hero;
            // After the check-out the client has taken the warp it was answered (Dungeons.cs's special map warp likewise).
            if (hero == null)
                return;
            QuestState.Quest quest = Of(hero).Current.FirstOrDefault(c => c.Id == questId);
            Dictionary<string, string> row = QuestRow(questId);
            if (quest == null || row == null)
            {
                Error(s, WorldMap_CM_Protocol.CM_QUEST_DIRECTMOVE, ErrQuestNotMine);
                return;
            }
            bool met = quest.Value >= Math.Max(1, Tables.Int(row, "COUNT_CONDITION"));
            int portalIndex = Tables.Int(row, met ? "COMPLETE_NPC_PORTALID" : "PROGRESS_NPC_PORTALID");
            Dictionary<string, string> portal = Tables.Rows("World_Portal").FirstOrDefault(x => Tables.Int(x, "INDEX") == portalIndex);
            if (portal == null)
            {
                Error(s, WorldMap_CM_Protocol.CM_QUEST_DIRECTMOVE, (int)E_ERR_PACKET.ERR_QUEST_DIRECTMOVE_INVALIDPORTALID);
                return;
            }
            uint ticket = (uint)Tables.Int(row, "DIRECTMOVE_TICKET_ID");
            int fee = Tables.Int(row, "DIRECTMOVE_TICKET_FEE");
            Bag bag = Items.BagOf(hero);
            if (bag.Count(ticket) < fee)
            {
                Error(s, WorldMap_CM_Protocol.CM_QUEST_DIRECTMOVE, (int)E_ERR_PACKET.ERR_QUEST_DIRECTMOVE_NOTENOUGHCOST);
                return;
            }
            if (fee > 0)
                Items.SendCountChanged(s, ticket, -fee, bag.AddCount(ticket, -fee));
            Dictionary<string, string> arrival = Tables.Rows("World_Portal").FirstOrDefault(x => Tables.Int(x, "INDEX") == Tables.Int(portal, "TARGET_AREA")) ?? portal;
            Place place = hero.Part<Place>();
            place.Scene = Tables.Int(arrival, "SCENE_NUM");
            place.Region = World.RegionOfScene(place.Scene);
            hero.X = World.Float(portal, "END_POSX");
            hero.Z = World.Float(portal, "END_POSZ");
            World.SendRegionWarp(s, World.InField(s) ? WorldMap_SM_Protocol.FIELD_SM_REGION_WARP : WorldMap_SM_Protocol.LOBBY_SM_REGION_WARP, 0);
        }

        // Daily quests: every Daily_Quest row, counted as reached (the stand-in counts no deeds), the claimed ones done.
        static void SendDailyInfo(Session s)
        {
            QuestState q = Of(s.Hero);
            List<Dictionary<string, string>> rows = Tables.Rows("Daily_Quest");
            ulong reset = (ulong)new DateTimeOffset(DateTime.UtcNow.Date.AddDays(1)).ToUnixTimeSeconds();
            s.Send(WorldMap_SM_Protocol.SM_DAILY_QUEST_INFO, w =>
            {
                w.U16(rows.Count);
                foreach (Dictionary<string, string> row in rows)
                    w.U32((uint)Tables.Int(row, "QUESTID")).U32((uint)Tables.Int(row, "COUNT_CONDITION")).U64(reset);
                w.U16(q.DailyClaimed.Count);
                foreach (uint id in q.DailyClaimed)
                    w.U32(id).U64(reset);
            });
        }

        // A row's rewards (REWARD1..3: the goods id and count) are given to the hero.
        static void Reward(Session s, Dictionary<string, string> row)
        {
            for (int i = 1; i <= 3; i++)
                Give(s, Tables.Int(row, "REWARD" + i + "_PRODUCTTABLE_ID"), Tables.Int(row, "REWARD" + i + "_COUNT"));
        }

        // Request_DailyQuest_Complete: the quest id claimed.
        static void DailyReward(Session s, PacketReader r)
        {
            uint id = r.U32();
            QuestState q = Of(s.Hero);
            Dictionary<string, string> row = Tables.Rows("Daily_Quest").FirstOrDefault(x => Tables.Int(x, "QUESTID") == (int)id);
            if (row == null || q.DailyClaimed.Contains(id))
            {
                Error(s, WorldMap_CM_Protocol.CM_DAILY_QUEST_REWARD, ErrQuestNotMine);
                return;
            }
            q.DailyClaimed.Add(id);
            Reward(s, row);
            s.Send(WorldMap_SM_Protocol.SM_DAILY_QUEST_REWARD, w => w.U32(id));
        }

        // Request_Daily_Quest_All_Complete: the period (the tab) whose unclaimed quests are all claimed.
        static void DailyAll(Session s, PacketReader r)
        {
            int period = r.U8();
            QuestState q = Of(s.Hero);
            List<Dictionary<string, string>> rows = Tables.Rows("Daily_Quest")
                .Where(x => Tables.Int(x, "PERIODTYPE") == period && !q.DailyClaimed.Contains((uint)Tables.Int(x, "QUESTID"))).ToList();
            foreach (Dictionary<string, string> row in rows)
            {
                q.DailyClaimed.Add((uint)Tables.Int(row, "QUESTID"));
                Reward(s, row);
            }
            s.Send(WorldMap_SM_Protocol.SM_DAILY_QUEST_ALL_COMPLETE, w =>
            {
                w.U8(period).U16(rows.Count);
                foreach (Dictionary<string, string> row in rows)
                    w.U32((uint)Tables.Int(row, "QUESTID"));
            });
        }

        // Achievements: every Achieve row whose quest before it is claimed (or that has none), counted as reached, but a
        // level-up one (QUESTTYPE LEVELUP), whose count is the hero's level.
        static void SendAchievementInfo(Session s)
        {
            QuestState q = Of(s.Hero);
            List<Dictionary<string, string>> open = OpenAchievements(q);
            s.Send(WorldMap_SM_Protocol.SM_ACHIEVEMENT_INFO, w =>
            {
                w.U16(open.Count);
                foreach (Dictionary<string, string> row in open)
                    w.U32((uint)Tables.Int(row, "QUESTID")).U32((uint)(IsLevelUp(row) ? s.Hero.Level : Tables.Int(row, "COUNT_CONDITION")));
                w.U16(q.AchievementsClaimed.Count);
                foreach (uint id in q.AchievementsClaimed)
                    w.U32(id);
            });
        }

        static bool IsLevelUp(Dictionary<string, string> row) => Tables.Int(row, "QUESTTYPE") == (int)QuestTitleType.LEVELUP;

        static List<Dictionary<string, string>> OpenAchievements(QuestState q)
        {
            return Tables.Rows("Achieve").Where(x =>
            {
                uint id = (uint)Tables.Int(x, "QUESTID");
                int before = Tables.Int(x, "PRE_QUEST");
                return !q.AchievementsClaimed.Contains(id) && (before == 0 || q.AchievementsClaimed.Contains((uint)before));
            }).ToList();
        }

        // Request_Achievement_Complete: the achievement claimed.
        static void AchievementReward(Session s, PacketReader r)
        {
            uint id = r.U32();
            QuestState q = Of(s.Hero);
            Dictionary<string, string> row = OpenAchievements(q).FirstOrDefault(x => Tables.Int(x, "QUESTID") == (int)id);
            if (row == null)
            {
                Error(s, WorldMap_CM_Protocol.CM_ACHIEVEMENT_REWARD, ErrQuestNotMine);
                return;
            }
            q.AchievementsClaimed.Add(id);
            Reward(s, row);
            s.Send(WorldMap_SM_Protocol.SM_ACHIEVEMENT_REWARD, w => w.U32(id));
        }

        // Request_Achievement_All_Complete: the open achievements that are reached (a level-up one at its level) claimed.
        static void AchievementAll(Session s, PacketReader r)
        {
            QuestState q = Of(s.Hero);
            List<Dictionary<string, string>> open = OpenAchievements(q).Where(x => !IsLevelUp(x) || s.Hero.Level >= Tables.Int(x, "COUNT_CONDITION")).ToList();
            foreach (Dictionary<string, string> row in open)
            {
                q.AchievementsClaimed.Add((uint)Tables.Int(row, "QUESTID"));
                Reward(s, row);
            }
            s.Send(WorldMap_SM_Protocol.SM_ACHIEVEMENT_ALL_COMPLETE, w =>
            {
                w.U16(open.Count);
                foreach (Dictionary<string, string> row in open)
                    w.U32((uint)Tables.Int(row, "QUESTID"));
            });
        }

        // Request_Tutorial_Save: the tutorial step kept; the reply names it.
        static void TutorialSave(Session s, PacketReader r)
        {
            ushort step = r.U16();
            QuestState q = Of(s.Hero);
            if (!q.Tutorials.Contains(step))
                q.Tutorials.Add(step);
            s.Send(WorldMap_SM_Protocol.SM_TUTORIAL_SAVE, w => w.U16(step));
        }

        /// <summary>
        /// What the server pushes once a login, when the hero's lobby first asks for its quests (the first request a
        /// lobby sends once its hero is in): the login attendance (the first world login of the run counts a day), the
        /// daily quests and achievements, and the hot-time buffs and event buttons of Events.cs.
        /// </summary>
        static void PushLoginDay(Session s)
        {
            if (s.Hero == null || !s_LoginPushed.Add(s.Id))
                return;
            AttendanceState a = s.Hero.Account.Part<AttendanceState>();
            bool first = !a.Pushed;
            if (first)
            {
                a.Pushed = true;
                a.Normal++;
                a.Continue++;
                // The day's rewards: Attend_Normal's row of this day, Attend_continue's of the days in a row.
                Dictionary<string, string> normal = Tables.Rows("Attend_Normal").FirstOrDefault(x => Tables.Int(x, "DAY") == a.Normal);
                Dictionary<string, string> streak = Tables.Rows("Attend_continue").FirstOrDefault(x => Tables.Int(x, "DAY") == a.Continue);
                Give(s, Tables.Int(normal, "REWARD_ID"), Tables.Int(normal, "REWARD_COUNT"));
                Give(s, Tables.Int(streak, "RESULT_ITEM_ID"), Tables.Int(streak, "RESULT_ITEM_VALUE"));
            }
            s.Send(WorldMap_SM_Protocol.SM_LOGIN_ATTEND_INFO, w => w.U8(first ? 1 : 0).U16(a.Normal).U16(a.Continue));
            // The daily quests and achievements, which the quest book reads and never asks for itself.
            SendDailyInfo(s);
            SendAchievementInfo(s);
            Events.PushAtLogin(s);
        }

        /// <summary>Goods given to the hero, and its new total pushed (SM_HERO_WEALTH_INFO: goods type, total).</summary>
        static void Give(Session s, int goods, int count)
        {
            if (goods == 0 || count <= 0)
                return;
            s.Hero.Goods.TryGetValue(goods, out long have);
            s.Hero.Goods[goods] = have + count;
            s.Send(WorldMap_SM_Protocol.SM_HERO_WEALTH_INFO, w => w.U32((uint)goods).U64((ulong)(have + count)));
        }

        static readonly HashSet<int> s_LoginPushed = new HashSet<int>();
    }
}
