// Stand-in for the game server's party dungeon (indun): a hero who enters the dungeon's scene through its portal (World.cs) asks the indun's ready and hears its start (MMO_BossRaid's play time) and added conditions; the boss's death (Combat.cs strikes it) ends it in success for the party's heroes in it, its clear rank the row's rank times against the time taken; leave warps to town. No fight is decided here.
using System;
using System.Collections.Generic;
using System.Linq;
using MMO;

namespace GameServer
{
    public sealed class Indun : IArea
    {
        /// <summary>A hero's run of a dungeon: its MMO_BossRaid row and when it started (0 none).</summary>
        public sealed class Run
        {
            public int DungeonId;
            public DateTime Started;
            public bool Cleared;
        }

        /// <summary>The MMO_BossRaid row whose map (LOADMAPID) is the scene, or null.</summary>
        static Dictionary<string, string> DungeonOfScene(int scene)
        {
            return Tables.Rows("MMO_BossRaid").FirstOrDefault(r => Tables.Int(r, "LOADMAPID") == scene);
        }

        public void Register(Router router)
        {
            Combat.Killed += BossKilled;

            // FIELD_CM_INDUN_READY (header alone): the hero's field is a dungeon's map; its run starts now, and the
            // client hears the start (the date, then the row's play time in seconds).
            router.On(WorldMap_CM_Protocol.FIELD_CM_INDUN_READY, (s, r) =>
            {
                if (s.Hero == null)
                    return;
                Dictionary<string, string> row = DungeonOfScene(s.Hero.Part<Place>().Scene);
                if (row == null)
                {
                    s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)WorldMap_CM_Protocol.FIELD_CM_INDUN_READY).U16((int)E_ERR_PACKET.ERR_INDUN_NOTINDUNREGION));
                    return;
                }
                Run run = s.Hero.Part<Run>();
                run.DungeonId = Tables.Int(row, "DUNGEONID");
                run.Started = DateTime.Now;
                run.Cleared = false;
                // A new run (no other hero in the dungeon's scene; a party's later heroes join the run under way): the
                // scene's monsters stand anew, not after the field's respawn time (World_MapRP), and the hero's sector shows them.
                if (!World.Neighbours(s).Any())
                {
                    foreach (FieldMonster m in World.Monsters.Values.Where(m => m.Scene == s.Hero.Part<Place>().Scene))
                        m.Hp = m.MaxHp;
                    World.UpdateSector(s);
                }
                DateTime t = run.Started;
                s.Send(WorldMap_SM_Protocol.FIELD_SM_INDUN_START, w => w.U16(t.Year).U16(t.Month).U16(t.Day).U16(t.Hour).U16(t.Minute).U16(t.Second)
                    .U32((uint)Tables.Int(row, "DUNGEON_INGAME_TIME")));
                // Its added conditions (the row's ADDCONDITION_ID_1..5 that are set), none reached yet.
                List<int> conditions = Enumerable.Range(1, 5).Select(i => Tables.Int(row, "ADDCONDITION_ID_" + i)).Where(id => id > 0).ToList();
                s.Send(WorldMap_SM_Protocol.FIELD_SM_INDUN_ADDCONDITIONINFO, w =>
                {
                    w.U32(World.ObjectId(s.Hero)).U16(conditions.Count);
                    foreach (int id in conditions)
                        w.U16(id).I32(0);
                });
            });

            // FIELD_CM_INDUN_LEAVE (header alone): the hero leaves the dungeon (its leave, then a region warp to town).
            router.On(WorldMap_CM_Protocol.FIELD_CM_INDUN_LEAVE, (s, r) =>
            {
                if (s.Hero == null)
                    return;
                s.Hero.Part<Run>().DungeonId = 0;
                s.Send(WorldMap_SM_Protocol.FIELD_SM_INDUN_LEAVE, w => { });
                World.WarpToTown(s, WorldMap_SM_Protocol.FIELD_SM_REGION_WARP);
            });
        }

        /// <summary>
        /// A monster's death in a dungeon's run: the row's boss (BOSSID, a World_MapRP index) clears it for the striker
        /// and its party's heroes in the same run (FIELD_SM_INDUN_SUCCESS: rank, seconds taken, each player's record).
        /// </summary>
        static void BossKilled(Session s, FieldMonster m)
        {
            Run run = s.Hero.Part<Run>();
            Dictionary<string, string> row = Tables.Rows("MMO_BossRaid").FirstOrDefault(r => Tables.Int(r, "DUNGEONID") == run.DungeonId);
            if (row == null || run.Cleared || Tables.Int(row, "BOSSID") != m.Zen)
                return;
            List<Hero> party = s.Hero.Part<PartyMember>().Party?.Members.ToList() ?? new List<Hero> { s.Hero };
            List<Hero> players = party.Where(h => h.Part<Run>().DungeonId == run.DungeonId && State.SessionOf(h) != null).ToList();
            uint seconds = (uint)Math.Max(0, (DateTime.Now - run.Started).TotalSeconds);
            // The rank (1 the best): the first of the row's six rank times (CLEAR_RANK_TIME_1..6) the time taken is within.
            int rank = Enumerable.Range(1, 6).Select(i => Tables.Int(row, "CLEAR_RANK_TIME_" + i)).TakeWhile(limit => seconds > limit).Count();
            foreach (Hero h in players)
                h.Part<Run>().Cleared = true;
            foreach (Hero h in players)
                State.SessionOf(h).Send(WorldMap_SM_Protocol.FIELD_SM_INDUN_SUCCESS, w =>
                {
                    w.U8(Math.Min(rank, 5) + 1).U32(seconds).U16(players.Count);
                    // CSPACKET_BOSSRAID_REWARD (217 bytes): object, total EXP, level-up, level, five normal and five
                    // added rewards (none: the row's reward groups have no table here).
                    foreach (Hero p in players)
                        w.U32(World.ObjectId(p)).U64((ulong)p.Exp).Bool(false).U32((uint)p.Level).Zeros(10 * 20);
                });
        }
    }
}
