// Stand-in for the game server's guild war after the match (set up towers, attack, results): each guild's
// defence from BaseInfo_WarUnit's rows, the war's phases by the clock, the attack's start; the fight is the client's,
// its result is what the client reports, the rewards are System_Variable's rows.
using System;
using System.Collections.Generic;
using System.Linq;
using MMO;

namespace GameServer
{
    public sealed class GuildWar : IArea
    {
        /// <summary>The tower setup (maintenance) before the attacks, in seconds: GAMESERVER_GUILD_WAR_MAINTENANCE, or a minute.</summary>
        public static int MaintenanceSeconds = int.TryParse(Environment.GetEnvironmentVariable("GAMESERVER_GUILD_WAR_MAINTENANCE"), out int n) ? n : 60;

        const int Towers = 6;

        /// <summary>The members under an attack now (from its start to its result).</summary>
        public static readonly HashSet<Hero> UnderAttack = new HashSet<Hero>();

        public void Register(Router router)
        {
            // An attack on a member of the opponent: both sides' fighters, units and settings (the client builds the
            // opponent's towers, soldiers and generals of the battle scene from them).
            // The war's test aid (CM_GUILD_WAR_CHEATKEY, eCheatKeyCode: the screen's E key, its state button): 1 starts the
            // tower setup's battle now, 2 ends the battle now (Guild.EndWar: each side counts it); the reply is the war's status.
            router.On(WorldMap_CM_Protocol.CM_GUILD_WAR_CHEATKEY, (s, r) =>
            {
                uint key = r.U32();
                GuildRecord g = s.Hero.Part<GuildMember>().Guild;
                long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                Tick(g);
                if (g != null && key == 1 && g.WarState == 5)
                    foreach (GuildRecord x in new[] { g, g.Opponent }.Where(x => x != null))
                    {
                        x.WarStart = now;
                        Tick(x);
                    }
                else if (g != null && key == 2 && g.WarState == 7)
                {
                    foreach (GuildRecord x in new[] { g, g.Opponent }.Where(x => x != null))
                        x.WarEnd = now;
                    Guild.EndWar(g);
                }
                s.Send(WorldMap_SM_Protocol.SM_GUILD_WAR_CHEATKEY, w => w.U32((uint)(g?.WarState ?? 0)).U64((ulong)(g?.WarStart ?? now)).U64((ulong)(g?.WarEnd ?? now)));
            });

            router.On(WorldMap_CM_Protocol.CM_GUILD_WAR_BATTLE_START, (s, r) =>
            {
                string nick = r.WCounted();
                GuildRecord g = s.Hero.Part<GuildMember>().Guild;
                Tick(g);
                Hero target = g?.Opponent?.WarMembers.FirstOrDefault(h => h.Name == nick);
                if (g == null || g.WarState != 7 || target == null)
                    return;
                UnderAttack.Add(target);
                s.Send(WorldMap_SM_Protocol.SM_GUILD_WAR_BATTLE_START, w =>
                {
                    Fighter(w, s.Hero);
                    Guild.Units(w, g);
                    Guild.Settings(w, g);
                    Fighter(w, target);
                    Guild.Units(w, g.Opponent);
                    Guild.Settings(w, g.Opponent);
                });
            });
        }

        /// <summary>
        /// A guild's defence before its first war: its units (Guild.FirstUnits: BaseInfo_WarUnit's first tower, soldier and
        /// general), the tower and the soldier in each of the six tower slots, the general in the first general slot.
        /// </summary>
        public static void Prepare(GuildRecord g)
        {
            if (g == null || g.WarSettings.Any(x => x[1] == 2))
                return;
            Guild.FirstUnits(g);
            int First(int type) => g.Units.Where(u => u.Value[0] == type).Select(u => u.Key).DefaultIfEmpty(0).Min();
            for (int slot = 1; slot <= Towers; slot++)
            {
                g.WarSettings.Add(new[] { slot, 2, First(2) });
                g.WarSettings.Add(new[] { slot, 3, First(3) });
            }
            if (First(1) != 0)
                g.WarSettings.Add(new[] { 1, 1, First(1) });
        }

        /// <summary>The war's phase by the clock: the tower setup (5) turns into the battle (7) at the war's start, the battle ends at its end.</summary>
        public static void Tick(GuildRecord g)
        {
            if (g != null && g.WarState == 5 && DateTimeOffset.UtcNow.ToUnixTimeSeconds() >= g.WarStart)
                g.WarState = 7;
            if (g != null && g.WarState == 7 && DateTimeOffset.UtcNow.ToUnixTimeSeconds() >= g.WarEnd)
                Guild.EndWar(g);
        }

        /// <summary>System_Variable's value of a reward row by its code.</summary>
        public static int Reward(string code)
        {
            return Tables.Int(Tables.Rows("System_Variable").FirstOrDefault(x => x.GetValueOrDefault("CODE") == code), "VALUE");
        }

        /// <summary>The war's end for a guild: a win adds System_Variable's war rewards to the guild, kept for its result.</summary>
        public static void Rewards(GuildRecord g, bool won)
        {
            g.LastRewards = won ? new long[] { Reward("Guild_War_Win_Exp"), Reward("Guild_War_Win_Gold"), Reward("Guild_War_Win_Seal") } : new long[3];
            g.Exp += g.LastRewards[0];
            g.Gold += g.LastRewards[1];
            g.Seal += g.LastRewards[2];
        }

        /// <summary>CSPACKET_Guild_Battle_Member: the hero's class, level, power and name; no equipment, skills or stats.</summary>
        static void Fighter(PacketWriter w, Hero h)
        {
            w.U32((uint)h.Class).U32((uint)h.Level).U32((uint)(100 * h.Level)).WCounted(h.Name).U8(0)
                .U16(0).U32(0).U32(0).U32(0).U16(0).U16(0).U16(0);
        }
    }
}
