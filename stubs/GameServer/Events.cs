// Stand-in for the game server's events: the hot-time buffs and event buttons it pushes at login, and coupons; replies built from the request and a small operator set-up kept here.
using System;
using MMO;

namespace GameServer
{
    public sealed class Events : IArea
    {
        /// <summary>The stand-in's one hot time: from the server's start for an hour, EXP and gold each 100 percent more.</summary>
        static readonly DateTime s_HotTimeStart = DateTime.UtcNow;

        /// <summary>The stand-in's event buttons (eventindex from 1, on or off, the page they open): the survey, on this machine.</summary>
        static readonly (int Index, bool Active, string Url)[] s_Buttons =
        {
            (1, true, "http://" + Server.Address + ":" + Server.PatchPort + "/survey"),
        };

        public void Register(Router router)
        {
            router.On(WorldMap_CM_Protocol.CM_COUPON_USE, Coupon);
        }

        /// <summary>Pushed once a login, with the attendance (Quests.cs): the hot times running and the event buttons.</summary>
        public static void PushAtLogin(Session s)
        {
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
        }

        // Request_Coupon_Use: the code, 33 bytes of UTF-8. The stand-in issues no coupon, so every code is unknown:
        // the refusal is the error that the client's Packet_ErrorMessage shows for it.
        static void Coupon(Session s, PacketReader r)
        {
            string code = r.AFixed(33);
            Console.WriteLine("  coupon \"" + code + "\": not issued");
            s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)WorldMap_CM_Protocol.CM_COUPON_USE).U16((int)E_ERR_PACKET.ERR_COUPON_NOTEXIST));
        }
    }
}
