// Stand-in for the game server's post office: a hero's mailbox (reward, purchase and note boxes), read, claim, delete, and notes sent between heroes.
using System;
using System.Collections.Generic;
using System.Linq;
using CHAT;
using MMO;

namespace GameServer
{
    public sealed class Post
    {
        public ulong Id;
        public string Sender = "";
        public uint SenderClass;
        /// <summary>The box (MailBoxType: 1 reward, 2 purchase, 3 notes).</summary>
        public int Box;
        public int TextIdx;
        public string Message = "";
        /// <summary>The attachment (ProductType 0 goods: ItemId is the goods type); none when ItemValue is 0.</summary>
        public int ItemType;
        public uint ItemId;
        public uint ItemValue;
        public bool Read;
    }

    public sealed class Mailbox
    {
        public readonly List<Post> Posts = new List<Post>();
        public bool Seeded;
    }

    public sealed class Mail : IArea
    {
        /// <summary>Notes a hero's note box holds; a note to a full box is refused (the chat server tells the sender).</summary>
        public const int MaxNotes = 30;
        /// <summary>Posts per list page.</summary>
        public const int Page = 20;
        const int Gold = 50000001, Crystal = 50000002;

        public void Register(Router router)
        {
            router.On(WorldMap_CM_Protocol.CM_POST_LIST, List);
            router.On(WorldMap_CM_Protocol.CM_POST_READ, Read);
            router.On(WorldMap_CM_Protocol.CM_POST_RECEIVE, Receive);
            router.On(WorldMap_CM_Protocol.CM_POST_DELETE, Delete);
            router.On(WorldMap_CM_Protocol.CM_POST_SEND_MSG, SendMsg);
        }

        /// <summary>A hero's mailbox; a new hero's holds a welcome reward of gold and one of crystals.</summary>
        public static Mailbox Box(Hero hero)
        {
            Mailbox box = hero.Part<Mailbox>();
            if (!box.Seeded)
            {
                box.Seeded = true;
                box.Posts.Add(new Post { Id = (ulong)State.NextId(), Sender = "GM", Box = 1, Message = "Welcome", ItemType = 0, ItemId = Gold, ItemValue = 1000 });
                box.Posts.Add(new Post { Id = (ulong)State.NextId(), Sender = "GM", Box = 1, Message = "Welcome", ItemType = 0, ItemId = Crystal, ItemValue = 50 });
            }
            return box;
        }

        /// <summary>Puts a post in a hero's box and tells the hero's game, if it is in the world, that new mail is there.</summary>
        public static void Deliver(Hero to, Post post)
        {
            post.Id = (ulong)State.NextId();
            Box(to).Posts.Add(post);
            State.SessionOf(to)?.Send(WorldMap_SM_Protocol.SM_HERO_NEW_POST_EXISTS, w => w.Bool(true));
        }

        static void Error(Session s, WorldMap_CM_Protocol request, E_ERR_PACKET code)
        {
            s.Send(WorldMap_SM_Protocol.SM_ERROR, w => w.U32((uint)request).U16((int)code));
        }

        static void List(Session s, PacketReader r)
        {
            int type = r.U8();
            int start = (int)r.U32();
            if (s.Hero == null)
                return;
            Mailbox box = Box(s.Hero);
            List<Post> page = box.Posts.Where(p => p.Box == type).Skip(start).Take(Page).ToList();
            // The unread counts by box, the listed box first: the mailbox shows the first as its tab's count.
            List<IGrouping<int, Post>> unread = box.Posts.Where(p => !p.Read).GroupBy(p => p.Box).OrderBy(g => g.Key != type).ToList();
            s.Send(WorldMap_SM_Protocol.SM_POST_LIST, w =>
            {
                w.U16(page.Count);
                foreach (Post p in page)
                    w.U64(p.Id).WFixed(p.Sender, 34).U32(p.SenderClass).WFixed("", 50).U32(0).U8(p.Box).U8(p.TextIdx)
                        .WFixed(p.Message.Length > 30 ? p.Message.Substring(0, 30) : p.Message, 62)
                        .U64((ulong)DateTimeOffset.UtcNow.AddDays(7).ToUnixTimeSeconds()).U16(p.ItemType).U32(p.ItemId).U32(p.ItemValue).U8(p.Read ? 1 : 0);
                w.U16(unread.Count);
                foreach (IGrouping<int, Post> g in unread)
                    w.U8(g.Key).U32((uint)g.Count());
                w.Bool(box.Posts.Any(p => p.Box == 1)).Bool(box.Posts.Any(p => p.Box == 2)).Bool(box.Posts.Any(p => p.Box == 3 && !p.Read));
            });
        }

        static void Read(Session s, PacketReader r)
        {
            ulong id = r.U64();
            Post post = s.Hero == null ? null : Box(s.Hero).Posts.FirstOrDefault(p => p.Id == id);
            if (post == null)
            {
                Error(s, WorldMap_CM_Protocol.CM_POST_READ, E_ERR_PACKET.ERR_POST_READ_EXCEPTION);
                return;
            }
            post.Read = true;
            s.Send(WorldMap_SM_Protocol.SM_POST_READ, w => w.U64(post.Id).WFixed(post.Message, 402));
        }

        // One post (id), or with id 0 every post of the box that has an attachment: its goods go to the hero, the post goes.
        static void Receive(Session s, PacketReader r)
        {
            ulong id = r.U64();
            int type = r.U8();
            if (s.Hero == null)
                return;
            Mailbox box = Box(s.Hero);
            List<Post> taken = box.Posts.Where(p => p.ItemValue > 0 && (id == 0 ? p.Box == type : p.Id == id)).ToList();
            if (taken.Count == 0)
            {
                Error(s, WorldMap_CM_Protocol.CM_POST_RECEIVE, E_ERR_PACKET.ERR_POST_FAIL_MAKE_REWARD);
                return;
            }
            var goods = new List<Tuple<uint, ulong, ulong>>();
            foreach (Post p in taken)
            {
                box.Posts.Remove(p);
                s.Hero.Goods.TryGetValue((int)p.ItemId, out long have);
                s.Hero.Goods[(int)p.ItemId] = have + p.ItemValue;
                goods.Add(Tuple.Create(p.ItemId, (ulong)p.ItemValue, (ulong)(have + p.ItemValue)));
            }
            s.Send(WorldMap_SM_Protocol.SM_POST_RECEIVE, w =>
            {
                w.Bool(false).U32((uint)s.Hero.Level).Bool(false);
                w.U16(taken.Count);
                foreach (Post p in taken)
                    w.U64(p.Id);
                w.U16(goods.Count);
                foreach (Tuple<uint, ulong, ulong> g in goods)
                    w.U32(g.Item1).U64(g.Item2).U64(g.Item3);
                w.U16(0).U16(0).U16(0);
            });
        }

        static void Delete(Session s, PacketReader r)
        {
            ulong id = r.U64();
            if (s.Hero == null || Box(s.Hero).Posts.RemoveAll(p => p.Id == id) == 0)
            {
                Error(s, WorldMap_CM_Protocol.CM_POST_DELETE, E_ERR_PACKET.ERR_POST_DELETE_EXCEPTION);
                return;
            }
            s.Send(WorldMap_SM_Protocol.SM_POST_DELETE, w => w.U64(id));
        }

        static void SendMsg(Session s, PacketReader r)
        {
            string nick = r.WFixed(34);
            string text = r.WFixed(402);
            Hero to = State.HeroByName(nick);
            if (s.Hero == null || to == null || to == s.Hero)
            {
                Error(s, WorldMap_CM_Protocol.CM_POST_SEND_MSG, E_ERR_PACKET.ERR_POST_LINE_SEND_NOTEXISTUSER);
                return;
            }
            if (Box(to).Posts.Count(p => p.Box == 3) >= MaxNotes)
            {
                // The refusal comes through the sender's chat connection.
                Session chat = Server.Sessions(Channel.Chat).FirstOrDefault(c => c.Account == s.Hero.Account);
                if (chat != null)
                    chat.Send(Chat_SM_Protocol.SM_CHAT_SYSTEM_POST_DEST_SIZE_FULL);
                else
                    Error(s, WorldMap_CM_Protocol.CM_POST_SEND_MSG, E_ERR_PACKET.ERR_POST_SEND_MSG_EXCEPTION);
                return;
            }
            Deliver(to, new Post { Sender = s.Hero.Name, SenderClass = (uint)s.Hero.Class, Box = 3, Message = text });
            s.Send(WorldMap_SM_Protocol.SM_POST_SEND_MSG);
        }
    }
}
