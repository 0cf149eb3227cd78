using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using CHAT;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The chat server played on the loopback: Chat_PacketManager.ChatJoin connects through ClientNetwork's chat
    /// socket, and the server's frames reach ChattingManager.PacketProcess as the chat object in the scene sets it.
    /// </summary>
    public class ChatTests : IDisposable
    {
        public void Dispose()
        {
        }

        // A chat server frame: 4-byte little-endian length (header included), 4-byte message id, then the body.
        static byte[] Frame(Chat_SM_Protocol id, byte[] body)
        {
            var frame = new List<byte>();
            frame.AddRange(BitConverter.GetBytes((uint)(8 + body.Length)));
            frame.AddRange(BitConverter.GetBytes((uint)id));
            frame.AddRange(body);
            return frame.ToArray();
        }

        // A string as the chat packets carry it: a 2-byte character count, then UTF-16.
        static byte[] CountedString(string text)
        {
            var bytes = new List<byte>();
            bytes.AddRange(BitConverter.GetBytes((ushort)text.Length));
            bytes.AddRange(Encoding.Unicode.GetBytes(text));
            return bytes.ToArray();
        }

        static byte[] ChannelMessage(uint characterIndex, string nick, string text)
        {
            return BitConverter.GetBytes(characterIndex).Concat(CountedString(nick)).Concat(CountedString(text)).ToArray();
        }

        /// <summary>
        /// The session after a world connect: the chat address points at the loopback server, the account and
        /// token came from the world server. The chat object holds the packet manager and ChattingManager.
        /// Returns the server's side of the joined chat connection and the manager.
        /// </summary>
        static NetworkStream JoinChat(out ChattingManager manager)
        {
            EngineLoop.Reset();
            NetworkManager network = NetworkManager.instance;
            network.mobileChatIP = "127.0.0.1";
            network.chat_Port = FakeGameServer.Shared.Port;
            network.session_entity = new SessionEntity { accountIdx = 70001, tokenId = 9123456789 };
            Network.ClientNetwork.Instance.TokenID = "9123456789";

            var chat = new GameObject("Chatting");
            chat.AddComponent<Chat_PacketManager>();
            manager = chat.AddComponent<ChattingManager>();
            EngineLoop.Frame(1f / 30f);

            Chat_PacketManager.instance.ChatJoin();
            NetworkStream stream = FakeGameServer.Shared.AcceptWhileRunning();
            FakeGameServer.RunUntil(() => Network.ClientNetwork.Instance.Chat_IsConnect(), 3000);
            return stream;
        }

        [Fact]
        public void ChatJoinChecksInOnServerReadyAndSendsNoChatBeforeTheCheckInReply()
        {
            using NetworkStream stream = JoinChat(out ChattingManager manager);
            Assert.NotNull(stream);

            // A message typed before the check-in is answered is dropped, not queued.
            manager.SendChatMessage_Common("too early");
            FakeGameServer.Send(stream, Frame(Chat_SM_Protocol.SM_ACCOUNT_READY_TO_CHECK_IN, new byte[0]));

            // The check-in: a clear 4-byte size, then one RSA block with the header and ids inside.
            byte[] checkIn = FakeGameServer.ReadFrameWhileRunning(stream);
            Assert.NotNull(checkIn);
            using (RSA rsa = RSA.Create())
            {
                rsa.ImportFromPem(Network.NetUtil.GetPublicKey());
                Assert.Equal(4 + rsa.KeySize / 8, checkIn.Length);
            }

            // The check-in reply, then a channel message: once that message is queued, the reply before it was handled.
            FakeGameServer.Send(stream, Frame(Chat_SM_Protocol.RESPONSE_ACCOUNT_CHECKIN, new byte[2]));
            FakeGameServer.Send(stream, Frame(Chat_SM_Protocol.SM_CHAT_CHANNEL, ChannelMessage(3, "Mira", "welcome")));
            FakeGameServer.RunUntil(() => manager.que_chatting_message.Count > 0, 3000);
            manager.SendChatMessage_Common("hello");

            // The next frame is the message sent after the reply; the early one never went out.
            byte[] message = FakeGameServer.ReadFrameWhileRunning(stream);
            Assert.NotNull(message);
            Assert.Equal((uint)Chat_CM_Protocol.CM_CHAT_CHANNEL, BitConverter.ToUInt32(message, 4));
            Assert.Equal(6, BitConverter.ToUInt16(message, 8));
            Assert.Equal("hello\0", Encoding.Unicode.GetString(message, 10, 12));
        }

        [Fact]
        public void ChannelMessagesReachTheChatQueueExceptFromBlockedPlayers()
        {
            using NetworkStream stream = JoinChat(out ChattingManager manager);
            Assert.NotNull(stream);

            // The block list the server sends first: one 38-byte record, a 4-byte class and a 34-byte name field.
            var block = new List<byte>();
            block.AddRange(BitConverter.GetBytes((ushort)1));
            block.AddRange(BitConverter.GetBytes(2u));
            var name = new byte[34];
            Encoding.Unicode.GetBytes("Troll").CopyTo(name, 0);
            block.AddRange(name);
            FakeGameServer.Send(stream, Frame(Chat_SM_Protocol.SM_CHAT_BLOCK_USER_INFO, block.ToArray()));
            FakeGameServer.Send(stream, Frame(Chat_SM_Protocol.SM_CHAT_CHANNEL, ChannelMessage(2, "Troll", "spam")));
            FakeGameServer.Send(stream, Frame(Chat_SM_Protocol.SM_CHAT_CHANNEL, ChannelMessage(3, "Mira", "hi all")));

            // Frames are handled in order: once Mira's message is queued, the blocked one before it was handled.
            FakeGameServer.RunUntil(() => manager.que_chatting_message.Count > 0, 3000);

            ChatMessage received = Assert.Single(manager.que_chatting_message);
            Assert.Equal("Mira", received.m_user_nick);
            Assert.Equal("hi all", received.m_message);
            Assert.Equal(3, received.m_character_type);
            Assert.Equal(1, received.m_chat_type);
            Assert.True(manager.isNewMessage);
        }

        [Fact]
        public void WhispersCarryTheGuildOnlyOfGuildMembers()
        {
            using NetworkStream stream = JoinChat(out ChattingManager manager);
            Assert.NotNull(stream);

            // A guild member's whisper: then grade, guild name and mark follow; another player's ends at the flag.
            var member = new List<byte>(ChannelMessage(1, "Mira", "hey"));
            member.Add(1);
            member.Add(2);
            member.AddRange(CountedString("Ravens"));
            member.AddRange(BitConverter.GetBytes(0u));
            var other = new List<byte>(ChannelMessage(4, "Oskar", "yo"));
            other.Add(0);
            FakeGameServer.Send(stream, Frame(Chat_SM_Protocol.SM_CHAT_WHISPER, member.ToArray()));
            FakeGameServer.Send(stream, Frame(Chat_SM_Protocol.SM_CHAT_WHISPER, other.ToArray()));
            FakeGameServer.RunUntil(() => manager.que_chatting_message.Count == 2, 3000);

            ChatMessage[] whispers = manager.que_chatting_message.ToArray();
            Assert.Equal(2, whispers.Length);
            Assert.Equal(new[] { 4, 4 }, whispers.Select(w => w.m_chat_type));
            Assert.Equal(new[] { "Mira", "Oskar" }, whispers.Select(w => w.m_user_nick));
            Assert.Equal(new[] { "hey", "yo" }, whispers.Select(w => w.m_message));
            Assert.True(whispers[0].m_isGuild);
            Assert.Equal("Ravens", whispers[0].m_guildName);
            Assert.Equal(2, whispers[0].m_grade_in_guild);
            Assert.False(whispers[1].m_isGuild);
            Assert.Null(whispers[1].m_guildName);
        }

        [Fact]
        public void ViewingAPlayerFromTheChatAsksTheWorldServer()
        {
            using NetworkStream world = LobbyLink.ConnectWorld();
            Assert.NotNull(world);
            ChattingManager manager = new GameObject("Chatting").AddComponent<ChattingManager>();

            // The player's card is the world server's (not the chat server's) hero info, by nickname and class.
            manager.SendChatMessage_CharacterInfo("Mira", 3);

            byte[] request = FakeGameServer.ReadFrameWhileRunning(world);
            Assert.NotNull(request);
            Assert.Equal(46, request.Length);
            Assert.Equal((uint)MMO.WorldMap_CM_Protocol.CM_HERO_OTHER_HERO_INFO, BitConverter.ToUInt32(request, 4));
            Assert.Equal("Mira", Encoding.Unicode.GetString(request, 8, 34).TrimEnd('\0'));
            Assert.Equal(3u, BitConverter.ToUInt32(request, 42));
        }
    }
}
