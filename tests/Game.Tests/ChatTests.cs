using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using CHAT;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Chat, from the start: a player in the lobby gets the GMs' notice, reads another player's channel line,
    /// picks that player from the chat, views its card and whispers to it, then blocks it. The other player is a second connection to
    /// the stand-in's chat server (its game can't share this process), checked in for its hero in the server's state.
    /// </summary>
    public class ChatTests
    {
        const string Detail = "UI_Chatting/Panel_Detail/";
        const string Simple = "show UI_Chatting/Panel_Simple";

        [Fact]
        public void APlayerReadsAnotherInTheChannelWhispersToItAndBlocksIt()
        {
            using Player mira = Player.ToLobby("7301", "Mira");
            Assert.True(mira.Until(() => mira.Do(Simple).Contains(GameServer.Chat.NoticeOfTheDay)));
            using OtherChat oskar = OtherChat.Join(mira, "Oskar");

            oskar.Say(Chat_CM_Protocol.CM_CHAT_CHANNEL, "hello Mira");
            Assert.True(mira.Until(() => mira.Do(Simple).Contains("Oskar: hello Mira")));

            // Oskar's line in the common tab: picked, the player menu's info (his card), then its whisper, a line typed in the input.
            mira.Do("click UI_Chatting/Panel_Simple/Btn_Open", "click " + Detail + "Group_Tab/Tab_Common",
                "click " + Detail + "Scroll View/Table/Slot_Chatting(Clone)(Clone)", "click UI_Chatting/Panel_UserMenu/Group_UserMenu/Btn_UserInfo");
            Assert.True(mira.Until(() => mira.Do("show UI_Common/Popup_UserInfo_Detail").Contains("lb_char_name \"Oskar\"")));
            mira.Do("click UI_Common/Popup_UserInfo_Detail/Frame/Btn_Close", "click " + Detail + "Scroll View/Table/Slot_Chatting(Clone)(Clone)",
                "click UI_Chatting/Panel_UserMenu/Group_UserMenu/Btn_Whisper");
            Assert.True(mira.Until(() => UI_Chatting.instance.curTab == e_chatting_type.CHATTING_WHISPER));
            // Its banned word (ProhibitedWordsChat_kr) goes masked.
            mira.Do("type " + Detail + "Input_Field hi Oskar idiot");
            string whisper = oskar.Read(Chat_SM_Protocol.SM_CHAT_WHISPER);
            Assert.Contains("Mira", whisper);
            Assert.Contains("hi Oskar *****", whisper);

            // Blocked: the server's answer lists Oskar, and his next line is not shown.
            mira.Do("click " + Detail + "Group_Tab/Tab_Common", "click " + Detail + "Scroll View/Table/Slot_Chatting(Clone)(Clone)",
                "click UI_Chatting/Panel_UserMenu/Group_UserMenu/Btn_Block");
            Assert.True(mira.Until(() => UI_Chatting.instance.chat_manager.dicBlackList.ContainsKey("Oskar")));
            oskar.Say(Chat_CM_Protocol.CM_CHAT_CHANNEL, "spam");
            mira.Do("wait 60");
            Assert.DoesNotContain("spam", mira.Do(Simple));
        }

        /// <summary>
        /// Party chat and a shared position, from the start: the player joins Bram's party by the party panel's auto
        /// match, speaks in the chat's party tab and reads Bram's party line; Bram shares his place with the party (his
        /// world connection's request), and the player's click on that line, confirmed, takes the player there.
        /// </summary>
        [Fact]
        public void APartyChatsAndAMemberGoesToThePlaceAnotherShared()
        {
            using Player pia = Player.ToLobby("7311", "Pia");
            using OtherChat bram = OtherChat.Join(pia, "Bram");
            GameServer.Hero hero = GameServer.State.HeroByName("Bram");
            lock (GameServer.Server.Gate)
            {
                GameServer.PartyRecord party = new GameServer.PartyRecord { Id = GameServer.State.NextId(), Master = hero, Matching = true };
                party.Members.Add(hero);
                hero.Part<GameServer.PartyMember>().Party = party;
                GameServer.Party.Parties.Insert(0, party);
            }
            const string Party = "UI_WorldMap/UI/Common/Top_Left/UI_Party/Frame";
            pia.Do("click " + Party + "/Tab_Button/btn_party", "click " + Party + "/Party_Info/Button_Group/btn_party_auto");
            Assert.True(pia.Until(() => pia.Active(Party + "/Party_Info/Party_0/Object")));

            pia.Do("click UI_Chatting/Panel_Simple/Btn_Open", "click " + Detail + "Group_Tab/Tab_Party", "type " + Detail + "Input_Field hi party");
            Assert.Contains("hi party", bram.Read(Chat_SM_Protocol.SM_CHAT_PARTY));
            bram.Say(Chat_CM_Protocol.CM_CHAT_PARTY, "hello Pia");
            Assert.True(pia.Until(() => pia.Do("show " + Detail + "Scroll View").Contains("hello Pia")));

            // Bram, in the lobby by a world connection of his own at (40, 25), shares his place with the party.
            lock (GameServer.Server.Gate)
            {
                GameServer.Login.ExpectCheckIn(GameServer.Channel.World, hero.Account, s => s.Hero = hero);
                hero.X = 40;
                hero.Z = 25;
            }
            using TcpClient world = new TcpClient("127.0.0.1", GameServer.Server.WorldPort);
            byte[] checkIn = new byte[GameServer.Server.SealedSize];
            BitConverter.GetBytes(checkIn.Length).CopyTo(checkIn, 0);
            world.GetStream().Write(checkIn);
            Assert.True(pia.Until(() => { lock (GameServer.Server.Gate) return GameServer.State.SessionOf(hero) != null; }));
            world.GetStream().Write(MmoPacketTests.Frame((MMO.WorldMap_SM_Protocol)MMO.WorldMap_CM_Protocol.CM_POSITION_SHARING, new byte[] { 1 }));
            Assert.True(pia.Until(() => pia.Do("show " + Detail + "Scroll View/Table/Slot_Chatting(Clone)(Clone)#3").Contains("Bram")));
            pia.Do("click " + Detail + "Scroll View/Table/Slot_Chatting(Clone)(Clone)#3", "wait 5", "click UI_Common/Popup_TwoButton_Cost/Frame/ConfirmButton");
            Assert.True(pia.Until(() => WorldMapLobby.instance != null && WorldMapLobby.instance.GetLocalPlayerController() != null
                && WorldMapLobby.instance.GetLocalPlayerController().transform.position.x == 40));
            lock (GameServer.Server.Gate)
                Assert.Equal(25, GameServer.State.HeroByName("Pia").Z);
        }

        /// <summary>
        /// The server's notices, from the start: the hero's enchant success is announced in every chat, and the
        /// operator's "@notice" typed in the field's chat comes back to every chat as the GMs' notice.
        /// </summary>
        [Fact]
        public void AnEnchantSuccessAndAnOperatorsNoticeShowInTheChat()
        {
            const string Bag = "InventoryManager(Clone)/Body/";
            using Player ansel = Player.ToLobby("7321", "Ansel");
            Assert.True(ansel.Until(() => GameItem.instance != null && GameItem.instance.GetInventoryAllItemCount() > 0));
            ansel.Do("click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_Armor", "wait 20", "click " + Bag + "Panel_Inven/Scroll View/ItemSlot(Clone)", "wait 2",
                "click " + Bag + "Popup_Select/Group_ItemInfo/Frame/BottomBtnGroup/Btn_Enchant_Inven", "wait 2", "click " + Bag + "Panel_Enchant/Group_Enchant/Btn_Enchant_Ten",
                "wait 10", "click " + Bag + "Panel_TopMenu/BackGroup/Btn_Back");
            Assert.True(ansel.Until(() => ansel.Do(Simple).Contains("Ansel enchanted Sword1 to +1")));

            ansel.Do("click LobbyUI/Btn_GoToField");
            Assert.True(ansel.Until(() => ansel.Scene == "Level_Field_A" && WorldMap_FieldManager.instance.GetLocalPlayerController() != null, 20000));
            ansel.Do("click UI_Chatting/Panel_Simple/Btn_Open", "type " + Detail + "Input_Field @notice Maintenance at noon");
            Assert.True(ansel.Until(() => ansel.Do(Simple).Contains("[FFDA81] Maintenance at noon[-]")));
        }

        /// <summary>
        /// A guild master's whisper and guild line, from the start: the player, a member of Ugo's guild (her guild screen
        /// shows it, then the menu's exit brings the chat back), reads his guild and grade in the whisper list and his grade on his guild line.
        /// </summary>
        [Fact]
        public void AGuildMastersWhisperAndGuildLineReadHisGuildAndGrade()
        {
            using Player vera = Player.ToLobby("7331", "Vera");
            using OtherChat ugo = OtherChat.Join(vera, "Ugo");
            lock (GameServer.Server.Gate)
            {
                GameServer.Hero master = GameServer.State.HeroByName("Ugo"), member = GameServer.State.HeroByName("Vera");
                GameServer.GuildRecord ravens = new GameServer.GuildRecord { Id = GameServer.State.NextId(), Name = "Ravens", Master = master };
                ravens.Members.AddRange(new[] { master, member });
                master.Part<GameServer.GuildMember>().Guild = member.Part<GameServer.GuildMember>().Guild = ravens;
                master.Part<GameServer.GuildMember>().Grade = 2;
                GameServer.Guild.Guilds.Add(ravens);
            }
            vera.Do("click " + GuildTests.Menu, "wait 10", "click " + GuildTests.GuildSlot);
            Assert.True(vera.Until(() => GuildData.IsGuild()));
            vera.Do("click " + GuildTests.Screen + "/PanelGuildCommon/CloseButton", "wait 5", "click " + GuildTests.Menu, "wait 10",
                "click UI_WorldMap/UI/UI_MainCategory/ExitCollider/Exit_Step1");
            ugo.Say(Chat_CM_Protocol.CM_CHAT_WHISPER, "Vera", "hi Vera");
            ugo.Say(Chat_CM_Protocol.CM_CHAT_GUILD, "hello guild");
            Assert.True(vera.Until(() => vera.Do(Simple).Contains("hello guild")));
            vera.Do("click UI_Chatting/Panel_Simple/Btn_Open", "click " + Detail + "Group_Tab/Tab_Whisper");
            Assert.Contains("lb_guild_grade \"Ravens Master\"", vera.Do("show " + Detail + "Scroll View_Whisper"));
            vera.Do("click " + Detail + "Group_Tab/Tab_Guild");
            Assert.True(vera.Until(() => vera.Do("show " + Detail + "Scroll View").Contains("lb_guild_grade \"Master\"")));
        }

        /// <summary>Another player's chat connection: plain frames (size with header, id, body), as the chat server reads them.</summary>
        sealed class OtherChat : IDisposable
        {
            readonly Player game;
            readonly TcpClient tcp = new TcpClient();
            NetworkStream stream;

            OtherChat(Player game)
            {
                this.game = game;
            }

            public static OtherChat Join(Player game, string name)
            {
                GameServer.Hero hero = SocialTests.OtherHero(name);
                lock (GameServer.Server.Gate)
                    GameServer.Login.ExpectCheckIn(GameServer.Channel.Chat, hero.Account, s => s.Send(Chat_SM_Protocol.RESPONSE_ACCOUNT_CHECKIN, w => w.U16(0)));
                OtherChat chat = new OtherChat(game);
                chat.tcp.Connect("127.0.0.1", GameServer.Server.ChatPort);
                chat.stream = chat.tcp.GetStream();
                chat.Read(Chat_SM_Protocol.SM_ACCOUNT_READY_TO_CHECK_IN);
                byte[] sealedCheckIn = new byte[GameServer.Server.SealedSize];
                BitConverter.GetBytes(sealedCheckIn.Length).CopyTo(sealedCheckIn, 0);
                chat.stream.Write(sealedCheckIn, 0, sealedCheckIn.Length);
                chat.Read(Chat_SM_Protocol.RESPONSE_ACCOUNT_CHECKIN);
                chat.Send(Chat_CM_Protocol.CM_CHAT_CHANNEL_ENTER, new byte[0]);
                chat.Read(Chat_SM_Protocol.SM_CHAT_CHANNEL_ENTER);
                return chat;
            }

            /// <summary>A request of counted texts (a whisper: the nickname, then the line).</summary>
            public void Say(Chat_CM_Protocol id, params string[] texts)
            {
                List<byte> body = new List<byte>();
                foreach (string text in texts)
                {
                    body.AddRange(BitConverter.GetBytes((ushort)(text.Length + 1)));
                    body.AddRange(Encoding.Unicode.GetBytes(text + "\0"));
                }
                Send(id, body.ToArray());
            }

            void Send(Chat_CM_Protocol id, byte[] body)
            {
                List<byte> frame = new List<byte>(BitConverter.GetBytes(8 + body.Length));
                frame.AddRange(BitConverter.GetBytes((uint)id));
                frame.AddRange(body);
                stream.Write(frame.ToArray(), 0, frame.Count);
            }

            /// <summary>The next frame of that id (others are passed over) as UTF-16 text, the game running meanwhile.</summary>
            public string Read(Chat_SM_Protocol id)
            {
                Task<string> read = Task.Run(() =>
                {
                    while (true)
                    {
                        byte[] head = Exactly(8);
                        byte[] body = Exactly(BitConverter.ToInt32(head, 0) - 8);
                        if (BitConverter.ToUInt32(head, 4) == (uint)id)
                            return Encoding.Unicode.GetString(body);
                    }
                });
                Assert.True(game.Until(() => read.IsCompleted), "no " + id);
                return read.Result;
            }

            byte[] Exactly(int count)
            {
                byte[] b = new byte[count];
                for (int n = 0; n < count;)
                    n += stream.Read(b, n, count - n);
                return b;
            }

            public void Dispose()
            {
                tcp.Close();
            }
        }
    }
}
