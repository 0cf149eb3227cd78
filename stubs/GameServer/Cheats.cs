// Stand-in for the game server's account options and operator cheats: the push consent kept per account, the "@..." cheat commands typed in the field's chat, the field cheat keys; replies built from the request and the per-run state.
using System;
using System.Collections.Generic;
using System.Linq;
using MMO;

namespace GameServer
{
    /// <summary>The account's push consent (EntryManager.PushSetting: 255 unset, 0 disagree, 1 agree) and its push token.</summary>
    public sealed class PushState
    {
        public const byte Unset = 255;
        public byte Agreement = Unset;
        public string Token = "";
    }

    /// <summary>The hero's field cheat key (Request_Cheat_NoDie's code).</summary>
    public sealed class CheatState
    {
        public uint Code;
    }

    public sealed class Cheats : IArea
    {
        public void Register(Router router)
        {
            router.On(WorldMap_CM_Protocol.CM_ACCOUNT_PUSH_INFO, PushInfo);
            router.On(WorldMap_CM_Protocol.CM_ACCOUNT_PUSH_AGREEMENT, PushAgreement);
            router.On(WorldMap_CM_Protocol.FIELD_CM_ADDCHEATKEY, CheatCommand);
            router.On(WorldMap_CM_Protocol.FIELD_CM_CHEATKEY, CheatKey);
        }

        static Account AccountOf(Session s)
        {
            return s.Account ?? s.Hero?.Account;
        }

        // Request_Account_Push_Info: the push token (UTF-16, 257 bytes' slot), then the consent the device holds. The
        // account's consent is kept where it has one; the reply gives the account's.
        static void PushInfo(Session s, PacketReader r)
        {
            string token = r.WFixed(257);
            byte device = r.U8();
            Account a = AccountOf(s);
            PushState p = a != null ? a.Part<PushState>() : new PushState();
            p.Token = token;
            if (p.Agreement == PushState.Unset)
                p.Agreement = device;
            s.Send(WorldMap_SM_Protocol.SM_ACCOUNT_PUSH_INFO, w => w.U16(0).U8(p.Agreement));
        }

        // Request_Account_Push_Agreement: the consent chosen in the options; kept and answered.
        static void PushAgreement(Session s, PacketReader r)
        {
            byte agreement = r.U8();
            Account a = AccountOf(s);
            if (a != null)
                a.Part<PushState>().Agreement = agreement;
            s.Send(WorldMap_SM_Protocol.SM_ACCOUNT_PUSH_AGREEMENT, w => w.U8(agreement));
        }

        // Request_CheatKey: the typed "@command args", 128 bytes of ASCII. The command the client's own code sends is
        // "@fillmaxquest <repeat type>" (GameCheat's F5): the hero's quests under way of that repeat type reach their
        // count, and the hero's quests are pushed (SM_QUEST_INFO), as the quest HUD reads them. "@notice <text>" (the
        // stand-in's own word: the client names no GM command) is the operator's notice, pushed to every chat as the GMs'
        // notice (Chat.GMNotice). Any other command is logged and changes nothing.
        static void CheatCommand(Session s, PacketReader r)
        {
            string line = r.AFixed(128).Trim();
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string command = words.Length > 0 ? words[0].ToLowerInvariant() : "";
            Console.WriteLine("  cheat \"" + line + "\"");
            if (command == "@fillmaxquest" && s.Hero != null && words.Length > 1 && int.TryParse(words[1], out int repeat))
            {
                foreach (QuestState.Quest q in Quests.Of(s.Hero).Current)
                {
                    Dictionary<string, string> row = Tables.Rows("MMO_Quest").FirstOrDefault(x => Tables.Int(x, "QUESTID") == (int)q.Id);
                    if (Tables.Int(row, "REPEAT_TYPE") == repeat)
                        q.Value = (uint)Math.Max(1, Tables.Int(row, "COUNT_CONDITION"));
                }
                Quests.SendInfo(s);
                return;
            }
            if (command == "@notice" && words.Length > 1)
            {
                Chat.GMNotice(line.Substring(words[0].Length).Trim());
                return;
            }
            Console.WriteLine("  cheat \"" + command + "\": no such command");
        }

        // Request_Cheat_NoDie: the field cheat key's code (1 no death and no cool-downs, 2 the normal field's); kept.
        static void CheatKey(Session s, PacketReader r)
        {
            uint code = r.U32();
            if (s.Hero != null)
                s.Hero.Part<CheatState>().Code = code;
            Console.WriteLine("  cheat key " + code);
        }
    }
}
