// Stand-in for the game's world-map servers (lobby, field and guild lobby): moves, portals and region warps, the world map's direct move, waypoints, random bosses, the field's zone and sector (its monsters from the tables), channels, other players' info, return to town. A hero stands where its client says; every field is one sector of the tables' spawn points.
using System;
using System.Collections.Generic;
using System.Linq;
using MMO;

namespace GameServer
{
    /// <summary>Where a hero is in the world, and what its field client has been shown.</summary>
    public sealed class Place
    {
        public float DirX, DirZ;
        /// <summary>The region (World_FieldArea REGION) and scene number (Scene_total) the hero's client is in, or is sent to.</summary>
        public int Region = World.TownRegion;
        public int Scene = World.TownScene;
        public int Channel = 1;
        /// <summary>A channel change is under way: its client checks out but keeps the connection, which the check-out ends (Login.cs).</summary>
        public bool ChannelChange;
        public int Hp = World.HeroMaxHp, MaxHp = World.HeroMaxHp;
        public bool Dead;
        /// <summary>The paid revivals of this field visit (Combat.cs: Revival_Table's row of the next one).</summary>
        public int PaidRevivals;
        public byte PkMode;
        /// <summary>Counts the hero's guards and their ends (Combat): a guard's timed end ends only its own guard.</summary>
        public int Guard;
        /// <summary>The field monsters (object ids) that the client was sent, as the sector's objects.</summary>
        public readonly HashSet<uint> Seen = new HashSet<uint>();
    }

    /// <summary>The waypoints (WayPoint) a hero has reached.</summary>
    public sealed class WayPointsReached
    {
        public bool Started;
        public readonly HashSet<int> Ids = new HashSet<int>();
    }

    /// <summary>A monster of a field, made at a spawn point of World_MapRP.</summary>
    public sealed class FieldMonster
    {
        public uint ObjectId;
        public int Zen;
        public int MonsterId;
        public int Scene;
        public float X, Z;
        public int Hp, MaxHp;
        public int Attack;
        public int Exp, Gold;
        /// <summary>Seconds after its death that the monster stands again (World_MapRP RESPAWNTIME), and when it died.</summary>
        public int Respawn;
        public DateTime DiedAt;
        /// <summary>Until when a skill's status (a stun) holds the monster (Combat): it strikes no one back, and a grab may take it.</summary>
        public DateTime StunnedUntil;
        public bool Dead => Hp <= 0;
    }

    public sealed class World : IArea
    {
        /// <summary>The town (lobby) of data/: scene 2001 of Scene_total, region 501 of World_FieldArea, and where a hero stands in it.</summary>
        public const int TownRegion = 501;
        public const int TownScene = 2001;
        public const float TownX = 10f, TownZ = 20f;
        public const int HeroMaxHp = 100;
        /// <summary>How far a hero sees the field's objects (its sector).</summary>
        public const float SectorRange = 30f;
        const uint MonsterObjectBase = 900000;

        /// <summary>The field clients (checked in to a field scene), with the scene each entered and its hero.</summary>
        public static readonly Dictionary<Session, (int Scene, Hero Hero)> FieldSessions = new Dictionary<Session, (int Scene, Hero Hero)>();
        /// <summary>The lobby clients (their lobby's info answered), with the scene and channel whose other clients were shown their hero.</summary>
        static readonly Dictionary<Session, (int Scene, int Channel)> s_LobbySessions = new Dictionary<Session, (int Scene, int Channel)>();
        /// <summary>The field monsters by object id, made on the first entry of a field scene.</summary>
        public static readonly Dictionary<uint, FieldMonster> Monsters = new Dictionary<uint, FieldMonster>();
        static readonly HashSet<int> s_SpawnedScenes = new HashSet<int>();

        /// <summary>The core's handlers: a lobby arrival answers as the lobby's info request does, with every area's pushes.</summary>
        static Router s_Router;

        public void Register(Router router)
        {
            s_Router = router;
            router.On(WorldMap_CM_Protocol.LOBBY_CM_HERO_MAPMOVE, LobbyMove);
            router.On(WorldMap_CM_Protocol.LOBBY_CM_MAP_PORTALWARP, LobbyPortalWarp);
            router.On(WorldMap_CM_Protocol.FIELD_CM_POTAL_WARP, FieldPortalWarp);
            router.On(WorldMap_CM_Protocol.FIELD_CM_PORTAL_RETURNTOTOWN, (s, r) => WarpToTown(s, WorldMap_SM_Protocol.FIELD_SM_REGION_WARP));
            router.On(WorldMap_CM_Protocol.CM_MAP_DUNGEON_LEAVE_PORTALWARP, (s, r) => WarpToTown(s, FieldSessions.ContainsKey(s) ? WorldMap_SM_Protocol.FIELD_SM_REGION_WARP : WorldMap_SM_Protocol.LOBBY_SM_REGION_WARP));
            router.On(WorldMap_CM_Protocol.FIELD_CM_MOVE_START, (s, r) => FieldMove(s, r, WorldMap_SM_Protocol.FIELD_SM_MOVE_START));
            router.On(WorldMap_CM_Protocol.FIELD_CM_UPDATE_POSITION, (s, r) => FieldMove(s, r, WorldMap_SM_Protocol.FIELD_SM_UPDATE_POSITION));
            router.On(WorldMap_CM_Protocol.FIELD_CM_MOVE_END, (s, r) => FieldMove(s, r, WorldMap_SM_Protocol.FIELD_SM_MOVE_END));
            router.On(WorldMap_CM_Protocol.FIELD_CM_ADJUST_POSITION, (s, r) => FieldMove(s, r, WorldMap_SM_Protocol.FIELD_SM_ADJUST_POSITION));
            // A hero fallen below the ground (the guild raid's scene, the lobbies) asks to be put back at the start: the client
            // reads the result and puts its hero there itself.
            router.On(WorldMap_CM_Protocol.CM_ADJUST_START_POSITION, (s, r) => s.Send(WorldMap_SM_Protocol.SM_ADJUST_START_POSITION, w => w.U16((int)E_ERR_PACKET.ERR_SUCCESS)));
            router.On(WorldMap_CM_Protocol.LOBBY_CM_MAP_DIRECTMOVE, (s, r) => DirectMove(s, r, WorldMap_SM_Protocol.LOBBY_SM_REGION_WARP));
            router.On(WorldMap_CM_Protocol.FIELD_CM_ACTION_DIRECTMOVE, (s, r) => DirectMove(s, r, WorldMap_SM_Protocol.FIELD_SM_REGION_WARP));
            router.On(WorldMap_CM_Protocol.FIELD_CM_WAYPOINT_ARRIVE, (s, r) => WayPointArrive(s, r, WorldMap_SM_Protocol.FIELD_SM_WAYPOINT_ARRIVE));
            router.On(WorldMap_CM_Protocol.LOBBY_CM_WAYPOINT_ARRIVE, (s, r) => WayPointArrive(s, r, WorldMap_SM_Protocol.LOBBY_SM_WAYPOINT_ARRIVE));
            router.On(WorldMap_CM_Protocol.FIELD_CM_WAYPOINT_MOVE, (s, r) => WayPointMove(s, r, WorldMap_SM_Protocol.FIELD_SM_REGION_WARP));
            router.On(WorldMap_CM_Protocol.LOBBY_CM_WAYPOINT_MOVE, (s, r) => WayPointMove(s, r, WorldMap_SM_Protocol.LOBBY_SM_REGION_WARP));
            router.On(WorldMap_CM_Protocol.FIELD_CM_RANDOMBOSS_MOVE, (s, r) => RandomBossMove(s, r, WorldMap_SM_Protocol.FIELD_SM_REGION_WARP));
            router.On(WorldMap_CM_Protocol.LOBBY_CM_MAP_RANDOMBOSS_MOVE, (s, r) => RandomBossMove(s, r, WorldMap_SM_Protocol.LOBBY_SM_REGION_WARP));
            router.On(WorldMap_CM_Protocol.FIELD_CM_ZONE_ALLINFO_RELOAD, (s, r) => { if (s.Hero != null) SendZone(s); });
            router.On(WorldMap_CM_Protocol.LOBBY_CM_CHANNEL_LIST, ChannelList);
            router.On(WorldMap_CM_Protocol.LOBBY_CM_CHANNEL_CHANGE, ChannelChange);
            router.On(WorldMap_CM_Protocol.LOBBY_CM_MAP_HEROINFO, (s, r) => MapHeroInfo(s, r, WorldMap_SM_Protocol.LOBBY_SM_MAP_HEROINFO));
            router.On(WorldMap_CM_Protocol.FIELD_CM_ZONE_HEROINFO, (s, r) => MapHeroInfo(s, r, WorldMap_SM_Protocol.FIELD_SM_ZONE_HEROINFO));
            router.On(WorldMap_CM_Protocol.CM_HERO_OTHER_HERO_INFO, OtherHeroInfo);
            router.OnClose(Channel.World, s => { LeaveField(s); LeaveLobby(s); });
            router.On(WorldMap_CM_Protocol.FIELD_CM_USEOBJECT_READY, UseObjectReady);
            router.On(WorldMap_CM_Protocol.FIELD_CM_USEOBJECT, UseObject);
            router.On(WorldMap_CM_Protocol.CM_USEOBJECT_CANCEL, UseObjectCancel);
        }

        public static uint ObjectId(Hero h)
        {
            return (uint)h.Id;
        }

        public static bool InField(Session s)
        {
            return FieldSessions.ContainsKey(s);
        }

        /// <summary>The other clients of the hero's lobby channel (those in the lobby: its info answered, not left) or of its field scene.</summary>
        public static IEnumerable<Session> Neighbours(Session s)
        {
            Place p = s.Hero.Part<Place>();
            bool field = InField(s);
            return Server.Sessions(Channel.World).Where(o => o != s && o.Hero != null && InField(o) == field
                && o.Hero.Part<Place>().Scene == p.Scene && (field || o.Hero.Part<Place>().Channel == p.Channel && s_LobbySessions.ContainsKey(o)));
        }

        // ---- Lobby ----

        // LOBBY_CM_HERO_MAPMOVE (Request_Move: pos, dir): the hero stands there; the lobby's other clients see it move.
        static void LobbyMove(Session s, PacketReader r)
        {
            if (s.Hero == null)
                return;
            Hero h = s.Hero;
            Place p = h.Part<Place>();
            h.X = r.F32();
            h.Z = r.F32();
            p.DirX = r.F32();
            p.DirZ = r.F32();
            foreach (Session o in Neighbours(s))
                o.Send(WorldMap_SM_Protocol.LOBBY_SM_HERO_MAPMOVE, w => w.U32(ObjectId(h)).F32(h.X).F32(h.Z).F32(p.DirX).F32(p.DirZ));
        }

        // LOBBY_CM_MAP_PORTALWARP (Request_MapPortalWarp, or Request_ReserveField's map id): the portal of World_Portal
        // where the hero stands (a map id picks its portal), answered with this program's world-map address and
        // the portal; the client checks out and loads the scene of the portal's target (TARGET_AREA), and the hero
        // stands at the portal's END_POS.
        static void LobbyPortalWarp(Session s, PacketReader r)
        {
            // A warp answered already (its check-in awaited) stands: a second one would load one map while the hero is placed on another.
            if (s.Hero == null || Login.Expects(Channel.World, s.Account))
                return;
            int mapId = r.Remaining >= 4 ? r.I32() : 0;
            Dictionary<string, string> portal = PortalAt(s.Hero, mapId);
            if (portal == null)
            {
                Console.WriteLine("  no portal of World_Portal at " + s.Hero.X + "," + s.Hero.Z);
                return;
            }
            PartyPortal(s, portal);
            SendPortalWarp(s, portal, WorldMap_SM_Protocol.LOBBY_SM_MAP_PORTALWARP);
        }

        // FIELD_CM_POTAL_WARP (Request_PortalWarp): the field's portal where the hero stands.
        static void FieldPortalWarp(Session s, PacketReader r)
        {
            if (s.Hero == null)
                return;
            int index = r.Remaining >= 4 ? r.I32() : 0;
            Dictionary<string, string> portal = index > 0 ? Tables.Rows("World_Portal").FirstOrDefault(p => Tables.Int(p, "INDEX") == index) : PortalAt(s.Hero, 0);
            if (portal == null)
                return;
            PartyPortal(s, portal);
            SendPortalWarp(s, portal, WorldMap_SM_Protocol.FIELD_SM_PORTAL_WARP);
        }

        /// <summary>The party portal (Party.cs): a party master's portal asks the members; one who accepts goes through it too.
        /// A guild or private lobby (Scene_total TYPE of the ARRIVAL_REGION) takes only the master (PortalTrigger_Lobby): no ask.</summary>
        static void PartyPortal(Session s, Dictionary<string, string> portal)
        {
            int type = Tables.Int(Tables.Rows("Scene_total").FirstOrDefault(r => Tables.Int(r, "REGION") == Tables.Int(portal, "ARRIVAL_REGION")), "TYPE");
            if (type == (int)E_SceneType.GUILDLOBBY || type == (int)E_SceneType.PRIVATELOBBY)
                return;
            Party.AskToFollow(s, Tables.Int(portal, "INDEX"), member => SendPortalWarp(member, portal,
                IsFieldScene(member.Hero.Part<Place>().Scene) ? WorldMap_SM_Protocol.FIELD_SM_PORTAL_WARP : WorldMap_SM_Protocol.LOBBY_SM_MAP_PORTALWARP));
        }

        static void SendPortalWarp(Session s, Dictionary<string, string> departure, WorldMap_SM_Protocol reply)
        {
            int index = Tables.Int(departure, "INDEX");
            Hero h = s.Hero;
            PlaceThroughPortal(h, departure);
            ExpectArrival(h);
            s.Send(reply, w => w.SockAddr(Server.Address, Server.PortOf(h.Account, Channel.World)).U32((uint)index));
        }

        /// <summary>The hero's client leaves for the scene of its place and checks in there (sealed): a field's entry, or a lobby's.</summary>
        public static void ExpectArrival(Hero h)
        {
            Login.ExpectCheckIn(Channel.World, h.Account, joined =>
            {
                joined.Hero = h;
                if (IsFieldScene(h.Part<Place>().Scene))
                    EnterField(joined);
                else
                {
                    joined.Send(WorldMap_SM_Protocol.LOBBY_SM_ACCOUNT_CHECKIN, w => w.U16(0));
                    s_Router.world[(uint)WorldMap_CM_Protocol.LOBBY_CM_LOBBYINFO](joined, null);
                }
            });
        }

        /// <summary>The departure portal of World_Portal for a hero: the one of its map id, else the one of its scene nearest to it.</summary>
        static Dictionary<string, string> PortalAt(Hero h, int mapId)
        {
            Place p = h.Part<Place>();
            List<Dictionary<string, string>> rows = Tables.Rows("World_Portal");
            if (mapId > 0)
                return rows.FirstOrDefault(r => Tables.Int(r, "MAP_ID") == mapId && Tables.Int(r, "SCENE_NUM") == p.Scene)
                    ?? rows.FirstOrDefault(r => Tables.Int(r, "MAP_ID") == mapId);
            return rows.Where(r => Tables.Int(r, "SCENE_NUM") == p.Scene)
                .OrderBy(r => Dist(h.X, h.Z, Float(r, "START_POSX"), Float(r, "START_POSZ"))).FirstOrDefault();
        }

        // LOBBY_CM_MAP_DIRECTMOVE / FIELD_CM_ACTION_DIRECTMOVE (a BaseMapObject index): the world map's direct move, a region
        // warp to where the object's portal of World_Portal (WORLD_POTAL_ID) leads: its target's scene, at its END_POS.
        static void DirectMove(Session s, PacketReader r, WorldMap_SM_Protocol reply)
        {
            if (s.Hero == null)
                return;
            int id = r.I32();
            Dictionary<string, string> obj = Tables.Rows("BaseMapObject").FirstOrDefault(o => Tables.Int(o, "INDEX") == id);
            if (!WarpThroughPortal(s, Tables.Int(obj, "WORLD_POTAL_ID"), reply))
                s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)(reply == WorldMap_SM_Protocol.LOBBY_SM_REGION_WARP ? WorldMap_CM_Protocol.LOBBY_CM_MAP_DIRECTMOVE : WorldMap_CM_Protocol.FIELD_CM_ACTION_DIRECTMOVE)).U16((int)E_ERR_PACKET.ERR_WARP_NOTVALIDDEST));
        }

        /// <summary>A region warp to where a World_Portal row leads: its target's scene, at its END_POS; false without the row.</summary>
        static bool WarpThroughPortal(Session s, int portalIndex, WorldMap_SM_Protocol reply)
        {
            Dictionary<string, string> portal = Tables.Rows("World_Portal").FirstOrDefault(o => Tables.Int(o, "INDEX") == portalIndex);
            if (portal == null)
                return false;
            PlaceThroughPortal(s.Hero, portal);
            SendRegionWarp(s, reply, 0);
            return true;
        }

        /// <summary>The hero put where a World_Portal row leads: its target row's scene (the row's own without one), at the row's END_POS.</summary>
        static void PlaceThroughPortal(Hero h, Dictionary<string, string> portal)
        {
            Dictionary<string, string> arrival = Tables.Rows("World_Portal").FirstOrDefault(o => Tables.Int(o, "INDEX") == Tables.Int(portal, "TARGET_AREA")) ?? portal;
            Place p = h.Part<Place>();
            p.Scene = Tables.Int(arrival, "SCENE_NUM");
            p.Region = RegionOfScene(p.Scene);
            h.X = Float(portal, "END_POSX");
            h.Z = Float(portal, "END_POSZ");
        }

        // ---- Waypoints ----

        /// <summary>The waypoints of WayPoint a hero has reached: at first those of the town's scene (Scene_total NAME).</summary>
        public static HashSet<int> WayPoints(Hero h)
        {
            WayPointsReached reached = h.Part<WayPointsReached>();
            if (!reached.Started)
            {
                reached.Started = true;
                string town = Tables.Rows("Scene_total").Where(r => Tables.Int(r, "INDEX") == TownScene).Select(r => r["NAME"]).FirstOrDefault();
                foreach (Dictionary<string, string> row in Tables.Rows("WayPoint").Where(r => r.TryGetValue("SCENE_NAME", out string n) && n == town))
                    reached.Ids.Add(Tables.Int(row, "INDEX"));
            }
            return reached.Ids;
        }

        /// <summary>After a field's or lobby's entry: the waypoints the hero has reached (count, ids).</summary>
        static void SendWayPoints(Session s, WorldMap_SM_Protocol reply)
        {
            List<int> ids = WayPoints(s.Hero).ToList();
            s.Send(reply, w =>
            {
                w.U16(ids.Count);
                foreach (int id in ids)
                    w.U32((uint)id);
            });
        }

        // FIELD/LOBBY_CM_WAYPOINT_ARRIVE (index): the hero has reached a waypoint of WayPoint; it is kept and confirmed.
        static void WayPointArrive(Session s, PacketReader r, WorldMap_SM_Protocol reply)
        {
            if (s.Hero == null)
                return;
            int id = r.I32();
            if (!Tables.Rows("WayPoint").Any(o => Tables.Int(o, "INDEX") == id))
                return;
            WayPoints(s.Hero).Add(id);
            s.Send(reply, w => w.U32((uint)id));
        }

        // FIELD/LOBBY_CM_WAYPOINT_MOVE (index): a reached waypoint's move, a region warp to where its World_Portal row
        // (WORLD_POTAL_ID) leads.
        static void WayPointMove(Session s, PacketReader r, WorldMap_SM_Protocol reply)
        {
            if (s.Hero == null)
                return;
            int id = r.I32();
            Dictionary<string, string> row = Tables.Rows("WayPoint").FirstOrDefault(o => Tables.Int(o, "INDEX") == id);
            if (row == null || !WayPoints(s.Hero).Contains(id))
                return;
            WarpThroughPortal(s, Tables.Int(row, "WORLD_POTAL_ID"), reply);
        }

        // ---- Random bosses ----

        /// <summary>The spawn point (World_MapRP) of a Random_Boss_Region row's boss (BOSS_ID, a World_Monster), or null.</summary>
        static Dictionary<string, string> RandomBossSpawn(int index)
        {
            Dictionary<string, string> row = Tables.Rows("Random_Boss_Region").FirstOrDefault(o => Tables.Int(o, "INDEX") == index);
            return row == null ? null : Tables.Rows("World_MapRP").FirstOrDefault(o => Tables.Int(o, "MONSTERID") == Tables.Int(row, "BOSS_ID"));
        }

        /// <summary>At a field's entry: the random bosses that stand in this field (Random_Boss_Region rows whose boss spawns here) are told (FIELD_SM_MAP_RANDOMBOSS_INFO: the row).</summary>
        static void SendRandomBosses(Session s)
        {
            int scene = s.Hero.Part<Place>().Scene;
            foreach (Dictionary<string, string> row in Tables.Rows("Random_Boss_Region"))
            {
                int index = Tables.Int(row, "INDEX");
                if (Tables.Int(RandomBossSpawn(index), "WORLDMAP_SCENENUMBER") == scene)
                    s.Send(WorldMap_SM_Protocol.FIELD_SM_MAP_RANDOMBOSS_INFO, w => w.U32((uint)index));
            }
        }

        // FIELD_CM_RANDOMBOSS_MOVE / LOBBY_CM_MAP_RANDOMBOSS_MOVE (the Random_Boss_Region row): one move ticket (MaterialItem
        // 57001001) is spent and a region warp takes the hero to the boss's spawn point.
        static void RandomBossMove(Session s, PacketReader r, WorldMap_SM_Protocol reply)
        {
            if (s.Hero == null)
                return;
            Dictionary<string, string> spawn = RandomBossSpawn((int)r.U32());
            Bag bag = Items.BagOf(s.Hero);
            if (spawn == null || bag.Count(MoveTicket) < 1)
            {
                s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)(reply == WorldMap_SM_Protocol.LOBBY_SM_REGION_WARP ? WorldMap_CM_Protocol.LOBBY_CM_MAP_RANDOMBOSS_MOVE : WorldMap_CM_Protocol.FIELD_CM_RANDOMBOSS_MOVE)).U16((int)(spawn == null ? E_ERR_PACKET.ERR_RANDOMBOSS_NOTEXIST_TABLEDATA : E_ERR_PACKET.ERR_RANDOMBOSS_NOTENOUGH_ITEMCOUNT)));
                return;
            }
            int left = bag.AddCount(MoveTicket, -1);
            s.Send(InField(s) ? WorldMap_SM_Protocol.FIELD_SM_ITEM_COUNTCHANGED : WorldMap_SM_Protocol.LOBBY_SM_ITEM_COUNTCHANGED, w => w.U32(MoveTicket).I32(-1).U32((uint)left));
            Hero h = s.Hero;
            Place p = h.Part<Place>();
            p.Scene = Tables.Int(spawn, "WORLDMAP_SCENENUMBER");
            p.Region = RegionOfScene(p.Scene);
            h.X = Float(spawn, "RESPAWNX");
            h.Z = Float(spawn, "RESPAWNY");
            SendRegionWarp(s, reply, 0);
        }

        /// <summary>The move ticket (MaterialItem) that the random boss move spends.</summary>
        public const uint MoveTicket = 57001001;

        /// <summary>Back to the town's start, by a region warp (the town's region and position; World_FieldArea names the scene).</summary>
        public static void WarpToTown(Session s, WorldMap_SM_Protocol reply)
        {
            if (s.Hero == null)
                return;
            Hero h = s.Hero;
            Place p = h.Part<Place>();
            p.Region = TownRegion;
            p.Scene = TownScene;
            h.X = TownX;
            h.Z = TownZ;
            SendRegionWarp(s, reply, 0);
        }

        public static void SendRegionWarp(Session s, WorldMap_SM_Protocol reply, int warpType)
        {
            Hero h = s.Hero;
            Place p = h.Part<Place>();
            ExpectArrival(h);
            s.Send(reply, w => w.SockAddr(Server.Address, Server.PortOf(h.Account, Channel.World)).U32((uint)p.Region).F32(h.X).F32(h.Z).U16(warpType));
        }

        // ---- Channels ----

        /// <summary>After a lobby's entry: the channel the hero is on (LOBBY_SM_CHANNEL_NOTIFY), which the channel panel shows.</summary>
        public static void LobbyEntered(Session s)
        {
            s_LobbySessions[s] = (s.Hero.Part<Place>().Scene, s.Hero.Part<Place>().Channel);
            s.Send(WorldMap_SM_Protocol.LOBBY_SM_CHANNEL_NOTIFY, w => w.U32((uint)s.Hero.Part<Place>().Channel));
        }

        /// <summary>
        /// A lobby client checks out (a warp, a channel change, a return to the select screen) or goes: the other clients of
        /// the lobby and channel it entered lose its hero (LOBBY_SM_HERO_MAPLEAVE: its object id).
        /// </summary>
        public static void LeaveLobby(Session s)
        {
            if (!s_LobbySessions.Remove(s, out (int Scene, int Channel) at) || s.Hero == null)
                return;
            foreach (Session o in s_LobbySessions.Where(e => e.Value == at && e.Key.Hero != null && e.Key.Hero != s.Hero).Select(e => e.Key))
                o.Send(WorldMap_SM_Protocol.LOBBY_SM_HERO_MAPLEAVE, w => w.U32(ObjectId(s.Hero)));
        }

        /// <summary>The lobby's channels: CHANNELS of System_Variable, else three.</summary>
        static int ChannelCount()
        {
            Dictionary<string, string> row = Tables.Rows("System_Variable").FirstOrDefault(r => r.TryGetValue("NAME", out string n) && n == "LOBBY_CHANNEL_COUNT");
            return Tables.Int(row, "VALUE", 3);
        }

        // LOBBY_CM_CHANNEL_LIST (page): the channels, ten a page, each with its crowd (0 = quiet, by the heroes in it).
        static void ChannelList(Session s, PacketReader r)
        {
            int page = Math.Max(1, (int)r.U16());
            int count = ChannelCount();
            int pages = (count + 9) / 10;
            List<int> ids = Enumerable.Range(1, count).Skip((page - 1) * 10).Take(10).ToList();
            s.Send(WorldMap_SM_Protocol.LOBBY_SM_CHANNEL_LIST, w =>
            {
                w.U16(page).U16(pages).U16(ids.Count);
                foreach (int id in ids)
                {
                    int heroes = Server.Sessions(Channel.World).Count(o => o.Hero != null && !InField(o) && o.Hero.Part<Place>().Channel == id);
                    w.U32((uint)id).U8(Math.Min(3, heroes / 50));
                }
            });
        }

        // LOBBY_CM_CHANNEL_CHANGE (channel): result 0 and a region warp (type 0) into the same town on the new channel;
        // the client checks out and does not reconnect, so its check-out ends the connection: the town's reload joins
        // again and its check-in is answered with the lobby's entry on the new channel.
        static void ChannelChange(Session s, PacketReader r)
        {
            if (s.Hero == null)
                return;
            int id = (int)r.U32();
            Place p = s.Hero.Part<Place>();
            if (id < 1 || id > ChannelCount())
            {
                s.Send(WorldMap_SM_Protocol.LOBBY_SM_CHANNEL_CHANGE, w => w.U8(1));
                return;
            }
            p.Channel = id;
            p.ChannelChange = true;
            s.Send(WorldMap_SM_Protocol.LOBBY_SM_CHANNEL_CHANGE, w => w.U8(0));
            SendRegionWarp(s, WorldMap_SM_Protocol.LOBBY_SM_REGION_WARP, 0);
            s.Send(WorldMap_SM_Protocol.LOBBY_SM_CHANNEL_NOTIFY, w => w.U32((uint)p.Channel));
        }

        // ---- Other players ----

        // LOBBY_CM_MAP_HEROINFO / FIELD_CM_ZONE_HEROINFO (object id): the hero's object id, class and battle power (CSPACKET_OTHERHEROINFO).
        static void MapHeroInfo(Session s, PacketReader r, WorldMap_SM_Protocol reply)
        {
            uint id = r.U32();
            Hero other = State.Heroes.Values.FirstOrDefault(h => ObjectId(h) == id);
            if (other == null)
                return;
            s.Send(reply, w => w.U32(id).U32((uint)other.Class).I32(BattlePower(other)));
        }

        // CM_HERO_OTHER_HERO_INFO (nickname, class): the hero's detail (Receive_HeroOtherHeroInfo): his job step, guild, the
        // equipment of his current set and his worn costumes (the costume set, 7) with their show flags, his account's login
        // days, and whether the asking hero has him as a friend; his records (Dungeons.Progress): the highest story stage and
        // sealed memory stage cleared and the tower's highest floor cleared (0: none), his hero combat tier and his places on
        // the rank board's hero combat and battle power lists.
        static void OtherHeroInfo(Session s, PacketReader r)
        {
            string name = r.WFixed(34);
            Hero other = State.HeroByName(name);
            if (other == null)
                return;
            GuildMember member = other.Part<GuildMember>();
            Bag bag = Items.BagOf(other);
            List<EquipItem> worn = bag.Equips.Where(e => e.Set == bag.CurrentSet).ToList();
            List<EquipItem> costumes = bag.Equips.Where(e => e.Set == 7).ToList();
            Dungeons.Progress g = other.Part<Dungeons.Progress>();
            s.Send(WorldMap_SM_Protocol.SM_HERO_OTHER_HERO_INFO, w =>
            {
                w.WCounted(other.Name).U32((uint)other.Class).U32((uint)other.Level).U32((uint)BattlePower(other)).U8(other.Part<Growing>().JobStep);
                w.WCounted(member.Guild?.Name ?? "").U32((uint)(member.Guild == null ? 0 : member.Grade)).U32((uint)(member.Guild?.Mark ?? 0));
                w.U16(worn.Count);
                worn.ForEach(e => e.Write(w));
                w.U16(costumes.Count);
                costumes.ForEach(e => e.Write(w));
                for (int i = 0; i < 4; i++)
                    w.Bool(bag.CostumeShown.GetValueOrDefault(i));
                w.U32(g.Story.Where(e => e.Value > 0).Select(e => e.Key).DefaultIfEmpty().Max()).U32(g.TowerCleared).U32(g.Memory.Keys.DefaultIfEmpty().Max());
                w.U32((uint)g.Tier).U64((ulong)Ranking.ByCombat().IndexOf(other) + 1).U64((ulong)Ranking.Ranked(0).IndexOf(other) + 1);
                w.U32((uint)other.Account.Part<AttendanceState>().Normal);
                w.Bool(s.Hero != null && s.Hero.Part<Friends>().List.Contains(other));
            });
        }

        /// <summary>A plain battle power: the level's, a hundred a level.</summary>
        public static int BattlePower(Hero h)
        {
            return h.Level * 100;
        }

        // ---- Field ----

        /// <summary>
        /// A client that checked in to a field scene: its hero's load info, the zone's heroes, and its sector (the
        /// zone's other heroes and the monsters near it), in the order the field scene reads them.
        /// </summary>
        public static void EnterField(Session s)
        {
            Hero h = s.Hero;
            if (h == null)
                return;
            Place p = h.Part<Place>();
            FieldSessions[s] = (p.Scene, h);
            p.Seen.Clear();
            p.PaidRevivals = 0;
            if (p.Dead || p.Hp <= 0)
            {
                p.Dead = false;
                p.Hp = p.MaxHp;
            }
            Spawn(p.Scene);
            // The scene's monsters dead longer than their respawn time stand again, at full HP.
            foreach (FieldMonster m in Monsters.Values.Where(m => m.Scene == p.Scene && m.Dead && (DateTime.UtcNow - m.DiedAt).TotalSeconds >= m.Respawn))
                m.Hp = m.MaxHp;
            s.Send(WorldMap_SM_Protocol.FIELD_SM_ACCOUNT_CHECKIN, w => w.U16(0));
            s.Send(WorldMap_SM_Protocol.FIELD_SM_HERO_LOADINFO, w =>
            {
                HeroInfo(w, h);
                HeroDetail(w, h);
                Gacha.WriteBoxes(w, h);
            });
            SendZone(s);
            SendWayPoints(s, WorldMap_SM_Protocol.FIELD_SM_WAYPOINT_INFO);
            SendRandomBosses(s);
            SendGadgets(s);
            foreach (Session o in Neighbours(s))
            {
                o.Send(WorldMap_SM_Protocol.FIELD_SM_ZONE_NEWHERO, w => HeroInfo(w, h));
                o.Send(WorldMap_SM_Protocol.FIELD_SM_SECTOR_NEWOBJECT_HERO, w => ObjectInfo(w, h));
            }
            FieldEntered?.Invoke(s);
        }

        /// <summary>After a field's entry has been sent: what other areas push at the entry (Castle.cs: the occupation war's info).</summary>
        public static event Action<Session> FieldEntered;

        /// <summary>The zone's info (every hero of the zone, the entering one too: the client keeps each one's record, its own
        /// hero's for a rename, and spawns only the others), then the sector's other heroes and monsters.</summary>
        static void SendZone(Session s)
        {
            List<Hero> others = Neighbours(s).Select(o => o.Hero).ToList();
            List<Hero> zone = others.Prepend(s.Hero).ToList();
            s.Send(WorldMap_SM_Protocol.FIELD_SM_ZONE_INFO, w =>
            {
                w.U16(zone.Count);
                foreach (Hero o in zone)
                    HeroInfo(w, o);
                w.U16(0).U16(0);
            });
            Place p = s.Hero.Part<Place>();
            p.Seen.Clear();
            List<FieldMonster> near = Near(s.Hero).ToList();
            s.Send(WorldMap_SM_Protocol.FIELD_SM_SECTOR_NEWINFO, w =>
            {
                w.U16(others.Count);
                foreach (Hero o in others)
                    ObjectInfo(w, o);
                w.U16(near.Count);
                foreach (FieldMonster m in near)
                {
                    MonsterInfo(w, m);
                    p.Seen.Add(m.ObjectId);
                }
                w.U16(0).U16(0);
            });
        }

        static IEnumerable<FieldMonster> Near(Hero h)
        {
            Place p = h.Part<Place>();
            return Monsters.Values.Where(m => m.Scene == p.Scene && !m.Dead && Dist(h.X, h.Z, m.X, m.Z) <= SectorRange);
        }

        // FIELD_CM_MOVE_START / UPDATE_POSITION / MOVE_END / ADJUST_POSITION (pos, dir): the hero stands there; the
        // field's other clients see the move (objectID, pos, dir), and the hero's sector gains the monsters it came
        // near and loses those it left. A move that comes after a warp (its check-in announced; the hero still walking) moves no one.
        static void FieldMove(Session s, PacketReader r, WorldMap_SM_Protocol reply)
        {
            if (s.Hero == null || !InField(s) || Login.Expects(Channel.World, s.Hero.Account))
                return;
            Hero h = s.Hero;
            Place p = h.Part<Place>();
            h.X = r.F32();
            h.Z = r.F32();
            p.DirX = r.F32();
            p.DirZ = r.F32();
            foreach (Session o in Neighbours(s))
                o.Send(reply, w => w.U32(ObjectId(h)).F32(h.X).F32(h.Z).F32(p.DirX).F32(p.DirZ));
            UpdateSector(s);
        }

        public static void UpdateSector(Session s)
        {
            Place p = s.Hero.Part<Place>();
            HashSet<uint> near = new HashSet<uint>(Near(s.Hero).Select(m => m.ObjectId));
            foreach (uint id in near.Where(id => !p.Seen.Contains(id)).ToList())
            {
                p.Seen.Add(id);
                s.Send(WorldMap_SM_Protocol.FIELD_SM_SECTOR_NEWOBJECT_MONSTER, w => MonsterInfo(w, Monsters[id]));
            }
            foreach (uint id in p.Seen.Where(id => !near.Contains(id) && Monsters.TryGetValue(id, out FieldMonster m) && !m.Dead).ToList())
            {
                p.Seen.Remove(id);
                s.Send(WorldMap_SM_Protocol.FIELD_SM_SECTOR_REMOBJECT, w => w.U32(id));
            }
        }

        // ---- Field objects (gadgets) ----

        /// <summary>A field object of World_GimmickRP (its World_Gimmick row), and the hero using it.</summary>
        public sealed class Gadget
        {
            public uint ObjectId;
            public int Zen, GimmickId, Scene;
            public float X, Z;
            public int Count;
            public Hero User;
        }

        const uint GadgetObjectBase = 800000;
        public static readonly Dictionary<uint, Gadget> Gadgets = new Dictionary<uint, Gadget>();

        /// <summary>
        /// After a field's entry: the scene's field objects (one at each World_GimmickRP row of its scene, made on the first
        /// entry, with World_Gimmick's TOTAL_COUNT uses) near the hero, each a sector object (FIELD_SM_SECOTR_NEWOBJECT_GIMMICK:
        /// object, type, state idle, position, direction, owner, its row, its gimmick, gadget type 0, duration, uses left).
        /// </summary>
        static void SendGadgets(Session s)
        {
            Hero h = s.Hero;
            int scene = h.Part<Place>().Scene;
            foreach (Dictionary<string, string> rp in Tables.Rows("World_GimmickRP").Where(r => Tables.Int(r, "WORLDMAP_ID") == scene))
            {
                uint id = GadgetObjectBase + (uint)Tables.Int(rp, "INDEX");
                if (!Gadgets.ContainsKey(id))
                    Gadgets[id] = new Gadget
                    {
                        ObjectId = id, Zen = Tables.Int(rp, "INDEX"), GimmickId = Tables.Int(rp, "GIMMICK_ID"), Scene = scene,
                        X = Float(rp, "POSITION_X"), Z = Float(rp, "POSITION_Y"), Count = Tables.Int(GimmickRow(Tables.Int(rp, "GIMMICK_ID")), "TOTAL_COUNT", 1),
                    };
            }
            foreach (Gadget g in Gadgets.Values.Where(g => g.Scene == scene && g.Count > 0 && Dist(h.X, h.Z, g.X, g.Z) <= SectorRange))
                s.Send(WorldMap_SM_Protocol.FIELD_SM_SECOTR_NEWOBJECT_GIMMICK, w => w.U32(g.ObjectId).U8(3).U8(1).F32(g.X).F32(g.Z).F32(0f).F32(1f)
                    .U32(0).U32((uint)g.Zen).U16(g.GimmickId).U8(0).U32(0).U32((uint)g.Count));
        }

        static Dictionary<string, string> GimmickRow(int gimmickId)
        {
            return Tables.Rows("World_Gimmick").FirstOrDefault(r => Tables.Int(r, "GIMMICKID") == gimmickId);
        }

        /// <summary>The field object of a request (its object id), when it is in the hero's scene and has uses left.</summary>
        static Gadget GadgetOf(Session s, PacketReader r)
        {
            if (s.Hero == null || !InField(s))
                return null;
            return Gadgets.TryGetValue(r.U32(), out Gadget g) && g.Scene == s.Hero.Part<Place>().Scene && g.Count > 0 ? g : null;
        }

        // FIELD_CM_USEOBJECT_READY (object): the hero starts to use the object, shown to the field with its hold time
        // (World_Gimmick HOLDTIME, ms); one in use by another hero, or used up, is refused (the gadget error).
        static void UseObjectReady(Session s, PacketReader r)
        {
            Gadget g = GadgetOf(s, r);
            if (g == null || (g.User != null && g.User != s.Hero))
            {
                s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)WorldMap_CM_Protocol.FIELD_CM_USEOBJECT_READY).U16((int)E_ERR_PACKET.ERR_USE_OBJECT_ALREADY_USE_OTHER_USER));
                return;
            }
            g.User = s.Hero;
            ulong hold = (ulong)Tables.Int(GimmickRow(g.GimmickId), "HOLDTIME");
            foreach (Session o in new[] { s }.Concat(Neighbours(s)))
                o.Send(WorldMap_SM_Protocol.FIELD_SM_USEOBJECT_READY, w => w.U32(ObjectId(s.Hero)).U32(g.ObjectId).U64(hold));
        }

        // FIELD_CM_USEOBJECT (object): the use done: one use fewer (SM_GIMMICK_COUNT_CHANGED), shown to the field
        // (FIELD_SM_USEOBJECT: hero, object), and its reward to the hero (World_Gimmick's REWARD_ITEM, REWARD_COUNT into
        // the bag, REWARD_EXP: FIELD_SM_HERO_REWARD_COLLECT: hero, object, EXP, total EXP, level, the items), which the
        // field's drop panel shows.
        static void UseObject(Session s, PacketReader r)
        {
            Gadget g = GadgetOf(s, r);
            if (g == null || g.User != s.Hero)
            {
                s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)WorldMap_CM_Protocol.FIELD_CM_USEOBJECT).U16((int)E_ERR_PACKET.ERR_USE_OBJECT_ALREADY_USE_OTHER_USER));
                return;
            }
            Hero h = s.Hero;
            g.User = null;
            g.Count--;
            Dictionary<string, string> row = GimmickRow(g.GimmickId);
            uint item = (uint)Tables.Int(row, "REWARD_ITEM");
            int count = Tables.Int(row, "REWARD_COUNT"), exp = Tables.Int(row, "REWARD_EXP");
            h.Exp += exp;
            if (item > 0)
                Items.BagOf(h).AddCount(item, count);
            foreach (Session o in new[] { s }.Concat(Neighbours(s)))
            {
                o.Send(WorldMap_SM_Protocol.SM_GIMMICK_COUNT_CHANGED, w => w.U32(g.ObjectId).U32((uint)g.Count));
                o.Send(WorldMap_SM_Protocol.FIELD_SM_USEOBJECT, w => w.U32(ObjectId(h)).U32(g.ObjectId));
            }
            s.Send(WorldMap_SM_Protocol.FIELD_SM_HERO_REWARD_COLLECT, w =>
            {
                w.U32(ObjectId(h)).U32(g.ObjectId).U64((ulong)exp).U64((ulong)h.Exp).U16(h.Level);
                if (item > 0)
                    w.U16(1).U32(item).U16(count);
                else
                    w.U16(0);
            });
        }

        // CM_USEOBJECT_CANCEL (object): the hero stops using the object, which is free again (SM_USEOBJECT_CANCEL: hero, object).
        static void UseObjectCancel(Session s, PacketReader r)
        {
            Gadget g = GadgetOf(s, r);
            if (g == null || g.User != s.Hero)
                return;
            g.User = null;
            s.Send(WorldMap_SM_Protocol.SM_USEOBJECT_CANCEL, w => w.U32(ObjectId(s.Hero)).U32(g.ObjectId));
        }

        static void LeaveField(Session s)
        {
            // The hero and scene it entered: a check-out has already let go of its hero, a warp moved its place.
            if (!FieldSessions.Remove(s, out (int Scene, Hero Hero) at))
                return;
            foreach (Session o in FieldSessions.Where(e => e.Value.Scene == at.Scene && e.Key.Hero != null && e.Key.Hero != at.Hero).Select(e => e.Key))
                o.Send(WorldMap_SM_Protocol.FIELD_SM_SECTOR_REMOBJECT, w => w.U32(ObjectId(at.Hero)));
        }

        /// <summary>The monsters of a field scene: one at each spawn point of World_MapRP (monster, position) for the scene; its HP, attack, EXP, gold and drop from its World_Monster row (columns the client does not read).</summary>
        public static void Spawn(int scene)
        {
            if (!s_SpawnedScenes.Add(scene))
                return;
            foreach (Dictionary<string, string> rp in Tables.Rows("World_MapRP").Where(r => Tables.Int(r, "WORLDMAP_SCENENUMBER") == scene))
            {
                int zen = Tables.Int(rp, "INDEX");
                int monsterId = Tables.Int(rp, "MONSTERID");
                Dictionary<string, string> monster = MonsterRow(monsterId);
                int hp = Math.Max(1, Tables.Int(monster, "HP", 100));
                FieldMonster m = new FieldMonster
                {
                    ObjectId = MonsterObjectBase + (uint)zen,
                    Zen = zen,
                    MonsterId = monsterId,
                    Scene = scene,
                    X = Float(rp, "RESPAWNX"),
                    Z = Float(rp, "RESPAWNY"),
                    Hp = hp,
                    MaxHp = hp,
                    Attack = Tables.Int(monster, "ATTACK"),
                    Exp = Tables.Int(monster, "EXP"),
                    Gold = Tables.Int(monster, "GOLD"),
                    Respawn = Tables.Int(rp, "RESPAWNTIME"),
                };
                Monsters[m.ObjectId] = m;
            }
        }

        public static Dictionary<string, string> MonsterRow(int monsterId)
        {
            return Tables.Rows("World_Monster").FirstOrDefault(r => Tables.Int(r, "INDEX") == monsterId);
        }

        public static int RegionOfScene(int scene)
        {
            Dictionary<string, string> row = Tables.Rows("Scene_total").FirstOrDefault(r => Tables.Int(r, "INDEX") == scene);
            return Tables.Int(row, "REGION", TownRegion);
        }

        /// <summary>Whether a scene of Scene_total is a field (TYPE 5), which the client enters with a field check-in.</summary>
        public static bool IsFieldScene(int scene)
        {
            Dictionary<string, string> row = Tables.Rows("Scene_total").FirstOrDefault(r => Tables.Int(r, "INDEX") == scene);
            return Tables.Int(row, "TYPE") == 5 || Tables.Int(row, "TYPE") == 8; // a field, or a dungeon (DUNGEON: the party dungeon)
        }

        // ---- Records ----

        /// <summary>CSPACKET_HEROINFO: 192 bytes.</summary>
        public static void HeroInfo(PacketWriter w, Hero h)
        {
            Place p = h.Part<Place>();
            w.U32(ObjectId(h)).WFixed(h.Name, 34).U32((uint)h.Class).U32((uint)p.Hp).U32((uint)p.MaxHp);
            GuildFields(w, h);
            w.U8(0).U8(p.Dead ? 1 : 0).U8(p.PkMode).U8(0).U16(h.Level);
            w.Zeros(16).U8(0);
            List<int> skills = SelectSkills(h);
            for (int i = 0; i < 3; i++)
                w.U16(i < skills.Count ? skills[i] : 0);
            w.F32(h.X).F32(h.Z).F32(p.DirX).F32(p.DirZ).F32(MoveSpeed(h)).F32(1f);
            w.U32(h.Part<Growing>().Title).U32(Vehicles.ChosenId(h)).U8(Vehicles.RidingFlag(h)).U8(h.Part<Growing>().JobStep).Zeros(16).Zeros(4);
        }

        /// <summary>A hero record's guild: its name (50 bytes), mark, the hero's grade, the castle the guild holds.</summary>
        public static PacketWriter GuildFields(PacketWriter w, Hero h)
        {
            GuildMember member = h.Part<GuildMember>();
            return w.WFixed(member.Guild?.Name ?? "", 50).U32((uint)(member.Guild?.Mark ?? 0)).U8(member.Guild == null ? 0 : member.Grade).U32(Castle.HeldBy(member.Guild));
        }

        /// <summary>CSPACKET_HEROINFO_DETAIL: 107 bytes.</summary>
        static void HeroDetail(PacketWriter w, Hero h)
        {
            GachaBoxes boxes = Gacha.Of(h);
            w.Bytes(boxes.Beads).U16(boxes.Slots).U32(0);
            w.U64((ulong)Goods(h, WealthType.Crystal)).U64((ulong)Goods(h, WealthType.Cash)).U32((uint)Goods(h, WealthType.PKGold));
            w.I64(boxes.NextFree).U32((uint)Goods(h, WealthType.PKPoint)).U64((ulong)Goods(h, WealthType.MinePoint)).I32(BattlePower(h));
            w.U16(h.Part<Bag>().Slots).U8(h.Part<Bag>().CurrentSet).U64((ulong)h.Exp).U64(0).U64(0).U64(0).U64((ulong)Goods(h, WealthType.Gold)).U8(Tutorial.Step(h)).U64((ulong)Goods(h, WealthType.Mileage));
        }

        /// <summary>CSPACKET_OBJINFO_HERO: 43 bytes.</summary>
        static void ObjectInfo(PacketWriter w, Hero h)
        {
            Place p = h.Part<Place>();
            w.U32(ObjectId(h)).U8(1).U8(p.Dead ? 1 : 0).F32(h.X).F32(h.Z).F32(p.DirX).F32(p.DirZ);
            w.U32((uint)p.Hp).U32((uint)p.MaxHp).F32(MoveSpeed(h)).F32(1f).U32(h.Part<Growing>().Title).U8(0);
        }

        /// <summary>CSPACKET_OBJINFO_MONSTER: 58 bytes.</summary>
        static void MonsterInfo(PacketWriter w, FieldMonster m)
        {
            w.U32(m.ObjectId).U8(2).U8(0).F32(m.X).F32(m.Z).F32(0f).F32(1f).U32((uint)m.Zen);
            w.U32((uint)m.Hp).U32((uint)m.MaxHp).U32(0).U32(0).F32(m.X).F32(m.Z).F32(1f).F32(1f);
        }

        /// <summary>The hero's skills in its three slots: its class's skills of BaseInfo_Character_SkillList that its level has unlocked, by their index.</summary>
        public static List<int> SelectSkills(Hero h)
        {
            return Tables.Rows("BaseInfo_Character_SkillList")
                .Where(r => Tables.Int(r, "JOB_ID") == h.Class && Tables.Int(r, "UNLOCK_LEVEL") <= h.Level)
                .OrderBy(r => Tables.Int(r, "SKILL_INDEX")).Select(r => Tables.Int(r, "SKILL_ID")).Take(3).ToList();
        }

        static long Goods(Hero h, WealthType type)
        {
            return h.Goods.TryGetValue((int)type, out long v) ? v : 0;
        }

        /// <summary>The class's move speed (BaseInfo_Character, BASE_MOVE_SPEED), else 5.</summary>
        static float MoveSpeed(Hero h)
        {
            Dictionary<string, string> row = Tables.Rows("BaseInfo_Character").FirstOrDefault(r => r.TryGetValue("C0", out string id) && id == h.Class.ToString());
            float speed = row != null ? Float(row, "C13") : 0f;
            return speed > 0f ? speed : 5f;
        }

        public static float Float(Dictionary<string, string> row, string column)
        {
            return row != null && row.TryGetValue(column, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : 0f;
        }

        public static float Dist(float x1, float z1, float x2, float z2)
        {
            return (float)Math.Sqrt((x1 - x2) * (x1 - x2) + (z1 - z2) * (z1 - z2));
        }
    }
}
