// Stand-in for the game's chat server after the check-in (Login.cs answers the check-in): channels, whispers, party and guild chat, block list, position sharing and the notices it pushes.
using System;
using System.Collections.Generic;
using System.Linq;
using CHAT;
using MMO;

namespace GameServer
{
    /// <summary>An account's chat block list: (class, nickname) in the order they were blocked.</summary>
    public sealed class ChatBlocks
    {
        public readonly List<KeyValuePair<uint, string>> List = new List<KeyValuePair<uint, string>>();
    }

    public sealed class Chat : IArea
    {
        /// <summary>Channels the server offers; a change to another number is refused.</summary>
        public const int ChannelCount = 10;

        /// <summary>The other heroes of a hero's party or guild, for party and guild chat (Party.cs and Guild.cs may set these; none by default).</summary>
        public static Func<Hero, IEnumerable<Hero>> PartyMembers = h => Enumerable.Empty<Hero>();
        public static Func<Hero, IEnumerable<Hero>> GuildMembers = h => Enumerable.Empty<Hero>();

        /// <summary>The GMs' notice that a player coming into the chat gets.</summary>
        public static string NoticeOfTheDay = "Welcome to the stand-in server";

        static readonly Dictionary<int, int> s_Channel = new Dictionary<int, int>();
        /// <summary>A shared position by its number: who shared it, the region and scene it was in, its x and z.</summary>
        static readonly Dictionary<uint, Tuple<Hero, Tuple<int, int>, float, float>> s_Shared = new Dictionary<uint, Tuple<Hero, Tuple<int, int>, float, float>>();
        static uint s_NextShare;

        public void Register(Router router)
        {
            router.OnChat(Chat_CM_Protocol.CM_CHAT_CHANNEL_ENTER, ChannelEnter);
            router.OnChat(Chat_CM_Protocol.CM_CHAT_CHANNEL_CHANGE, ChannelChange);
            router.OnChat(Chat_CM_Protocol.CM_CHAT_CHANNEL, (s, r) => ToChannel(s, r.WCounted()));
            router.OnChat(Chat_CM_Protocol.CM_CHAT_PARTY, (s, r) => ToGroup(s, r.WCounted(), PartyMembers, Chat_SM_Protocol.SM_CHAT_PARTY));
            router.OnChat(Chat_CM_Protocol.CM_CHAT_GUILD, (s, r) => ToGroup(s, r.WCounted(), GuildMembers, Chat_SM_Protocol.SM_CHAT_GUILD));
            router.OnChat(Chat_CM_Protocol.CM_CHAT_WHISPER, Whisper);
            router.OnChat(Chat_CM_Protocol.CM_CHAT_WHISPER_INFO, WhisperInfo);
            router.OnChat(Chat_CM_Protocol.CM_CHAT_CHARACTER_INFO, (s, r) => CharacterInfo(s, r.WCounted()));
            router.OnChat(Chat_CM_Protocol.CM_CHAT_GUILD_MEMBER_CHARACTER_INFO, (s, r) => CharacterInfo(s, r.WCounted()));
            router.OnChat(Chat_CM_Protocol.CM_CHAT_BLOCK_USER_REGIST, BlockRegist);
            router.OnChat(Chat_CM_Protocol.CM_CHAT_BLOCK_USER_DELETE, BlockDelete);
            router.OnChat(Chat_CM_Protocol.CM_SYS_KEEPALIVE, (s, r) => s.Send(Chat_SM_Protocol.SM_SYS_KEEPALIVE));
            router.On(WorldMap_CM_Protocol.CM_POSITION_SHARING, PositionSharing);
            router.On(WorldMap_CM_Protocol.CM_POSITION_SHARING_MOVE, PositionSharingMove);
            router.OnClose(Channel.Chat, s => s_Channel.Remove(s.Id));

            // A hero that comes into the lobby (Characters.cs answers its lobby info) is seated in a chat channel: the chat
            // server tells its account's chat connection to enter one.
            router.world.TryGetValue((uint)WorldMap_CM_Protocol.LOBBY_CM_LOBBYINFO, out Action<Session, PacketReader> lobbyInfo);
            router.world[(uint)WorldMap_CM_Protocol.LOBBY_CM_LOBBYINFO] = (s, r) =>
            {
                lobbyInfo?.Invoke(s, r);
                Session chat = ChatOf(s.Hero);
                if (chat != null && !s_Channel.ContainsKey(chat.Id))
                    chat.Send(Chat_SM_Protocol.SM_CHAT_READY_TO_CHANNEL_ENTER);
            };
        }

        /// <summary>The hero a chat connection speaks for: its account's hero in the world now (else its first).</summary>
        public static Hero HeroOf(Session chat)
        {
            if (chat.Hero != null)
                return chat.Hero;
            if (chat.Account == null)
                return null;
            Session world = Server.Sessions(Channel.World).FirstOrDefault(w => w.Hero != null && w.Hero.Account == chat.Account);
            return world != null ? world.Hero : chat.Account.Heroes.FirstOrDefault();
        }

        static Session ChatOf(Hero hero)
        {
            return hero == null ? null : Server.Sessions(Channel.Chat).FirstOrDefault(c => c.Account == hero.Account);
        }

        // Strings of the chat packets: a character count with the NUL that the client's readers cut at.
        static PacketWriter Text(PacketWriter w, string text)
        {
            return w.WCounted((text ?? "") + "\0");
        }

        static void Error(Session s, Chat_CM_Protocol request, Chat_Error code)
        {
            s.Send(Chat_SM_Protocol.SM_ERROR, w => w.U32((uint)request).U16((int)code));
        }

        static void ChannelEnter(Session s, PacketReader r)
        {
            List<KeyValuePair<uint, string>> blocks = s.Account != null ? s.Account.Part<ChatBlocks>().List : new List<KeyValuePair<uint, string>>();
            s.Send(Chat_SM_Protocol.SM_CHAT_BLOCK_USER_INFO, w =>
            {
                w.U16(blocks.Count);
                foreach (KeyValuePair<uint, string> b in blocks)
                    w.U32(b.Key).WFixed(b.Value, 34);
            });
            s_Channel[s.Id] = 0;
            s.Send(Chat_SM_Protocol.SM_CHAT_CHANNEL_ENTER, w => w.U16(0));
            // The GMs' notice of the day, to a player who comes into the chat.
            s.Send(Chat_SM_Protocol.SM_CHAT_SYSTEM_GM_NOTIFY_MESSAGE, w => Text(w, NoticeOfTheDay));
        }

        static void ChannelChange(Session s, PacketReader r)
        {
            uint channel = r.U32();
            bool ok = channel < ChannelCount;
            s.Send(Chat_SM_Protocol.SM_CHAT_CHANNEL_CHANGE, w => w.U8(ok ? 0 : 1));
            if (!ok)
                return;
            s_Channel[s.Id] = (int)channel;
            s.Send(Chat_SM_Protocol.SM_CHAT_CHANNEL_ENTER, w => w.U16((int)channel));
        }

        static void ToChannel(Session s, string text)
        {
            Hero me = HeroOf(s);
            if (me == null)
                return;
            int channel = s_Channel.TryGetValue(s.Id, out int c) ? c : 0;
            foreach (Session other in Server.Sessions(Channel.Chat).Where(o => o != s && s_Channel.TryGetValue(o.Id, out int oc) && oc == channel))
                other.Send(Chat_SM_Protocol.SM_CHAT_CHANNEL, w => Text(Text(w.U32((uint)me.Class), me.Name), text));
        }

        static void ToGroup(Session s, string text, Func<Hero, IEnumerable<Hero>> members, Chat_SM_Protocol reply)
        {
            Hero me = HeroOf(s);
            if (me == null)
                return;
            foreach (Session other in members(me).Select(ChatOf).Where(o => o != null && o != s))
            {
                if (reply == Chat_SM_Protocol.SM_CHAT_GUILD)
                    other.Send(reply, w => Text(Text(w.U32((uint)me.Class).U8(me.Part<GuildMember>().Grade), me.Name), text));
                else
                    other.Send(reply, w => Text(Text(w.U32((uint)me.Class), me.Name), text));
            }
        }

        static void Whisper(Session s, PacketReader r)
        {
            string to = r.WCounted();
            string text = r.WCounted();
            Hero me = HeroOf(s);
            Hero target = State.HeroByName(to);
            Session other = ChatOf(target);
            if (me == null || other == null)
            {
                Error(s, Chat_CM_Protocol.CM_CHAT_WHISPER, Chat_Error.ERR_CHAT_WHISPER_DEST_DO_NOT_EXIST);
                return;
            }
            other.Send(Chat_SM_Protocol.SM_CHAT_WHISPER, w => GuildOf(Text(Text(w.U32((uint)me.Class), me.Name), text), me));
        }

        static void WhisperInfo(Session s, PacketReader r)
        {
            Hero target = State.HeroByName(r.WCounted());
            if (target == null)
            {
                Error(s, Chat_CM_Protocol.CM_CHAT_WHISPER_INFO, Chat_Error.ERR_CHAT_WHISPER_INFO_DEST_DO_NOT_EXIST);
                return;
            }
            s.Send(Chat_SM_Protocol.SM_CHAT_WHISPER_INFO, w => GuildOf(Text(w.U32((uint)target.Class), target.Name), target));
        }

        static void CharacterInfo(Session s, string nick)
        {
            Hero target = State.HeroByName(nick);
            if (target == null)
            {
                Error(s, Chat_CM_Protocol.CM_CHAT_CHARACTER_INFO, Chat_Error.ERR_CHAT_CHARACTER_INFO_DEST_DO_NOT_EXIST);
                return;
            }
            // No stats are listed; the worn pieces of the hero's set (110-byte records: no exp, enchant or lock; options with their slot).
            Bag bag = Items.BagOf(target);
            List<EquipItem> worn = bag.Equips.Where(e => e.Set == bag.CurrentSet).ToList();
            s.Send(Chat_SM_Protocol.SM_CHAT_CHARACTER_INFO, w =>
            {
                Text(w, target.Name).U32((uint)target.Class).U32((uint)target.Level).U32((uint)World.BattlePower(target)).U16(0).U16(worn.Count);
                foreach (EquipItem e in worn)
                {
                    w.U64(e.Id).U32(e.ItemId).U8(e.Grade).U16(e.Level);
                    for (int i = 0; i < 7; i++)
                        w.U8(i).U32(e.OptionId[i]).F32(e.OptionValue[i]);
                    w.Zeros(8);
                    foreach (uint jewel in e.Jewels)
                        w.U32(jewel);
                }
                GuildOf(w, target);
            });
        }

        // A hero's guild as the chat records end: the flag, then (a member) his grade in it, its name and its mark.
        static PacketWriter GuildOf(PacketWriter w, Hero h)
        {
            GuildMember member = h.Part<GuildMember>();
            return member.Guild == null ? w.Bool(false) : Text(w.Bool(true).U8(member.Grade), member.Guild.Name).U32((uint)member.Guild.Mark);
        }

        static void BlockRegist(Session s, PacketReader r)
        {
            uint cls = r.U32();
            string nick = r.WFixed(34);
            if (s.Account == null || State.HeroByName(nick) == null)
                return;
            List<KeyValuePair<uint, string>> list = s.Account.Part<ChatBlocks>().List;
            if (!list.Any(b => b.Value == nick))
                list.Add(new KeyValuePair<uint, string>(cls, nick));
            s.Send(Chat_SM_Protocol.SM_CHAT_BLOCK_USER_REGIST, w => w.U32(cls).WFixed(nick, 34));
        }

        static void BlockDelete(Session s, PacketReader r)
        {
            string nick = r.WCounted();
            if (s.Account == null || s.Account.Part<ChatBlocks>().List.RemoveAll(b => b.Value == nick) == 0)
                return;
            s.Send(Chat_SM_Protocol.SM_CHAT_BLOCK_USER_DELETE, w => Text(w, nick));
        }

        // A world request: the hero's place goes as a system line to the chat of the chosen tab (0 channel, 1 party, 2 guild), the sender's own chat included.
        static void PositionSharing(Session s, PacketReader r)
        {
            int chatType = r.U8();
            Hero me = s.Hero;
            Session mine = ChatOf(me);
            if (me == null || mine == null)
                return;
            uint no = ++s_NextShare;
            s_Shared[no] = Tuple.Create(me, Tuple.Create(me.Part<Place>().Region, me.Part<Place>().Scene), me.X, me.Z);
            IEnumerable<Session> to;
            if (chatType == 1)
                to = PartyMembers(me).Select(ChatOf);
            else if (chatType == 2)
                to = GuildMembers(me).Select(ChatOf);
            else
            {
                int channel = s_Channel.TryGetValue(mine.Id, out int c) ? c : 0;
                to = Server.Sessions(Channel.Chat).Where(o => s_Channel.TryGetValue(o.Id, out int oc) && oc == channel);
            }
            foreach (Session other in to.Append(mine).Where(o => o != null).Distinct())
                other.Send(Chat_SM_Protocol.SM_CHAT_SYSTEM_CHAR_POSITION_SHARRING, w => w.U8(chatType).WFixed(me.Name, 34).U32(no).U32((uint)me.MapId).F32(me.X).F32(me.Z));
        }

        // A world request (chat tab type, the shared position's number): the hero goes to that place, in the region it was
        // shared from, by a region warp of the server the hero is on (the move's cost, System_Variable 5021/5022, is not in data/).
        static void PositionSharingMove(Session s, PacketReader r)
        {
            r.U8();
            uint no = r.U32();
            Hero me = s.Hero;
            if (me == null)
                return;
            if (!s_Shared.TryGetValue(no, out Tuple<Hero, Tuple<int, int>, float, float> shared))
            {
                s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)WorldMap_CM_Protocol.CM_POSITION_SHARING_MOVE).U16((int)global::E_ERR_PACKET.ERR_WARP_NOTVALIDDEST));
                return;
            }
            Place p = me.Part<Place>();
            p.Region = shared.Item2.Item1;
            p.Scene = shared.Item2.Item2;
            me.X = shared.Item3;
            me.Z = shared.Item4;
            World.SendRegionWarp(s, World.InField(s) ? WorldMap_SM_Protocol.FIELD_SM_REGION_WARP : WorldMap_SM_Protocol.LOBBY_SM_REGION_WARP, 0);
        }

        /// <summary>A system notice (a localize text id) pushed to every chat connection, as the server's schedule would.</summary>
        public static void SystemNotice(uint textId)
        {
            foreach (Session c in Server.Sessions(Channel.Chat))
                c.Send(Chat_SM_Protocol.SM_SYSTEM_MSG, w => w.U32(textId).U8(0));
        }

        /// <summary>A hero's enchant success (Smithy.cs) pushed to every chat connection, as the game's servers announce it: the
        /// nickname, the item, its new level, result 10 (success), its grade, no attribute, the hero's class.</summary>
        public static void EnchantNotice(Hero hero, EquipItem item)
        {
            foreach (Session c in Server.Sessions(Channel.Chat))
                c.Send(Chat_SM_Protocol.SM_CHAT_SYSTEM_ENCHANT_ITEM, w => Text(w, hero.Name).U32(item.ItemId).U8(item.Enchant)
                    .U8((int)global::ITEM_ENCHANT_RESULT.SUCCESS).U8(item.Grade).U32(0).F32(0).U32((uint)hero.Class));
        }

        /// <summary>A hero's transcendence (Smithy.cs; the request's type 1 an option, 2 a gem socket) pushed to every chat connection:
        /// the nickname, the item, the notice's kind (1 a socket, 2 an option), its grade, no attribute, the hero's class.</summary>
        public static void TranscendNotice(Hero hero, EquipItem item, int requestType)
        {
            foreach (Session c in Server.Sessions(Channel.Chat))
                c.Send(Chat_SM_Protocol.SM_CHAT_SYSTEM_TRANSCEND_ITEM, w => Text(w, hero.Name).U32(item.ItemId).U8(requestType == 1 ? 2 : 1)
                    .U8(item.Grade).U32(0).F32(0).U32((uint)hero.Class));
        }

        /// <summary>A GM's notice pushed to every chat connection.</summary>
        public static void GMNotice(string text)
        {
            foreach (Session c in Server.Sessions(Channel.Chat))
                c.Send(Chat_SM_Protocol.SM_CHAT_SYSTEM_GM_NOTIFY_MESSAGE, w => Text(w, text));
        }

        /// <summary>The operators' notice pushed to every chat connection (type 0: plain text).</summary>
        public static void AdminNotice(string text)
        {
            foreach (Session c in Server.Sessions(Channel.Chat))
                c.Send(Chat_SM_Protocol.SM_CHAT_SYSTEM_ADMIN_NOTICE, w => Text(w.U8(0), text));
        }
    }
}
