// Stand-in for the game server's rankings: the lists that the rank board asks for, built from this run's state: its heroes (highest level and EXP first; hero combat and free battle by Dungeons.cs's points and scores; no raid record: that list shows score 0) and Guild.cs's guilds (level and EXP, war results).
using System.Collections.Generic;
using System.Linq;
using MMO;

namespace GameServer
{
    public sealed class Ranking : IArea
    {
        // CSPACKET_RANK_*: UTF-16 names in fixed slots of 34 (nickname) and 50 (guild name) bytes.
        const int NickSize = 34;
        const int GuildSize = 50;

        public void Register(Router router)
        {
            router.On(WorldMap_CM_Protocol.CM_RANK_CHARACTER_BATTLEPOWER_LIST, (s, r) =>
            {
                uint type = r.U32();
                // Every class (type 0, the board's total) has its own reply, each line with its hero's class.
                if (type == 0)
                    s.Send(WorldMap_SM_Protocol.SM_RANK_CHARACTER_BATTLEPOWER_ALL_LIST, w => CharacterList(w.U32(type), s, Ranked(type), h => World.BattlePower(h), true));
                else
                    s.Send(WorldMap_SM_Protocol.SM_RANK_CHARACTER_BATTLEPOWER_LIST, w => CharacterList(w.U32(type), s, Ranked(type), h => World.BattlePower(h)));
            });
            router.On(WorldMap_CM_Protocol.CM_RANK_CHARACTER_EXP_LIST, (s, r) =>
            {
                uint type = r.U32();
                s.Send(WorldMap_SM_Protocol.SM_RANK_CHARACTER_EXP_LIST, w => CharacterList(w.U32(type), s, Ranked(type), h => h.Exp));
            });
            router.On(WorldMap_CM_Protocol.CM_RANK_FREEBATTLE_LIST, (s, r) =>
            {
                List<Hero> heroes = State.Heroes.Values.OrderByDescending(h => h.Part<Dungeons.Progress>().FreeScore).ThenBy(h => h.Id).ToList();
                s.Send(WorldMap_SM_Protocol.SM_RANK_FREEBATTLE_LIST, w => CharacterList(w, s, heroes, h => h.Part<Dungeons.Progress>().FreeScore));
            });
            router.On(WorldMap_CM_Protocol.CM_RANK_RAID_GROUP_LIST, (s, r) =>
            {
                int group = r.U8();
                s.Send(WorldMap_SM_Protocol.SM_RANK_RAID_GROUP_LIST, w => CharacterList(w.U8(group), s, Ranked(0), h => 0));
            });
            // Hero combat: by its points (Dungeons.cs), each line with its tier.
            router.On(WorldMap_CM_Protocol.CM_RANK_COMBAT_LIST, (s, r) =>
                s.Send(WorldMap_SM_Protocol.SM_RANK_COMBAT_LIST, w =>
                {
                    List<Hero> heroes = ByCombat();
                    Character(w, heroes, s.Hero, h => h.Part<Dungeons.Progress>().Score).U8(s.Hero?.Part<Dungeons.Progress>().Tier ?? 0);
                    w.U16(heroes.Count);
                    foreach (Hero h in heroes)
                        Character(w, heroes, h, x => x.Part<Dungeons.Progress>().Score).U8(h.Part<Dungeons.Progress>().Tier);
                }));
            // The guild lists: Guild.cs's guilds, by level and EXP, and by war wins; the player's own line is its guild's
            // (blank without one).
            router.On(WorldMap_CM_Protocol.CM_RANK_GUILD_EXP_LIST, (s, r) =>
                s.Send(WorldMap_SM_Protocol.SM_RANK_GUILD_EXP_LIST, w =>
                {
                    List<GuildRecord> guilds = Guild.Guilds.OrderByDescending(g => g.Level).ThenByDescending(g => g.Exp).ThenBy(g => g.Id).ToList();
                    GuildLine(w, guilds, GuildOf(s)).U16(guilds.Count);
                    foreach (GuildRecord g in guilds)
                        GuildLine(w, guilds, g);
                }));
            router.On(WorldMap_CM_Protocol.CM_RANK_GUILD_WAR_LIST, (s, r) =>
                s.Send(WorldMap_SM_Protocol.SM_RANK_GUILD_WAR_LIST, w =>
                {
                    List<GuildRecord> guilds = Guild.Guilds.OrderByDescending(g => g.WarWins).ThenBy(g => g.WarCount).ThenBy(g => g.Id).ToList();
                    WarLine(w, guilds, GuildOf(s)).U16(guilds.Count);
                    foreach (GuildRecord g in guilds)
                        WarLine(w, guilds, g);
                }));
        }

        static GuildRecord GuildOf(Session s)
        {
            return s.Hero?.Part<GuildMember>().Guild;
        }

        // CSPACKET_RANK_GUILD_INFO, 118 bytes: rank, id, EXP, mark, name, master, members and their most, score (its EXP).
        static PacketWriter GuildLine(PacketWriter w, List<GuildRecord> ranked, GuildRecord g)
        {
            if (g == null)
                return w.Zeros(118);
            return GuildHead(w, ranked, g).U16(g.Members.Count).U16(Guild.MaxMembers(g)).U64((ulong)g.Exp);
        }

        // CSPACKET_RANK_GUILD_WAR_INFO, 116 bytes: rank, id, EXP, mark, name, master, wars, wins, losses, the wins' percent (the row shows wars - wins - losses as draws).
        static PacketWriter WarLine(PacketWriter w, List<GuildRecord> ranked, GuildRecord g)
        {
            if (g == null)
                return w.Zeros(116);
            return GuildHead(w, ranked, g).U16(g.WarCount).U16(g.WarWins).U16(g.WarCount - g.WarWins - g.WarDraws)
                .F32(g.WarCount == 0 ? 0f : g.WarWins * 100f / g.WarCount);
        }

        static PacketWriter GuildHead(PacketWriter w, List<GuildRecord> ranked, GuildRecord g)
        {
            return w.U16(ranked.IndexOf(g) + 1).U64((ulong)g.Id).U64((ulong)g.Exp).U32((uint)g.Mark).WFixed(g.Name, GuildSize).WFixed(g.Master.Name, NickSize);
        }

        /// <summary>The heroes of the class asked for (0: every class), highest level and EXP first.</summary>
        internal static List<Hero> Ranked(uint type)
        {
            return State.Heroes.Values.Where(h => type == 0 || h.Class == (int)type)
                .OrderByDescending(h => h.Level).ThenByDescending(h => h.Exp).ThenBy(h => h.Id).ToList();
        }

        /// <summary>The heroes by their hero combat points (Dungeons.cs), highest first.</summary>
        internal static List<Hero> ByCombat()
        {
            return State.Heroes.Values.OrderByDescending(h => h.Part<Dungeons.Progress>().Score).ThenBy(h => h.Id).ToList();
        }

        // CSPACKET_RANK_CHARACTER_INFO, 110 bytes; the all-class list's CSPACKET_RANK_CHARACTER_ALL_INFO, 114, holds the class after the id.
        static PacketWriter Character(PacketWriter w, List<Hero> ranked, Hero h, System.Func<Hero, long> score, bool all = false)
        {
            if (h == null)
                return w.Zeros(all ? 114 : 110);
            int rank = ranked.IndexOf(h) + 1;
            w.U16(rank).U64((ulong)h.Id);
            if (all)
                w.U32((uint)h.Class);
            return w.U64((ulong)h.Exp).U64((ulong)score(h)).WFixed(h.Name, NickSize).WFixed(h.Part<GuildMember>().Guild?.Name ?? "", GuildSize);
        }

        // The player's own line (CSPACKET_RANK_CHARACTER_INFO, 110 bytes; rank 0 when not on the list), the count, the lines.
        static void CharacterList(PacketWriter w, Session s, List<Hero> heroes, System.Func<Hero, long> score, bool all = false)
        {
            Character(w, heroes, s.Hero, score, all);
            w.U16(heroes.Count);
            foreach (Hero h in heroes)
                Character(w, heroes, h, score, all);
        }
    }
}
