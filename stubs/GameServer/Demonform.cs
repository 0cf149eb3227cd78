// Stand-in for the game server's transformation (the demon form): a hero's gauge fills with the monsters it kills (World_Monster's EXP, up to its class's gauge of BaseInfo_Character) and is told to it; a full gauge lets the hero transform: the demon form's buff for a while, the gauge back to empty. No fight is decided here.
using System;
using System.Collections.Generic;
using System.Linq;
using MMO;

namespace GameServer
{
    public sealed class Demonform : IArea
    {
        /// <summary>A hero's transformation gauge.</summary>
        public sealed class Gauge
        {
            public int Value;
        }

        /// <summary>The demon form's buff (MMO_Buff 1, the client's special buff DEMONFORM).</summary>
        public const int DemonformBuff = 1;
        /// <summary>How long (seconds) the demon form lasts.</summary>
        public const int DemonformSeconds = 10;

        public void Register(Router router)
        {
            Combat.Killed += Fill;
            router.On(WorldMap_CM_Protocol.FIELD_CM_HERO_TRANSFORM, TransformHero);
        }

        /// <summary>The gauge's top: the hero's class row of BaseInfo_Character, its CHARACTER_GAUGE (C35).</summary>
        public static int Max(Hero h)
        {
            return Tables.Int(Tables.Rows("BaseInfo_Character").FirstOrDefault(r => Tables.Int(r, "C0") == h.Class), "C35");
        }

        // FIELD_SM_HERO_TRANSFORMGAUGE: the top, the gauge, the object it came from, type 0 (a plain update: the
        // client's GET type makes an orb fly to the hero, art that is not here).
        static void Send(Session s, uint from)
        {
            Hero h = s.Hero;
            int max = Max(h), value = h.Part<Gauge>().Value;
            s.Send(WorldMap_SM_Protocol.FIELD_SM_HERO_TRANSFORMGAUGE, w => w.U16(max).U16(value).U32(from).U8(0));
        }

        // A monster killed by the hero fills its gauge by the monster's EXP.
        static void Fill(Session s, FieldMonster m)
        {
            Gauge g = s.Hero.Part<Gauge>();
            g.Value = Math.Min(Max(s.Hero), g.Value + (int)m.Exp);
            Send(s, m.ObjectId);
        }

        // FIELD_CM_HERO_TRANSFORM (pos, dir): a full gauge transforms the hero: the demon form's buff (Combat.Buff: shown
        // to the field, ended when its time runs out) and the gauge empty again. A gauge not full: the gauge as it is.
        static void TransformHero(Session s, PacketReader r)
        {
            if (s.Hero == null || !World.InField(s))
                return;
            Hero h = s.Hero;
            h.X = r.F32();
            h.Z = r.F32();
            Gauge g = h.Part<Gauge>();
            int max = Max(h);
            if (max > 0 && g.Value >= max)
            {
                g.Value = 0;
                Combat.Buff(s, DemonformBuff, DemonformSeconds, 0f);
            }
            Send(s, World.ObjectId(h));
        }
    }
}
