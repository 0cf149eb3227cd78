// Stand-in for the game server's rankings: the lists that the rank board asks for, built from the heroes of this run, highest level and EXP first (the stand-in keeps no PvP, free battle or raid record: those lists show the heroes with score 0).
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
                s.Send(WorldMap_SM_Protocol.SM_RANK_CHARACTER_BATTLEPOWER_LIST, w => CharacterList(w.U32(type), s, Ranked(type), h => World.BattlePower(h)));
            });
            router.On(WorldMap_CM_Protocol.CM_RANK_CHARACTER_EXP_LIST, (s, r) =>
            {
                uint type = r.U32();
                s.Send(WorldMap_SM_Protocol.SM_RANK_CHARACTER_EXP_LIST, w => CharacterList(w.U32(type), s, Ranked(type), h => h.Exp));
            });
            router.On(WorldMap_CM_Protocol.CM_RANK_FREEBATTLE_LIST, (s, r) =>
                s.Send(WorldMap_SM_Protocol.SM_RANK_FREEBATTLE_LIST, w => CharacterList(w, s, Ranked(0), h => 0)));
            router.On(WorldMap_CM_Protocol.CM_RANK_RAID_GROUP_LIST, (s, r) =>
            {
                int group = r.U8();
                s.Send(WorldMap_SM_Protocol.SM_RANK_RAID_GROUP_LIST, w => CharacterList(w.U8(group), s, Ranked(0), h => 0));
            });
            router.On(WorldMap_CM_Protocol.CM_RANK_COMBAT_LIST, (s, r) =>
                s.Send(WorldMap_SM_Protocol.SM_RANK_COMBAT_LIST, w =>
                {
                    List<Hero> heroes = Ranked(0);
                    Character(w, heroes, s.Hero, h => 0).U8(0);
                    w.U16(heroes.Count);
                    foreach (Hero h in heroes)
                        Character(w, heroes, h, x => 0).U8(0);
                }));
            // The guild lists: the stand-in ranks no guild (guilds are Guild.cs's), so the lists are empty and the
            // player's own line is blank.
            router.On(WorldMap_CM_Protocol.CM_RANK_GUILD_EXP_LIST, (s, r) =>
                s.Send(WorldMap_SM_Protocol.SM_RANK_GUILD_EXP_LIST, w => w.Zeros(118).U16(0)));
            router.On(WorldMap_CM_Protocol.CM_RANK_GUILD_WAR_LIST, (s, r) =>
                s.Send(WorldMap_SM_Protocol.SM_RANK_GUILD_WAR_LIST, w => w.Zeros(116).U16(0)));
        }

        /// <summary>The heroes of the class asked for (0: every class), highest level and EXP first.</summary>
        static List<Hero> Ranked(uint type)
        {
            return State.Heroes.Values.Where(h => type == 0 || h.Class == (int)type)
                .OrderByDescending(h => h.Level).ThenByDescending(h => h.Exp).ThenBy(h => h.Id).ToList();
        }

        static PacketWriter Character(PacketWriter w, List<Hero> ranked, Hero h, System.Func<Hero, long> score)
        {
            if (h == null)
                return w.Zeros(110);
            int rank = ranked.IndexOf(h) + 1;
            return w.U16(rank).U64((ulong)h.Id).U64((ulong)h.Exp).U64((ulong)score(h)).WFixed(h.Name, NickSize).WFixed("", GuildSize);
        }

        // The player's own line (CSPACKET_RANK_CHARACTER_INFO, 110 bytes; rank 0 when not on the list), the count, the lines.
        static void CharacterList(PacketWriter w, Session s, List<Hero> heroes, System.Func<Hero, long> score)
        {
            Character(w, heroes, s.Hero, score);
            w.U16(heroes.Count);
            foreach (Hero h in heroes)
                Character(w, heroes, h, score);
        }
    }
}
