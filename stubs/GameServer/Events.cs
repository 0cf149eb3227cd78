// Stand-in for the game server's events: the hot-time buffs, event buttons and event board it pushes at login (a login event whose missions a hero claims, a server-kill event counting the run's field kills, a roulette), coupons; replies built from the request, the per-run state and a small operator set-up kept here.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using MMO;

namespace GameServer
{
    /// <summary>The coupon codes an account has used.</summary>
    public sealed class CouponState
    {
        public readonly HashSet<string> Used = new HashSet<string>();
    }

    /// <summary>The hero's claimed event missions (event id, mission id).</summary>
    public sealed class EventState
    {
        public readonly HashSet<(uint Event, uint Mission)> Claimed = new HashSet<(uint Event, uint Mission)>();
    }

    public sealed class Events : IArea
    {
        /// <summary>One mission of the event board (CSPACKET_TABLE_EVENT_COMMON_INFO): its condition count, its goods reward, its text keys.</summary>
        sealed class Mission
        {
            public uint Event, Id, Count, Goods, Amount;
            public string Condition;
        }

        // The event board's events (eEventBoardType): a login event (1060) whose missions count the account's login days,
        // a server-kill event (1040) counting the monsters the run's heroes kill in the field, and a roulette (1100: its
        // wheel and point exchange are the rows of Event_Roulette_kr).
        const uint LoginEvent = 1, ServerKillEvent = 2, RouletteEvent = 3;
        static readonly (uint Id, uint Type, string Title)[] s_Events = { (LoginEvent, 1060, "EVENT_LOGIN_TITLE"), (ServerKillEvent, 1040, "EVENT_SERVERKILL_TITLE"), (RouletteEvent, 1100, "EVENT_ROULETTE_TITLE") };

        /// <summary>The roulette's spins of this run: the n-th spin of a group stops on its rows' (n mod rows)-th.</summary>
        static int s_Spins;
        static readonly Mission[] s_Missions =
        {
            new Mission { Event = LoginEvent, Id = 1, Count = 1, Goods = (uint)WealthType.Gold, Amount = 1000, Condition = "EVENT_LOGIN_DAYS" },
            new Mission { Event = LoginEvent, Id = 2, Count = 3, Goods = (uint)WealthType.Crystal, Amount = 100, Condition = "EVENT_LOGIN_DAYS" },
            new Mission { Event = ServerKillEvent, Id = 1, Count = 1, Goods = (uint)WealthType.Gold, Amount = 500, Condition = "EVENT_SERVERKILL_COUNT" },
            new Mission { Event = ServerKillEvent, Id = 2, Count = 100, Goods = (uint)WealthType.Gold, Amount = 5000, Condition = "EVENT_SERVERKILL_COUNT" },
        };

        /// <summary>The field kills of this run, and the hero whose kill reached each server-kill mission.</summary>
        static uint s_Kills;
        static readonly Dictionary<uint, string> s_KillMissionHeroes = new Dictionary<uint, string>();

        /// <summary>The stand-in's one hot time: from the server's start for an hour, EXP and gold each 100 percent more.</summary>
        static readonly DateTime s_HotTimeStart = DateTime.UtcNow;

        /// <summary>The stand-in's event buttons (eventindex from 1, on or off, the page they open): the two surveys, on this machine.</summary>
        static readonly (int Index, bool Active, string Url)[] s_Buttons =
        {
            (1, true, "http://" + Server.Address + ":" + Server.PatchPort + "/survey"),
            (2, true, "http://" + Server.Address + ":" + Server.PatchPort + "/survey2"),
        };

        public void Register(Router router)
        {
            router.On(WorldMap_CM_Protocol.CM_COUPON_USE, Coupon);
            router.On(WorldMap_CM_Protocol.CM_EVENT_SERVERKILL_INFO, (s, r) => SendServerKill(s, r.U32()));
            router.On(WorldMap_CM_Protocol.CM_EVENT_COMPLETE, Complete);
            router.On(WorldMap_CM_Protocol.CM_EVENT_ROULETTE_PLAY, Spin);
            router.On(WorldMap_CM_Protocol.CM_EVENT_ROULETTE_POINT_BUYITEM, Exchange);
        }

        // Request_Event_Roulette_Play: the wheel's group id. The spin costs the group's first row's price (its condition
        // goods and count, as the client prices it); the wheel stops on the group's row of the run's spin counter, whose
        // item goes to the bag and whose points (mileage) are added; the reply names the row and the final points.
        static void Spin(Session s, PacketReader r)
        {
            uint group = r.U32();
            List<Dictionary<string, string>> rows = Tables.Rows("Event_Roulette_kr").Where(x => Tables.Int(x, "C1") == (int)group).ToList();
            E_ERR_PACKET refusal = rows.Count == 0 ? E_ERR_PACKET.ERR_EVENT_NOT_FOUND_TABLE_DATA
                : Items.GoodsOf(s.Hero, Tables.Int(rows[0], "C5")) < Tables.Int(rows[0], "C6") ? E_ERR_PACKET.ERR_EVENT_NOT_ENOUGH_CONDITION : 0;
            if (refusal != 0)
            {
                s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)WorldMap_CM_Protocol.CM_EVENT_ROULETTE_PLAY).U16((int)refusal));
                return;
            }
            Items.AddGoods(s.Hero, Tables.Int(rows[0], "C5"), -Tables.Int(rows[0], "C6"));
            Items.SendGoods(s, Tables.Int(rows[0], "C5"));
            Dictionary<string, string> row = rows[s_Spins++ % rows.Count];
            GiveItem(s, row);
            int points = Tables.Int(row, "C11");
            if (points != 0)
                Items.AddGoods(s.Hero, points, Tables.Int(row, "C12"));
            ulong mileage = (ulong)Items.GoodsOf(s.Hero, (int)WealthType.Mileage);
            s.Send(WorldMap_SM_Protocol.SM_EVENT_ROULETTE_PLAY, w => w.U32((uint)Tables.Int(row, "C0")).U64(mileage));
        }

        // Request_Event_Roulette_Point_BuyItem: an exchange row's id. Its price in points (its condition goods and count) is
        // taken and its item given; the points' total goes before the reply, which the client's label then reads.
        static void Exchange(Session s, PacketReader r)
        {
            uint id = r.U32();
            Dictionary<string, string> row = Tables.Rows("Event_Roulette_kr").FirstOrDefault(x => Tables.Int(x, "C0") == (int)id);
            E_ERR_PACKET refusal = row == null ? E_ERR_PACKET.ERR_EVENT_NOT_FOUND_TABLE_DATA
                : Items.GoodsOf(s.Hero, Tables.Int(row, "C5")) < Tables.Int(row, "C6") ? E_ERR_PACKET.ERR_EVENT_NOT_ENOUGH_CONDITION : 0;
            if (refusal != 0)
            {
                s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)WorldMap_CM_Protocol.CM_EVENT_ROULETTE_POINT_BUYITEM).U16((int)refusal));
                return;
            }
            Items.AddGoods(s.Hero, Tables.Int(row, "C5"), -Tables.Int(row, "C6"));
            Items.SendGoods(s, Tables.Int(row, "C5"));
            GiveItem(s, row);
            s.Send(WorldMap_SM_Protocol.SM_EVENT_ROULETTE_POINT_BUYITEM, w => w.U32(id));
        }

        // A roulette row's item (C9) and amount (C10) into the hero's bag.
        static void GiveItem(Session s, Dictionary<string, string> row)
        {
            uint item = (uint)Tables.Int(row, "C9");
            int count = Tables.Int(row, "C10");
            Items.SendCountChanged(s, item, count, Items.BagOf(s.Hero).AddCount(item, count));
        }

        /// <summary>A monster killed in the field (Combat.cs): the server-kill event counts it; the hero whose kill reaches a mission's count is named on it and given its reward.</summary>
        public static void MonsterKilled(Session s)
        {
            s_Kills++;
            foreach (Mission m in s_Missions.Where(m => m.Event == ServerKillEvent && m.Count == s_Kills && s.Hero != null))
            {
                s_KillMissionHeroes[m.Id] = s.Hero.Name;
                Give(s, m);
            }
        }

        static void Give(Session s, Mission m)
        {
            s.Hero.Goods.TryGetValue((int)m.Goods, out long have);
            s.Hero.Goods[(int)m.Goods] = have + m.Amount;
            s.Send(WorldMap_SM_Protocol.SM_HERO_WEALTH_INFO, w => w.U32(m.Goods).U64((ulong)(have + m.Amount)));
        }

        // The login event's missions for the hero: the account's login days (Quests.cs's attendance) against each count.
        static void SendEventInfo(Session s)
        {
            int days = s.Hero.Account.Part<AttendanceState>().Normal;
            EventState e = s.Hero.Part<EventState>();
            List<Mission> login = s_Missions.Where(m => m.Event == LoginEvent).ToList();
            s.Send(WorldMap_SM_Protocol.SM_EVENT_INFO, w =>
            {
                w.U16(0).U16(0).U16(login.Count);
                foreach (Mission m in login)
                    w.U32(m.Event).U32(m.Id).U32((uint)Math.Min(days, (int)m.Count)).Bool(e.Claimed.Contains((m.Event, m.Id)));
            });
        }

        // The event table (SM_EVENT_TABLE_INFO): its body zlib-compressed, as Receive_Event_TableInfo inflates it; each record
        // behind its byte size; texts as a UInt16 character count and the characters with their closing NUL.
        static void SendTable(Session s)
        {
            ulong start = (ulong)new DateTimeOffset(s_HotTimeStart.AddDays(-1)).ToUnixTimeSeconds();
            ulong end = (ulong)new DateTimeOffset(s_HotTimeStart.AddDays(30)).ToUnixTimeSeconds();
            PacketWriter table = new PacketWriter();
            table.U16(s_Events.Length);
            foreach ((uint id, uint type, string title) in s_Events)
                Record(table, w => w.U32(id).U32(id).U64(start).U64(end).U32(1).U32(type).U32(id).WCounted("\0").WCounted(title + "\0"));
            table.U16(0).U16(0).U16(0).U16(s_Missions.Length);
            foreach (Mission m in s_Missions)
            {
                string title = s_Events.First(e => e.Id == m.Event).Title;
                Record(table, w => w.U32(m.Event).U32(m.Id).WCounted(title + "\0").WCounted(title + "\0").WCounted(title + "_DESC\0")
                    .U32(0).U32(0).U32(m.Count).WCounted(m.Condition + "\0")
                    .U16(1).U8((int)RewardType.GOODS).U32(m.Goods).U32(m.Amount)
                    .WCounted("\0").WCounted("\0").WCounted("\0").WCounted(title + "\0"));
            }
            byte[] body = Body(table);
            MemoryStream packed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true))
                z.Write(body, 0, body.Length);
            s.Send(WorldMap_SM_Protocol.SM_EVENT_TABLE_INFO, w => w.Bytes(packed.ToArray()));
        }

        static void Record(PacketWriter table, Action<PacketWriter> record)
        {
            PacketWriter r = new PacketWriter();
            record(r);
            byte[] b = Body(r);
            table.U32((uint)b.Length).Bytes(b);
        }

        static byte[] Body(PacketWriter w)
        {
            return w.Frame(0).Skip(8).ToArray();
        }

        // Request_ServerKill_Info: the event's kill count of the run and its missions, each with the name of the hero whose
        // kill reached it (34 bytes, empty while none has).
        static void SendServerKill(Session s, uint eventId)
        {
            List<Mission> missions = s_Missions.Where(m => m.Event == eventId).ToList();
            s.Send(WorldMap_SM_Protocol.SM_EVENT_SERVERKILL_INFO, w =>
            {
                w.U32(eventId).U32(s_Kills).U16(missions.Count);
                foreach (Mission m in missions)
                    w.U32(eventId).U32(m.Id).WFixed(s_KillMissionHeroes.TryGetValue(m.Id, out string name) ? name : "", 34);
            });
        }

        // Request_Event_Complete: event id, day (0), mission id. A login mission whose count the account's days reach, not
        // claimed before, is claimed: its goods are given and the reply names it; else the game's refusal.
        static void Complete(Session s, PacketReader r)
        {
            uint eventId = r.U32();
            int day = r.U8();
            uint missionId = r.U32();
            Mission m = s_Missions.FirstOrDefault(x => x.Event == eventId && x.Id == missionId && x.Event == LoginEvent);
            EventState e = s.Hero.Part<EventState>();
            E_ERR_PACKET refusal = m == null ? E_ERR_PACKET.ERR_EVENT_NOT_FOUND_MISSION_TABLE_DATA
                : e.Claimed.Contains((eventId, missionId)) ? E_ERR_PACKET.ERR_EVENT_ALREADY_GET_REWARD
                : s.Hero.Account.Part<AttendanceState>().Normal < m.Count ? E_ERR_PACKET.ERR_EVENT_NOT_ENOUGH_CONDITION : 0;
            if (refusal != 0)
            {
                s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)WorldMap_CM_Protocol.CM_EVENT_COMPLETE).U16((int)refusal));
                return;
            }
            e.Claimed.Add((eventId, missionId));
            Give(s, m);
            s.Send(WorldMap_SM_Protocol.SM_EVENT_COMPLETE, w => w.U32(eventId).U8(day).U32(missionId));
        }

        /// <summary>Pushed once a login, with the attendance (Quests.cs): the hot times running, the event buttons, the event board's table and the hero's missions,
        /// and whether free battle's event time (the hot time's hour) is on.</summary>
        public static void PushAtLogin(Session s)
        {
            SendTable(s);
            SendEventInfo(s);
            // Start and end as HHMM (UI_BuffIcon reads 1930 as 19:30); the rates in percent.
            DateTime end = s_HotTimeStart.AddHours(1);
            uint start = (uint)(s_HotTimeStart.Hour * 100 + s_HotTimeStart.Minute);
            uint stop = (uint)(end.Hour * 100 + end.Minute);
            s.Send(WorldMap_SM_Protocol.SM_EVENT_HOTTIME_INFOS, w => w.U16(1).U16(1).U32(start).U32(stop).U32(100).U32(100));
            s.Send(WorldMap_SM_Protocol.SM_EVENT_BUTTON_INFOS, w =>
            {
                w.U16(s_Buttons.Length);
                foreach ((int Index, bool Active, string Url) b in s_Buttons)
                    w.U16(b.Index).Bool(b.Active).AFixed(b.Url, 129);
            });
            s.Send(WorldMap_SM_Protocol.SM_FREEBATTLE_EVENTTIME, w => w.Bool(DateTime.UtcNow < end));
        }

        // Request_Coupon_Use: the code, 33 bytes of UTF-8. The run's coupons are those that GAMESERVER_COUPONS names
        // (CODE:GOODS:COUNT, comma-separated; GOODS a row of Wealth): one is taken once an account, its goods mailed to the
        // hero (reward box); another code gets ERR_COUPON_NOTEXIST, a used one ERR_COUPON_ALREAY_USED.
        static void Coupon(Session s, PacketReader r)
        {
            string code = r.AFixed(33);
            string[] coupon = (Environment.GetEnvironmentVariable("GAMESERVER_COUPONS") ?? "").Split(',').Select(c => c.Trim().Split(':'))
                .FirstOrDefault(c => c.Length == 3 && c[0] == code && Tables.Rows("Wealth").Any(w => w["C0"] == c[1]) && uint.TryParse(c[2], out _));
            E_ERR_PACKET refusal = coupon == null || s.Hero == null ? E_ERR_PACKET.ERR_COUPON_NOTEXIST
                : !s.Hero.Account.Part<CouponState>().Used.Add(code) ? E_ERR_PACKET.ERR_COUPON_ALREAY_USED : 0;
            Console.WriteLine("  coupon \"" + code + "\": " + (refusal == 0 ? "taken" : refusal.ToString()));
            if (refusal != 0)
            {
                s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)WorldMap_CM_Protocol.CM_COUPON_USE).U16((int)refusal));
                return;
            }
            Mail.Deliver(s.Hero, new Post { Sender = "GM", Box = 1, Message = "Coupon " + code, ItemType = 0, ItemId = uint.Parse(coupon[1]), ItemValue = uint.Parse(coupon[2]) });
            s.Send(WorldMap_SM_Protocol.SM_COUPON_USE);
        }
    }
}
