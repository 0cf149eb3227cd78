// Stand-in for the game server's mounts (vehicles): the hero's mounts, summon (BaseInfo_Vehicle's unlock item is taken), the chosen mount, level up (LevelUpInfo_Vehicle's item of the level is taken), upgrade at the level limit (the row's upgrade item is taken; the mount becomes its next grade), and getting on and off the chosen mount, which the hero's neighbours see too.
using System.Collections.Generic;
using System.Linq;
using MMO;

namespace GameServer
{
    /// <summary>A hero's mount: its record (dbIndex), BaseInfo_Vehicle row and level.</summary>
    public sealed class Mount
    {
        public ulong Index;
        public uint Id;
        public int Level = 1;
    }

    /// <summary>A hero's mounts, the chosen one (ridden by the riding button) and whether the hero rides it.</summary>
    public sealed class Mounts
    {
        public readonly List<Mount> List = new List<Mount>();
        public ulong Chosen;
        public bool Riding;

        public Mount Of(ulong index)
        {
            return List.FirstOrDefault(m => m.Index == index);
        }
    }

    public sealed class Vehicles : IArea
    {
        public void Register(Router router)
        {
            router.On(WorldMap_CM_Protocol.CM_VEHICLE_INFO, (s, r) =>
            {
                Mounts mounts = s.Hero.Part<Mounts>();
                s.Send(WorldMap_SM_Protocol.SM_VEHICLE_INFO, w =>
                {
                    w.U16(mounts.List.Count);
                    foreach (Mount m in mounts.List)
                        Write(w, mounts, m);
                });
            });
            router.On(WorldMap_CM_Protocol.CM_VEHICLE_SUMMON, Summon);
            router.On(WorldMap_CM_Protocol.CM_VEHICLE_CHANGE, Change);
            router.On(WorldMap_CM_Protocol.CM_VEHICLE_LEVELUP, LevelUp);
            router.On(WorldMap_CM_Protocol.CM_VEHICLE_UPGRADE, Upgrade);
            router.On(WorldMap_CM_Protocol.CM_VEHICLE_GETON, (s, r) => GetOn(s));
            router.On(WorldMap_CM_Protocol.CM_VEHICLE_GETOFF, (s, r) => GetOff(s));
        }

        /// <summary>The hero records' mount fields: the chosen mount's table id (0: none) and whether the hero rides it.</summary>
        public static uint ChosenId(Hero h)
        {
            Mounts mounts = h.Part<Mounts>();
            Mount m = mounts.Of(mounts.Chosen);
            return m != null ? m.Id : 0;
        }

        public static int RidingFlag(Hero h)
        {
            return h.Part<Mounts>().Riding ? 1 : 0;
        }

        /// <summary>CSPACKET_VEHICLE: dbIndex, table id, level, equip (1: the chosen mount), two equipment ids (none).</summary>
        static void Write(PacketWriter w, Mounts mounts, Mount m)
        {
            w.U64(m.Index).U32(m.Id).U16(m.Level).U8(mounts.Chosen == m.Index ? 1 : 0).U64(0).U64(0);
        }

        static Dictionary<string, string> Row(uint id)
        {
            return Tables.Rows("BaseInfo_Vehicle").FirstOrDefault(x => Tables.Int(x, "INDEX") == (int)id);
        }

        static Dictionary<string, string> LevelRow(uint id, int level)
        {
            return Tables.Rows("LevelUpInfo_Vehicle").FirstOrDefault(x => Tables.Int(x, "ID") == (int)id && Tables.Int(x, "LEVEL") == level);
        }

        static void Error(Session s, WorldMap_CM_Protocol request, E_ERR_PACKET code)
        {
            s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)request).U16((int)code));
        }

        /// <summary>Takes count of a stacked item from the bag (and tells the client), or false when the bag holds fewer.</summary>
        static bool Pay(Session s, int itemId, int count)
        {
            Bag bag = Items.BagOf(s.Hero);
            if (bag.Count((uint)itemId) < count)
                return false;
            if (count > 0)
                Items.SendCountChanged(s, (uint)itemId, -count, bag.AddCount((uint)itemId, -count));
            return true;
        }

        // CM_VEHICLE_SUMMON (a BaseInfo_Vehicle id): a new mount of that row at level 1, for the row's unlock item; the
        // first mount is the chosen one.
        static void Summon(Session s, PacketReader r)
        {
            uint id = r.U32();
            Mounts mounts = s.Hero.Part<Mounts>();
            Dictionary<string, string> row = Row(id);
            if (row == null)
            {
                Error(s, WorldMap_CM_Protocol.CM_VEHICLE_SUMMON, E_ERR_PACKET.ERR_VEHICLE_NOT_EXISTS_TABLE_DATA);
                return;
            }
            int group = Tables.Int(row, "GROUP_ID");
            if (mounts.List.Any(m => Tables.Int(Row(m.Id), "GROUP_ID") == group))
            {
                Error(s, WorldMap_CM_Protocol.CM_VEHICLE_SUMMON, E_ERR_PACKET.ERR_VEHICLE_HAVE_SAME_VEHICLE);
                return;
            }
            if (s.Hero.Level < Tables.Int(row, "UNLOCK_LEVEL"))
            {
                Error(s, WorldMap_CM_Protocol.CM_VEHICLE_SUMMON, E_ERR_PACKET.ERR_VEHICLE_NOTENOUGH_LEVEL);
                return;
            }
            if (!Pay(s, Tables.Int(row, "UNLOCK_ITEM"), Tables.Int(row, "UNLOCK_ITEM_COUNT")))
            {
                Error(s, WorldMap_CM_Protocol.CM_VEHICLE_SUMMON, E_ERR_PACKET.ERR_VEHICLE_NOTENOUGH_MATERIALITEM);
                return;
            }
            Mount mount = new Mount { Index = (ulong)State.NextId(), Id = id };
            mounts.List.Add(mount);
            if (mounts.Chosen == 0)
                mounts.Chosen = mount.Index;
            s.Send(WorldMap_SM_Protocol.SM_VEHICLE_SUMMON, w => Write(w, mounts, mount));
        }

        // CM_VEHICLE_CHANGE (a mount's dbIndex): that mount becomes the chosen one; asked for the chosen one, none is
        // chosen (the reply's index 0 matches no mount). A hero riding gets off first.
        static void Change(Session s, PacketReader r)
        {
            ulong index = r.U64();
            Mounts mounts = s.Hero.Part<Mounts>();
            if (mounts.Of(index) == null)
            {
                Error(s, WorldMap_CM_Protocol.CM_VEHICLE_CHANGE, E_ERR_PACKET.ERR_VEHICLE_NOT_EXISTS);
                return;
            }
            if (mounts.Riding)
                GetOff(s);
            mounts.Chosen = mounts.Chosen == index ? 0 : index;
            s.Send(WorldMap_SM_Protocol.SM_VEHICLE_CHANGE, w => w.U64(mounts.Chosen));
        }

        // CM_VEHICLE_LEVELUP (a mount's dbIndex): one level up to the row's level limit, for LevelUpInfo_Vehicle's item
        // of the mount's level.
        static void LevelUp(Session s, PacketReader r)
        {
            Mounts mounts = s.Hero.Part<Mounts>();
            Mount mount = mounts.Of(r.U64());
            if (mount == null)
            {
                Error(s, WorldMap_CM_Protocol.CM_VEHICLE_LEVELUP, E_ERR_PACKET.ERR_VEHICLE_NOT_EXISTS);
                return;
            }
            Dictionary<string, string> level = LevelRow(mount.Id, mount.Level);
            if (mount.Level >= Tables.Int(Row(mount.Id), "LEVEL_LIMITE") || level == null || LevelRow(mount.Id, mount.Level + 1) == null)
            {
                Error(s, WorldMap_CM_Protocol.CM_VEHICLE_LEVELUP, E_ERR_PACKET.ERR_VEHICLE_ALREADY_MAX_LEVEL);
                return;
            }
            if (!Pay(s, Tables.Int(level, "LEVELUP_ITEM_ID"), Tables.Int(level, "LEVELUP_ITEM_COUNT")))
            {
                Error(s, WorldMap_CM_Protocol.CM_VEHICLE_LEVELUP, E_ERR_PACKET.ERR_VEHICLE_NOTENOUGH_MATERIALITEM);
                return;
            }
            mount.Level++;
            s.Send(WorldMap_SM_Protocol.SM_VEHICLE_LEVELUP, w => Write(w, mounts, mount));
        }

        // CM_VEHICLE_UPGRADE (a mount's dbIndex): at its level limit, the mount becomes the row's next grade (its level
        // kept), for the row's upgrade item.
        static void Upgrade(Session s, PacketReader r)
        {
            Mounts mounts = s.Hero.Part<Mounts>();
            Mount mount = mounts.Of(r.U64());
            if (mount == null)
            {
                Error(s, WorldMap_CM_Protocol.CM_VEHICLE_UPGRADE, E_ERR_PACKET.ERR_VEHICLE_NOT_EXISTS);
                return;
            }
            Dictionary<string, string> row = Row(mount.Id);
            uint next = (uint)Tables.Int(row, "NEXT_GRADE_ID");
            if (mount.Level < Tables.Int(row, "LEVEL_LIMITE") || Row(next) == null)
            {
                Error(s, WorldMap_CM_Protocol.CM_VEHICLE_UPGRADE, E_ERR_PACKET.ERR_VEHICLE_CANT_BE_MAX_LEVEL);
                return;
            }
            if (!Pay(s, Tables.Int(row, "UPGRADE_ITEM_ID"), Tables.Int(row, "UPGRADE_ITEM_COUNT")))
            {
                Error(s, WorldMap_CM_Protocol.CM_VEHICLE_UPGRADE, E_ERR_PACKET.ERR_VEHICLE_NOTENOUGH_MATERIALITEM);
                return;
            }
            mount.Id = next;
            s.Send(WorldMap_SM_Protocol.SM_VEHICLE_UPGRADE, w => Write(w, mounts, mount));
        }

        // CM_VEHICLE_GETON: the hero rides its chosen mount (SM_VEHICLE_GETON: object id, mount id), to it and its
        // neighbours.
        static void GetOn(Session s)
        {
            Mounts mounts = s.Hero.Part<Mounts>();
            Mount mount = mounts.Of(mounts.Chosen);
            if (mount == null)
            {
                Error(s, WorldMap_CM_Protocol.CM_VEHICLE_GETON, E_ERR_PACKET.ERR_VEHICLE_NOT_EXISTS_SELECTED);
                return;
            }
            if (mounts.Riding)
            {
                Error(s, WorldMap_CM_Protocol.CM_VEHICLE_GETON, E_ERR_PACKET.ERR_VEHICLE_ALREADY_GETON);
                return;
            }
            mounts.Riding = true;
            uint objectId = World.ObjectId(s.Hero);
            foreach (Session o in World.Neighbours(s).Prepend(s))
                o.Send(WorldMap_SM_Protocol.SM_VEHICLE_GETON, w => w.U32(objectId).U32(mount.Id));
        }

        // CM_VEHICLE_GETOFF: the hero gets off (SM_VEHICLE_GETOFF: object id), to it and its neighbours.
        static void GetOff(Session s)
        {
            Mounts mounts = s.Hero.Part<Mounts>();
            if (!mounts.Riding)
            {
                Error(s, WorldMap_CM_Protocol.CM_VEHICLE_GETOFF, E_ERR_PACKET.ERR_VEHICLE_GET_ON_VEHICLE);
                return;
            }
            mounts.Riding = false;
            uint objectId = World.ObjectId(s.Hero);
            foreach (Session o in World.Neighbours(s).Prepend(s))
                o.Send(WorldMap_SM_Protocol.SM_VEHICLE_GETOFF, w => w.U32(objectId));
        }
    }
}
