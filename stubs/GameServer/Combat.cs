// Stand-in for the game's field combat server: attacks, skills and grabs strike the field's monsters near the strike; a monster at 0 HP dies and drops its World_Monster reward and a bead (five make a box), its EXP raising the hero's level (LevelUpEXP_Character); the archer's arrows and skills strike their target (and a skill the monsters around it); rolls and guards are shown; a struck monster strikes back; a hero dies at 0 HP and revives; PK mode, its history and the revenge move. No fight is decided: a strike's damage comes from the hero's level and the skill's row of LevelUpInfo_Skill.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MMO;

namespace GameServer
{
    /// <summary>A hero's PK record: its PK history (CSPACKET_PK_HISTROY) and who it was.</summary>
    public sealed class PkRecord
    {
        public readonly List<PkEntry> History = new List<PkEntry>();
    }

    public sealed class PkEntry
    {
        public long Index;
        /// <summary>The client's E_PK_RECORD: 0 = the hero died (the other killed it: its revenge move), 1 = the hero killed the other.</summary>
        public byte Type;
        public Hero Other;
    }

    public sealed class Combat : IArea
    {
        /// <summary>A hero's attack before its skill's bonus: ten a level.</summary>
        public const int AttackPerLevel = 10;
        /// <summary>How far from the strike's position a target is struck, when the skill's row gives no range.</summary>
        public const float StrikeRange = 3f;
        /// <summary>A monster struck dead, by whom (the party dungeon's boss: Indun.cs).</summary>
        public static event Action<Session, FieldMonster> Killed;
        /// <summary>A kill raised the hero's level; the level before it.</summary>
        public static event Action<Session, int> LevelledUp;

        public void Register(Router router)
        {
            router.On(WorldMap_CM_Protocol.FIELD_CM_NORMALATTACK, (s, r) => Attack(s, r, WorldMap_SM_Protocol.FIELD_SM_NORMALATTACK, WorldMap_SM_Protocol.FIELD_SM_NORMALSTRUCK, false));
            router.On(WorldMap_CM_Protocol.FIELD_CM_SKILLATTACK, (s, r) => Attack(s, r, WorldMap_SM_Protocol.FIELD_SM_SKILLATTACK, 0, true));
            router.On(WorldMap_CM_Protocol.FIELD_CM_SKILLSTRIKE, SkillStrike);
            router.On(WorldMap_CM_Protocol.FIELD_CM_ARCHER_NORMALATTACK, (s, r) => ArcherAttack(s, r, false));
            router.On(WorldMap_CM_Protocol.FIELD_CM_SKILL_ARCHER_TARGET, (s, r) => ArcherAttack(s, r, true));
            router.On(WorldMap_CM_Protocol.FIELD_CM_SKILL_ARCHER, ArcherSkill);
            router.On(WorldMap_CM_Protocol.FIELD_CM_SKILL_ROLLING, Roll);
            router.On(WorldMap_CM_Protocol.FIELD_CM_GRABATTACK, Grab);
            router.On(WorldMap_CM_Protocol.FIELD_CM_SKILL_DEFENCE, Guard);
            router.On(WorldMap_CM_Protocol.FIELD_CM_HERO_RESURRECTION, Resurrection);
            router.On(WorldMap_CM_Protocol.FIELD_CM_HERO_PKMODE, PkMode);
            router.On(WorldMap_CM_Protocol.CM_HERO_PK_HISTORY, PkHistory);
            router.On(WorldMap_CM_Protocol.CM_REVENG_MOVE, RevengeMove);
            router.On(WorldMap_CM_Protocol.FIELD_CM_HERO_USE_QUICKSLOT, UseQuickSlot);
        }

        static IEnumerable<Session> WithNeighbours(Session s)
        {
            return new[] { s }.Concat(World.Neighbours(s));
        }

        // FIELD_CM_NORMALATTACK / FIELD_CM_SKILLATTACK (pos, newPos, dir, skillID): the attack is shown to the field
        // (CSPACKET_ATTACK with the skill's cool-down: a skill's in tenths of a second, as the client reads it; a skill
        // adds result 0); a normal attack strikes at once, a skill strikes on its FIELD_CM_SKILLSTRIKE.
        static void Attack(Session s, PacketReader r, WorldMap_SM_Protocol shown, WorldMap_SM_Protocol struck, bool skill)
        {
            if (s.Hero == null || !World.InField(s))
                return;
            Hero h = s.Hero;
            float x = r.F32(), z = r.F32(), nx = r.F32(), nz = r.F32(), dx = r.F32(), dz = r.F32();
            int skillId = r.U16();
            h.X = nx;
            h.Z = nz;
            uint coolTime = (uint)(SkillFloat(skillId, "COOLTIME") * (skill ? 10f : 1000f));
            foreach (Session o in WithNeighbours(s))
                o.Send(shown, w =>
                {
                    w.U32(World.ObjectId(h)).F32(x).F32(z).F32(nx).F32(nz).F32(dx).F32(dz).U16(skillId).U32(coolTime);
                    if (skill)
                        w.U16(0);
                });
            if (!skill)
                Strike(s, skillId, nx, nz, struck);
        }

        // FIELD_CM_SKILLSTRIKE (pos, newPos, dir, skillID): the skill's hit.
        static void SkillStrike(Session s, PacketReader r)
        {
            if (s.Hero == null || !World.InField(s))
                return;
            r.Skip(8);
            float nx = r.F32(), nz = r.F32();
            r.Skip(8);
            int skillId = r.U16();
            Strike(s, skillId, nx, nz, WorldMap_SM_Protocol.FIELD_SM_SKILLSTRUCK);
        }

        /// <summary>
        /// The field's living monsters within the skill's range of the strike take the hero's damage (shown to the
        /// field as a struck list: object, action 0, position, damage type 0, damage, HP, four element damages);
        /// one left at 0 HP dies (FIELD_SM_DIE) and gives its attacker its reward; one that lives strikes back.
        /// </summary>
        public static void Strike(Session s, int skillId, float x, float z, WorldMap_SM_Protocol struck)
        {
            Hero h = s.Hero;
            Place place = h.Part<Place>();
            float range = SkillFloat(skillId, "RANGE");
            if (range <= 0f)
                range = StrikeRange;
            int damage = Damage(h, skillId);
            List<FieldMonster> hit = World.Monsters.Values.Where(m => m.Scene == place.Scene && !m.Dead && World.Dist(x, z, m.X, m.Z) <= range).ToList();
            foreach (FieldMonster m in hit)
            {
                m.Hp = Math.Max(0, m.Hp - damage);
                if (m.Dead)
                    m.DiedAt = DateTime.UtcNow;
            }
            List<Session> heroes = place.PkMode == 0 ? new List<Session>()
                : World.Neighbours(s).Where(o => World.InField(o) && !o.Hero.Part<Place>().Dead && World.Dist(x, z, o.Hero.X, o.Hero.Z) <= range).ToList();
            foreach (Session o in WithNeighbours(s))
                o.Send(struck, w =>
                {
                    w.U32(World.ObjectId(h)).U16(skillId).U16(hit.Count + heroes.Count);
                    foreach (FieldMonster m in hit)
                        w.U32(m.ObjectId).U8(0).F32(m.X).F32(m.Z).U8(0).I32(damage).U32((uint)m.Hp).Zeros(16);
                    foreach (Session t in heroes)
                        w.U32(World.ObjectId(t.Hero)).U8(0).F32(t.Hero.X).F32(t.Hero.Z).U8(0).I32(damage).U32((uint)Math.Max(0, t.Hero.Part<Place>().Hp - damage)).Zeros(16);
                });
            Aftermath(s, hit, skillId);
            foreach (Session o in heroes)
                StrikeHero(s, o, damage);
        }

        // The struck monsters: one at 0 HP dies, one that lives is held by the skill's status or strikes back.
        static void Aftermath(Session s, List<FieldMonster> hit, int skillId)
        {
            foreach (FieldMonster m in hit)
            {
                if (m.Dead)
                    Die(s, m);
                else if (!Status(s, m, skillId))
                    StrikeBack(s, m);
            }
        }

        // FIELD_CM_ARCHER_NORMALATTACK / FIELD_CM_SKILL_ARCHER_TARGET (pos, dir, skillID, targetID): the archer's arrow
        // strikes its target, a living monster of the hero's field, with the hero's damage; shown to the field
        // (FIELD_SM_ARCHER_NORMALATTACK: hero, pos, dir, skill, target, damage type 0, damage, HP, four element damages;
        // a skill's FIELD_SM_SKILL_ARCHER_TARGET adds its cool-down, in tenths of a second, after the skill, and lists the other living monsters
        // within the skill's range of the target, struck alike). No target: the arrow is shown striking nothing.
        static void ArcherAttack(Session s, PacketReader r, bool skill)
        {
            if (s.Hero == null || !World.InField(s))
                return;
            Hero h = s.Hero;
            float x = r.F32(), z = r.F32(), dx = r.F32(), dz = r.F32();
            int skillId = r.U16();
            uint targetId = r.U32();
            h.X = x;
            h.Z = z;
            int place = h.Part<Place>().Scene, damage = Damage(h, skillId);
            if (!World.Monsters.TryGetValue(targetId, out FieldMonster target) || target.Scene != place || target.Dead)
                target = null;
            List<FieldMonster> hit = target == null ? new List<FieldMonster>() : new List<FieldMonster> { target };
            float range = SkillFloat(skillId, "RANGE") > 0f ? SkillFloat(skillId, "RANGE") : StrikeRange;
            if (skill && target != null)
                hit.AddRange(World.Monsters.Values.Where(m => m != target && m.Scene == place && !m.Dead && World.Dist(target.X, target.Z, m.X, m.Z) <= range));
            foreach (FieldMonster m in hit)
            {
                m.Hp = Math.Max(0, m.Hp - damage);
                if (m.Dead)
                    m.DiedAt = DateTime.UtcNow;
            }
            uint coolTime = (uint)(SkillFloat(skillId, "COOLTIME") * 10f);
            foreach (Session o in WithNeighbours(s))
                o.Send(skill ? WorldMap_SM_Protocol.FIELD_SM_SKILL_ARCHER_TARGET : WorldMap_SM_Protocol.FIELD_SM_ARCHER_NORMALATTACK, w =>
                {
                    w.U32(World.ObjectId(h)).F32(x).F32(z).F32(dx).F32(dz).U16(skillId);
                    if (skill)
                        w.U32(coolTime);
                    w.U32(target == null ? 0 : target.ObjectId).U8(0).I32(target == null ? 0 : damage).U32(target == null ? 0 : (uint)target.Hp).Zeros(16);
                    if (!skill)
                        return;
                    w.U16(Math.Max(0, hit.Count - 1));
                    foreach (FieldMonster m in hit.Skip(1))
                        w.U32(m.ObjectId).U8(0).F32(m.X).F32(m.Z).U8(0).I32(damage).U32((uint)m.Hp).Zeros(16);
                });
            Aftermath(s, hit, skillId);
        }

        // FIELD_CM_SKILL_ARCHER (pos, dir, skillID): the archer's skill without a target is shown to the field with its
        // cool-down (objectID, pos, dir, skill, cool-down in tenths of a second); it strikes on its FIELD_CM_SKILLSTRIKE.
        static void ArcherSkill(Session s, PacketReader r)
        {
            if (s.Hero == null || !World.InField(s))
                return;
            Hero h = s.Hero;
            float x = r.F32(), z = r.F32(), dx = r.F32(), dz = r.F32();
            int skillId = r.U16();
            h.X = x;
            h.Z = z;
            uint coolTime = (uint)(SkillFloat(skillId, "COOLTIME") * 10f);
            foreach (Session o in WithNeighbours(s))
                o.Send(WorldMap_SM_Protocol.FIELD_SM_SKILL_ARCHER, w => w.U32(World.ObjectId(h)).F32(x).F32(z).F32(dx).F32(dz).U16(skillId).U32(coolTime));
        }

        /// <summary>
        /// The skill's status (LevelUpInfo_Skill STATUS_ID: a buff of MMO_Buff, for STATUS_LIFETIME seconds; STATUS_PER, its
        /// chance, taken as sure when it is set) holds a struck monster that lives: shown to the field (FIELD_SM_USERBUFF:
        /// the monster, its position, the buff, its time, ten values, the attacker). A stun (the buff's first status,
        /// StateAttribute.STUN) keeps the monster from striking back while it lasts; true when the monster is held.
        /// </summary>
        static bool Status(Session s, FieldMonster m, int skillId)
        {
            int buff = (int)SkillFloat(skillId, "STATUS_ID"), seconds = (int)SkillFloat(skillId, "STATUS_LIFETIME");
            if (buff <= 0 || SkillFloat(skillId, "STATUS_PER") <= 0f)
                return m.StunnedUntil > DateTime.UtcNow;
            Dictionary<string, string> row = Tables.Rows("MMO_Buff").FirstOrDefault(b => Tables.Int(b, "C0") == buff);
            if (Tables.Int(row, "C5") == (int)StateAttribute.STUN)
                m.StunnedUntil = DateTime.UtcNow.AddSeconds(seconds);
            uint attacker = World.ObjectId(s.Hero);
            foreach (Session o in WithNeighbours(s))
                o.Send(WorldMap_SM_Protocol.FIELD_SM_USERBUFF, w => w.U32(m.ObjectId).F32(m.X).F32(m.Z).F32(0f).F32(1f).U16(buff).U32((uint)seconds).Zeros(40).U32(attacker));
            return m.StunnedUntil > DateTime.UtcNow;
        }

        static long s_PkIndex;

        /// <summary>
        /// A hero in a PK mode (not peace) strikes the field's other heroes too (Strike lists them in its struck packet): the struck hero's HP falls by the damage
        /// (FIELD_SM_SECTOR_OBJECT_HPCHANGE); at 0 it dies (FIELD_SM_DIE), and both heroes' PK histories keep it.
        /// </summary>
        static void StrikeHero(Session s, Session target, int damage)
        {
            Hero h = target.Hero;
            Place p = h.Part<Place>();
            p.Hp = Math.Max(0, p.Hp - damage);
            foreach (Session o in WithNeighbours(target))
                o.Send(WorldMap_SM_Protocol.FIELD_SM_SECTOR_OBJECT_HPCHANGE, w => w.U32(World.ObjectId(h)).U8(0).U32((uint)p.Hp).U32((uint)p.MaxHp));
            if (p.Hp > 0)
                return;
            p.Dead = true;
            foreach (Session o in WithNeighbours(target))
                o.Send(WorldMap_SM_Protocol.FIELD_SM_DIE, w => w.U32(World.ObjectId(h)));
            long index = ++s_PkIndex;
            h.Part<PkRecord>().History.Add(new PkEntry { Index = index, Type = 0, Other = s.Hero });
            s.Hero.Part<PkRecord>().History.Add(new PkEntry { Index = index, Type = 1, Other = h });
        }

        /// <summary>The hero's damage with a skill: its level's attack, raised by the skill's ADDDMG_PER (percent) of LevelUpInfo_Skill.</summary>
        public static int Damage(Hero h, int skillId)
        {
            return Math.Max(1, h.Level * AttackPerLevel * (100 + (int)SkillFloat(skillId, "ADDDMG_PER")) / 100);
        }

        /// <summary>A column of the skill's row of LevelUpInfo_Skill (key INDEX), 0 when it has none.</summary>
        static float SkillFloat(int skillId, string column)
        {
            Dictionary<string, string> row = Tables.Rows("LevelUpInfo_Skill").FirstOrDefault(r => Tables.Int(r, "INDEX") == skillId);
            return World.Float(row, column);
        }

        // A dead monster: FIELD_SM_DIE to the field, its reward (its World_Monster EXP and GOLD, its DROP_ITEM as one
        // count item, kept in the bag: FIELD_SM_ITEM_COUNTCHANGED) to the attacker, whose EXP and gold grow by it; EXP that reaches the level's end (LevelUpEXP_Character:
        // column L<n> is what level n needs, the total counted from 0) raises the level, told to the field first
        // (FIELD_SM_HERO_LEVELUP), then in the reward.
        static void Die(Session s, FieldMonster m)
        {
            Hero h = s.Hero;
            foreach (Session o in WithNeighbours(s))
                o.Send(WorldMap_SM_Protocol.FIELD_SM_DIE, w => w.U32(m.ObjectId));
            Events.MonsterKilled(s);    // the server-kill event's count (Events.cs)
            foreach (Session o in Server.Sessions(Channel.World).Where(o => o.Hero != null))
                o.Hero.Part<Place>().Seen.Remove(m.ObjectId);
            h.Exp += m.Exp;
            int level = h.Level;
            Dictionary<string, string> needs = Tables.Rows("LevelUpEXP_Character").FirstOrDefault();
            while (Tables.Int(needs, "L" + h.Level) > 0 && h.Exp >= Enumerable.Range(1, h.Level).Sum(n => (long)Tables.Int(needs, "L" + n)))
                h.Level++;
            bool levelUp = h.Level > level;
            if (levelUp)
                foreach (Session o in WithNeighbours(s))
                    o.Send(WorldMap_SM_Protocol.FIELD_SM_HERO_LEVELUP, w => w.U32(World.ObjectId(h)));
            h.Goods[(int)WealthType.Gold] = (h.Goods.TryGetValue((int)WealthType.Gold, out long gold) ? gold : 0) + m.Gold;
            int item = Tables.Int(World.MonsterRow(m.MonsterId), "DROP_ITEM");
            s.Send(WorldMap_SM_Protocol.SM_MONSTER_REWARD_INFO, w =>
            {
                w.U32(m.ObjectId).U64((ulong)m.Exp).U64((ulong)m.Gold).U32(0);
                w.U64((ulong)h.Exp).U64((ulong)h.Goods[(int)WealthType.Gold]).U64(0).U16(h.Level).Bool(levelUp);
                w.U16(0);
                if (item > 0)
                    w.U16(1).U32((uint)item).U16(1);
                else
                    w.U16(0);
                w.U16(0);
            });
            if (item > 0)
            {
                int count = Items.BagOf(h).AddCount((uint)item, 1);
                s.Send(WorldMap_SM_Protocol.FIELD_SM_ITEM_COUNTCHANGED, w => w.U32((uint)item).I32(1).U32((uint)count));
            }
            Bead(s, m);
            Killed?.Invoke(s, m);
            if (levelUp)
                LevelledUp?.Invoke(s, level);
        }

        // A kill's bead: the kill adds a bead (grade 1, the yellow one) to the hero's bead row (FIELD_SM_ITEM_BEADINFO: the
        // row, the monster's position and object). The fifth fills the row, which empties into a box (Gacha_Item's first
        // row) of the hero's box inventory when a slot is free (FIELD_SM_ITEM_GET: the box's place, the box or 0 when the
        // inventory is full, the bead, the monster's position and object).
        static void Bead(Session s, FieldMonster m)
        {
            GachaBoxes boxes = Gacha.Of(s.Hero);
            int place = Array.IndexOf(boxes.Beads, (byte)0);
            if (place < 0)
                place = 0;
            boxes.Beads[place] = 1;
            if (place < boxes.Beads.Length - 1)
            {
                s.Send(WorldMap_SM_Protocol.FIELD_SM_ITEM_BEADINFO, w => w.Bytes(boxes.Beads).F32(m.X).F32(m.Z).U32(m.ObjectId));
                return;
            }
            Array.Clear(boxes.Beads, 0, boxes.Beads.Length);
            uint box = boxes.Boxes.Count < boxes.Slots ? (uint)Tables.Int(Tables.Rows("Gacha_Item").FirstOrDefault(), "ID") : 0;
            if (box > 0)
                boxes.Boxes.Add(box);
            s.Send(WorldMap_SM_Protocol.FIELD_SM_ITEM_GET, w => w.U64((ulong)boxes.Boxes.Count).U32(box).U8(1).F32(m.X).F32(m.Z).U32(m.ObjectId));
        }

        // A struck monster that lives strikes its attacker back with its World_Monster ATTACK: the hero's HP
        // falls (FIELD_SM_SECTOR_OBJECT_HPCHANGE), and at 0 the hero dies (FIELD_SM_DIE).
        static void StrikeBack(Session s, FieldMonster m)
        {
            Hero h = s.Hero;
            Place p = h.Part<Place>();
            if (p.Dead || m.Attack <= 0)
                return;
            p.Hp = Math.Max(0, p.Hp - m.Attack);
            foreach (Session o in WithNeighbours(s))
                o.Send(WorldMap_SM_Protocol.FIELD_SM_SECTOR_OBJECT_HPCHANGE, w => w.U32(World.ObjectId(h)).U8(0).U32((uint)p.Hp).U32((uint)p.MaxHp));
            if (p.Hp == 0)
            {
                p.Dead = true;
                foreach (Session o in WithNeighbours(s))
                    o.Send(WorldMap_SM_Protocol.FIELD_SM_DIE, w => w.U32(World.ObjectId(h)));
            }
        }

        // FIELD_CM_SKILL_ROLLING (skillID, pos, newPos, dir): the roll is shown to the field (objectID, skillID, cool-down, pos, newPos, dir).
        static void Roll(Session s, PacketReader r)
        {
            if (s.Hero == null || !World.InField(s))
                return;
            Hero h = s.Hero;
            int skillId = r.U16();
            float x = r.F32(), z = r.F32(), nx = r.F32(), nz = r.F32(), dx = r.F32(), dz = r.F32();
            h.X = nx;
            h.Z = nz;
            uint coolTime = (uint)(SkillFloat(skillId, "COOLTIME") * 1000f);
            foreach (Session o in WithNeighbours(s))
                o.Send(WorldMap_SM_Protocol.FIELD_SM_SKILL_ROLLING, w => w.U32(World.ObjectId(h)).U16(skillId).U32(coolTime).F32(x).F32(z).F32(nx).F32(nz).F32(dx).F32(dz));
        }

        /// <summary>How long (seconds) a guard's buff lasts: the client ends the guard when it runs out.</summary>
        public const uint GuardSeconds = 3;

        // FIELD_CM_SKILL_DEFENCE (skillID, pos, dir, press 1 / release 0): the guard is the buff of MMO_Buff whose first
        // status is ALL_DAMAGE_REDUCE, shown to the field (FIELD_SM_USERBUFF: objectID, pos, dir, buff, duration, ten
        // values, attacker) and ended (FIELD_SM_USERBUFF_END: objectID, buff, attacker, skill) on the release or, as the
        // client waits for the end to leave its guard, when its time has run out.
        static void Guard(Session s, PacketReader r)
        {
            if (s.Hero == null || !World.InField(s))
                return;
            uint id = World.ObjectId(s.Hero);
            int skillId = r.U16();
            float x = r.F32(), z = r.F32(), dx = r.F32(), dz = r.F32();
            bool press = r.U8() == 1;
            Dictionary<string, string> row = Tables.Rows("MMO_Buff").FirstOrDefault(b => Tables.Int(b, "C5") == (int)StateAttribute.ALL_DAMAGE_REDUCE);
            if (row == null)
            {
                Console.WriteLine("  no guard buff in MMO_Buff");
                return;
            }
            int buff = Tables.Int(row, "C0");
            Place p = s.Hero.Part<Place>();
            int guard = ++p.Guard;
            if (!press)
            {
                EndGuard(s, buff, skillId);
                return;
            }
            foreach (Session o in WithNeighbours(s))
                o.Send(WorldMap_SM_Protocol.FIELD_SM_USERBUFF, w => w.U32(id).F32(x).F32(z).F32(dx).F32(dz).U16(buff).U32(GuardSeconds).Zeros(40).U32(id));
            Task.Delay(TimeSpan.FromSeconds(GuardSeconds)).ContinueWith(_ =>
            {
                lock (Server.Gate)
                    if (!s.Closed && p.Guard == guard && World.InField(s))
                        EndGuard(s, buff, skillId);
            });
        }

        static void EndGuard(Session s, int buff, int skillId)
        {
            uint id = World.ObjectId(s.Hero);
            s.Hero.Part<Place>().Guard++;
            foreach (Session o in WithNeighbours(s))
                o.Send(WorldMap_SM_Protocol.FIELD_SM_USERBUFF_END, w => w.U32(id).U16(buff).U32(id).U16(skillId));
        }

        // FIELD_CM_GRABATTACK (pos, newPos, dir, target, skillID): a living monster near the hero is grabbed and thrown,
        // shown to the field (FIELD_SM_GRABSTRUCK: the grab's hero, positions, skill, target, its two hits' damages, the
        // target's HP, the hits' element damages, no other target struck by the throw); the two hits take the hero's
        // damage raised by the grab's ADDDMG1 and ADDDMG2 (percent) of Character_Common_Skill. Another target is
        // refused (FIELD_SM_GRABATTACK, error 1).
        static void Grab(Session s, PacketReader r)
        {
            if (s.Hero == null || !World.InField(s))
                return;
            Hero h = s.Hero;
            float x = r.F32(), z = r.F32(), nx = r.F32(), nz = r.F32();
            r.Skip(8);
            uint target = r.U32();
            int skillId = r.U16();
            Place place = h.Part<Place>();
            bool near = World.Monsters.TryGetValue(target, out FieldMonster m) && m.Scene == place.Scene && !m.Dead && World.Dist(nx, nz, m.X, m.Z) <= StrikeRange;
            if (!near)
            {
                s.Send(WorldMap_SM_Protocol.FIELD_SM_GRABATTACK, w => w.U16(1));
                return;
            }
            h.X = nx;
            h.Z = nz;
            Dictionary<string, string> grab = Tables.Rows("Character_Common_Skill").FirstOrDefault(row => Tables.Int(row, "INDEX") == skillId);
            int basic = Damage(h, 0);
            int damage1 = basic * (100 + Tables.Int(grab, "ADDDMG1")) / 100, damage2 = basic * (100 + Tables.Int(grab, "ADDDMG2")) / 100;
            m.Hp = Math.Max(0, m.Hp - damage1 - damage2);
            if (m.Dead)
                m.DiedAt = DateTime.UtcNow;
            foreach (Session o in WithNeighbours(s))
                o.Send(WorldMap_SM_Protocol.FIELD_SM_GRABSTRUCK, w => w.U32(World.ObjectId(h)).F32(x).F32(z).F32(nx).F32(nz).U16(skillId)
                    .U32(m.ObjectId).F32(m.X).F32(m.Z).F32(m.X).F32(m.Z).I32(damage1).I32(damage2).U32((uint)m.Hp).Zeros(32).U16(0));
            if (m.Dead)
                Die(s, m);
            else
                StrikeBack(s, m);
        }

        // FIELD_CM_HERO_RESURRECTION (type): a dead hero comes back with full HP, where it fell (type 0) or where the
        // field's entry portal brings a hero (other types); the field sees it revive (objectID, pos). The paid revival
        // (type 1) costs Revival_Table's row of the visit's next paid revival (its goods, at most row 10): too few is refused.
        static void Resurrection(Session s, PacketReader r)
        {
            if (s.Hero == null || !World.InField(s))
                return;
            Hero h = s.Hero;
            Place p = h.Part<Place>();
            int type = r.U16();
            if (!p.Dead)
                return;
            if (type == 1)
            {
                Dictionary<string, string> cost = Tables.Rows("Revival_Table").FirstOrDefault(row => Tables.Int(row, "C0") == Math.Min(10, p.PaidRevivals + 1));
                int goods = Tables.Int(cost, "C1"), price = Tables.Int(cost, "C2");
                if (Items.GoodsOf(h, goods) < price)
                {
                    s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)WorldMap_CM_Protocol.FIELD_CM_HERO_RESURRECTION).U16((int)E_ERR_PACKET.ERR_HERO_RESURRECTION_NOTENOUGHCRYSTAL));
                    return;
                }
                p.PaidRevivals++;
                Items.AddGoods(h, goods, -price);
                Items.SendGoods(s, goods);
            }
            p.Dead = false;
            p.Hp = p.MaxHp;
            if (type != 0)
            {
                Dictionary<string, string> entry = Tables.Rows("World_Portal").FirstOrDefault(row => Tables.Rows("World_Portal").Any(t => Tables.Int(t, "INDEX") == Tables.Int(row, "TARGET_AREA") && Tables.Int(t, "SCENE_NUM") == p.Scene));
                if (entry != null)
                {
                    h.X = World.Float(entry, "END_POSX");
                    h.Z = World.Float(entry, "END_POSZ");
                }
            }
            foreach (Session o in WithNeighbours(s))
            {
                o.Send(WorldMap_SM_Protocol.FIELD_SM_HERO_RESURRECTION, w => w.U32(World.ObjectId(h)).F32(h.X).F32(h.Z));
                o.Send(WorldMap_SM_Protocol.FIELD_SM_SECTOR_OBJECT_HPCHANGE, w => w.U32(World.ObjectId(h)).U8(0).U32((uint)p.Hp).U32((uint)p.MaxHp));
            }
        }

        // FIELD_CM_HERO_USE_QUICKSLOT (slot): the item the hero set in the slot (its bag's quick slot) is used: one fewer
        // (FIELD_SM_ITEM_COUNTCHANGED: item, change, count), its MaterialItem value (C17) heals the hero up to its full HP
        // (FIELD_SM_HERO_RECOVERHP to the field: object, amount, HP), and the slot is told again with the item's cool-down
        // (C18, SM_HERO_QUICKSLOT_INFO). An item with a status (C16, a buff of MMO_Buff: the talisman) holds the hero in
        // that buff instead, its value C17, for its time (C15 seconds; FIELD_SM_USERBUFF to the field, ended by
        // FIELD_SM_USERBUFF_END). A slot without the item: the quick slot's error.
        static void UseQuickSlot(Session s, PacketReader r)
        {
            if (s.Hero == null || !World.InField(s))
                return;
            Hero h = s.Hero;
            int slot = r.U16();
            Bag bag = Items.BagOf(h);
            if (!bag.QuickSlots.TryGetValue(slot, out uint item) || bag.Count(item) <= 0)
            {
                s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)WorldMap_CM_Protocol.FIELD_CM_HERO_USE_QUICKSLOT).U16((int)E_ERR_PACKET.ERR_QUICKSLOT_NOTEXISTITEM));
                return;
            }
            int left = bag.AddCount(item, -1);
            Dictionary<string, string> row = Tables.Rows("MaterialItem").FirstOrDefault(x => Tables.Int(x, "C0") == (int)item);
            Place p = h.Part<Place>();
            int buff = Tables.Int(row, "C16");
            int healed = buff > 0 ? 0 : Math.Min(Tables.Int(row, "C17"), p.MaxHp - p.Hp);
            p.Hp += healed;
            s.Send(WorldMap_SM_Protocol.FIELD_SM_ITEM_COUNTCHANGED, w => w.U32(item).I32(-1).U32((uint)left));
            if (buff > 0)
                Buff(s, buff, Tables.Int(row, "C15"), Tables.Int(row, "C17"));
            else
                foreach (Session o in WithNeighbours(s))
                    o.Send(WorldMap_SM_Protocol.FIELD_SM_HERO_RECOVERHP, w => w.U32(World.ObjectId(h)).U32((uint)healed).U32((uint)p.Hp));
            s.Send(WorldMap_SM_Protocol.SM_HERO_QUICKSLOT_INFO, w => w.U16(slot).U32(left > 0 ? item : 0).U32((uint)Tables.Int(row, "C18")));
        }

        /// <summary>
        /// The hero is held in a buff of MMO_Buff (its value first of ten) for so many seconds: shown to the field
        /// (FIELD_SM_USERBUFF: the hero, its position, the buff, its time, ten values, the hero as its giver) and ended
        /// when its time has run out (FIELD_SM_USERBUFF_END: the hero, the buff, the giver, no skill).
        /// </summary>
        public static void Buff(Session s, int buff, int seconds, float value)
        {
            Hero h = s.Hero;
            uint id = World.ObjectId(h);
            foreach (Session o in WithNeighbours(s))
                o.Send(WorldMap_SM_Protocol.FIELD_SM_USERBUFF, w => w.U32(id).F32(h.X).F32(h.Z).F32(0f).F32(1f).U16(buff).U32((uint)seconds).F32(value).Zeros(36).U32(id));
            Task.Delay(TimeSpan.FromSeconds(seconds)).ContinueWith(_ =>
            {
                lock (Server.Gate)
                    if (!s.Closed && World.InField(s))
                        foreach (Session o in WithNeighbours(s))
                            o.Send(WorldMap_SM_Protocol.FIELD_SM_USERBUFF_END, w => w.U32(id).U16(buff).U32(id).U16(0));
            });
        }

        // FIELD_CM_HERO_PKMODE (mode): the hero's PK mode, shown to the field.
        static void PkMode(Session s, PacketReader r)
        {
            if (s.Hero == null)
                return;
            Hero h = s.Hero;
            Place p = h.Part<Place>();
            p.PkMode = r.U8();
            foreach (Session o in World.InField(s) ? WithNeighbours(s) : new[] { s })
                o.Send(WorldMap_SM_Protocol.FIELD_SM_HERO_PKMODE, w => w.U32(World.ObjectId(h)).U8(p.PkMode));
        }

        // CM_HERO_PK_HISTORY: the hero's PK history (index, type, nickname, guild name; 93 bytes each).
        static void PkHistory(Session s, PacketReader r)
        {
            if (s.Hero == null)
                return;
            List<PkEntry> history = s.Hero.Part<PkRecord>().History;
            s.Send(WorldMap_SM_Protocol.SM_HERO_PK_HISTORY, w =>
            {
                w.U16(history.Count);
                foreach (PkEntry e in history)
                    w.I64(e.Index).U8(e.Type).WFixed(e.Other.Name, 34).WFixed(e.Other.Part<GuildMember>().Guild?.Name ?? "", 50);
            });
        }

        // CM_REVENG_MOVE (history index): a region warp to where the hero of that history entry stands, if it is in a
        // field now; otherwise the error that it is offline.
        static void RevengeMove(Session s, PacketReader r)
        {
            if (s.Hero == null)
                return;
            long index = r.I64();
            PkEntry e = s.Hero.Part<PkRecord>().History.FirstOrDefault(x => x.Index == index);
            Session other = e == null ? null : State.SessionOf(e.Other);
            if (other == null || !World.InField(other))
            {
                s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)WorldMap_CM_Protocol.CM_REVENG_MOVE).U16((int)(e == null ? E_ERR_PACKET.ERR_REVENGE_MOVE_PKHISTORY_NOTEXISTS : E_ERR_PACKET.ERR_REVENGE_MOVE_OFFLINE)));
                return;
            }
            Hero h = s.Hero;
            Place p = h.Part<Place>(), target = e.Other.Part<Place>();
            p.Scene = target.Scene;
            p.Region = target.Region;
            h.X = e.Other.X;
            h.Z = e.Other.Z;
            World.SendRegionWarp(s, World.InField(s) ? WorldMap_SM_Protocol.FIELD_SM_REGION_WARP : WorldMap_SM_Protocol.LOBBY_SM_REGION_WARP, 0);
        }
    }
}
