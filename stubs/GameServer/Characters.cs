// Stand-in for the game server's character select and lobby entry: the character list, character create, select and switch (the address to join: this program), the lobby check-in and the hero's lobby-entry packets.
using System;
using System.Collections.Generic;
using System.Linq;
using MMO;

namespace GameServer
{
    /// <summary>
    /// Plain rules: an account has one hero (nickname), who plays the four classes of the select screen;
    /// the list holds the four, in the screen's order. Create takes the class and a nickname that no hero
    /// has yet (case ignored) and is not empty; the hero starts at level 1 with no exp and no goods, and has
    /// 100 hp.
    /// Select and switch make the class the hero's class and send the address of this program's world-map
    /// port; the sealed check-in that follows puts the hero in the lobby.
    /// </summary>
    public sealed class Characters : IArea
    {
        /// <summary>The select screen's classes, in its slot order (warrior, tanker, archer, sorcerer).</summary>
        public static readonly int[] Classes = { 10101001, 10102001, 10103001, 10104001 };

        static readonly int[] TopGoods = { (int)WealthType.Gold, (int)WealthType.Crystal, (int)WealthType.Cash };

        /// <summary>Each class's exp: the hero's Exp is the played class's.</summary>
        public sealed class ClassExp
        {
            public readonly Dictionary<int, long> Exp = new Dictionary<int, long>();
        }

        public void Register(Router router)
        {
            router.On(WorldMap_CM_Protocol.CM_HERO_CHARACTER_LIST, List);
            router.On(WorldMap_CM_Protocol.CM_CHARACTER_CREATE, Create);
            router.On(WorldMap_CM_Protocol.CM_ACCOUNT_CHARACTER_SELECT, (s, r) => Enter(s, r, false));
            router.On(WorldMap_CM_Protocol.CM_HERO_CHARACTER_CHANGE, (s, r) => Enter(s, r, true));
            router.On(WorldMap_CM_Protocol.LOBBY_CM_LOBBYINFO, LobbyInfo);
        }

        static Hero HeroOf(Session s)
        {
            return s.Hero ?? s.Account?.Heroes.FirstOrDefault();
        }

        // One record a class (17 bytes): class, exp, job step, battle power; the played class's step and power are the hero's, another's 1 and 0.
        static void Records(PacketWriter p, Hero hero)
        {
            ClassExp part = hero.Part<ClassExp>();
            foreach (int c in Classes)
            {
                bool own = c == hero.Class;
                p.U32((uint)c).U64((ulong)(own ? hero.Exp : part.Exp.GetValueOrDefault(c))).U8(own ? hero.Part<Growing>().JobStep : 1).I32(own ? World.BattlePower(hero) : 0);
            }
        }

        /// <summary>At the start (no hero in the world on this connection): the account's list, its count in a byte, then the last class.</summary>
        public static void SendAccountList(Session s)
        {
            Hero hero = HeroOf(s);
            s.Send(WorldMap_SM_Protocol.SM_ACCOUNT_CHARACTER_LIST, p =>
            {
                p.U8(hero == null ? 0 : Classes.Length);
                if (hero != null)
                    Records(p, hero);
                p.U32(hero == null ? 0u : (uint)hero.Class);
            });
        }

        // During play (a hero in the world here) the hero's list, its count in two bytes; else the account's list.
        static void List(Session s, PacketReader r)
        {
            if (s.Hero == null)
            {
                SendAccountList(s);
                return;
            }
            s.Send(WorldMap_SM_Protocol.SM_HERO_CHARACTER_LIST, p =>
            {
                p.U16(Classes.Length);
                Records(p, s.Hero);
            });
        }

        static void Refuse(Session s, PacketReader r, E_ERR_PACKET error)
        {
            s.Send(WorldMap_SM_Protocol.SM_ERROR, p => p.U32(r.Id).U16((int)error));
        }

        // The class, then the nickname in a 34-byte UTF-16 slot.
        static void Create(Session s, PacketReader r)
        {
            int cls = (int)r.U32();
            string name = r.WFixed(34).Trim();
            if (s.Account == null)
                Refuse(s, r, E_ERR_PACKET.ERR_ACCOUNT_NOTEXIST_LOGININFO);
            else if (s.Account.Heroes.Count > 0)
                Refuse(s, r, E_ERR_PACKET.ERR_ACCOUNT_CHARACTER_MAKE_EXISTACCOUNT);
            else if (name.Length == 0 || !Classes.Contains(cls))
                Refuse(s, r, E_ERR_PACKET.ERR_ACCOUNT_CHARACTER_MAKE_SPECIALCHAR);
            else if (State.Heroes.Values.Any(h => string.Equals(h.Name, name, StringComparison.OrdinalIgnoreCase)))
                Refuse(s, r, E_ERR_PACKET.ERR_ACCOUNT_CHARACTER_MAKE_EXISTNAME);
            else
            {
                Hero hero = new Hero { Id = State.NextId(), Account = s.Account, Name = name, Class = cls };
                State.Heroes[hero.Id] = hero;
                s.Account.Heroes.Add(hero);
                s.Send(WorldMap_SM_Protocol.SM_CHARACTER_CREATE);
                SendAccountList(s);
            }
        }

        // Select (at the start) or switch (during play): the class to play; the reply is the address to join.
        static void Enter(Session s, PacketReader r, bool change)
        {
            int cls = (int)r.U32();
            Hero hero = HeroOf(s);
            if (hero == null || !Classes.Contains(cls) || change && s.Hero == null)
            {
                Refuse(s, r, E_ERR_PACKET.ERR_ACCOUNT_LOGIN_SELECTACCOUNTINFO_NOTEXISTS);
                return;
            }
            // A switch to the class already played is refused (the select screen's tooltip).
            if (change && cls == hero.Class)
            {
                Refuse(s, r, E_ERR_PACKET.ERR_HERO_CHARACTER_CHANGE_SAMESTUFF);
                return;
            }
            if (cls != hero.Class)
            {
                ClassExp part = hero.Part<ClassExp>();
                part.Exp[hero.Class] = hero.Exp;
                hero.Exp = part.Exp.GetValueOrDefault(cls);
                hero.Class = cls;
            }
            // A sign-in's select loads the town, where the lobby info places the hero: he stands at its start.
            if (!change)
            {
                Place place = hero.Part<Place>();
                (place.Region, place.Scene, hero.X, hero.Z) = (World.TownRegion, World.TownScene, World.TownX, World.TownZ);
            }
            Login.ExpectCheckIn(Channel.World, hero.Account, joined => LobbyCheckedIn(joined, hero));
            s.Send(WorldMap_SM_Protocol.SM_HERO_CHARACTER_CHANGE, p => p.SockAddr(Server.Address, Server.PortOf(hero.Account, Channel.World)));
        }

        static void LobbyCheckedIn(Session s, Hero hero)
        {
            s.Hero = hero;
            s.Send(WorldMap_SM_Protocol.LOBBY_SM_ACCOUNT_CHECKIN, p => p.U16(0));
        }

        // The lobby scene asks: the hero's load info, its goods, then every hero in the lobby's channel (itself too).
        internal static void LobbyInfo(Session s, PacketReader r)
        {
            Hero hero = s.Hero;
            if (hero == null)
            {
                Refuse(s, r, E_ERR_PACKET.ERR_ACCOUNT_LOGIN_SELECTACCOUNTINFO_NOTEXISTS);
                return;
            }
            s.Send(WorldMap_SM_Protocol.LOBBY_SM_HERO_LOADINFO, p =>
            {
                HeroInfo(p, hero);
                HeroDetail(p, hero);
                Gacha.WriteBoxes(p, hero);
            });
            // Gold, crystals and cash (the top menu's goods; the lobby's load info sets only the gold), then any other goods.
            foreach (int goods in TopGoods.Union(hero.Goods.Keys))
                s.Send(WorldMap_SM_Protocol.SM_HERO_WEALTH_INFO, p => p.U32((uint)goods).U64((ulong)hero.Goods.GetValueOrDefault(goods)));
            List<Hero> here = World.Neighbours(s).Select(o => o.Hero).Append(hero).Distinct().ToList();
            s.Send(WorldMap_SM_Protocol.LOBBY_SM_INFO, p =>
            {
                p.U32(1).U16(here.Count);
                foreach (Hero h in here)
                    HeroInfo(p, h);
            });
            foreach (Session other in World.Neighbours(s).Where(o => o.Hero != hero))
                other.Send(WorldMap_SM_Protocol.LOBBY_SM_HERO_INFO, p => HeroInfo(p, hero));
            World.LobbyEntered(s);
        }

        /// <summary>A lobby hero record (CSPACKET_LOBBY_HEROINFO, 169 bytes): its guild and its mount (Vehicle.cs); no equipment, title or costume.</summary>
        public static void HeroInfo(PacketWriter p, Hero h)
        {
            World.GuildFields(p.U32((uint)h.Id).WFixed(h.Name, 34).U32((uint)h.Class), h)
                .U8(0).U8(0).U8(0)
                .U16(h.Level)
                .Zeros(16)
                .U8(0)
                .F32(h.X).F32(h.Z)
                .F32(0).F32(1)
                .U32(h.Part<Growing>().Title).U32(Vehicles.ChosenId(h)).U8(Vehicles.RidingFlag(h))
                .U8(h.Part<Growing>().JobStep)
                .Zeros(16).Zeros(4);
        }

        // The hero's details (CSPACKET_LOBBY_HEROINFO_DETAIL, 107 bytes): the gacha box slots and next free opening, goods, hp, battle power, the bag's slots and equip set, exp; the rest empty.
        static void HeroDetail(PacketWriter p, Hero h)
        {
            long Goods(WealthType t) => h.Goods.GetValueOrDefault((int)t);
            p.U16(Gacha.Of(h).Slots)
                .U64((ulong)Goods(WealthType.Crystal)).U64((ulong)Goods(WealthType.Cash))
                .U32(0).I64(Gacha.Of(h).NextFree).Bytes(Gacha.Of(h).Beads).U64(0)
                .U32(100).U32(100)
                .I32(World.BattlePower(h)).U16(h.Part<Bag>().Slots).U8(h.Part<Bag>().CurrentSet)
                .U64((ulong)h.Exp)
                .U64(0).U64((ulong)Goods(WealthType.GuildPoint)).U64(0)
                .U64((ulong)Goods(WealthType.Gold))
                .U8(1)
                .U64(0);
        }
    }
}
