using System;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using GameServer;
using MMO;
using Xunit;

namespace Game.Tests
{
    /// <summary>The party from the lobby's party panel against the stand-in server; the other player's side by a world connection of its own.</summary>
    public class PartyTests
    {
        const string Panel = "UI_WorldMap/UI/Common/Top_Left/UI_Party/Frame";

        /// <summary>The other player, in the lobby by a world connection of its own (its check-in and lobby info).</summary>
        internal static TcpClient Join(Player p, Hero other)
        {
            lock (Server.Gate)
                Login.ExpectCheckIn(Channel.World, other.Account, s => s.Hero = other);
            TcpClient tcp = new TcpClient("127.0.0.1", Server.WorldPort);
            byte[] checkIn = new byte[Server.SealedSize];
            BitConverter.GetBytes(checkIn.Length).CopyTo(checkIn, 0);
            tcp.GetStream().Write(checkIn);
            Assert.True(p.Until(() => { lock (Server.Gate) return State.SessionOf(other) != null; }));
            Send(tcp, WorldMap_CM_Protocol.LOBBY_CM_LOBBYINFO, new byte[0]);
            Assert.True(p.Until(() => WorldMapLobby.instance.GetPlayerInfo(Party.ObjectId(other)) != null));
            return tcp;
        }

        internal static void Send(TcpClient tcp, WorldMap_CM_Protocol id, byte[] body)
        {
            tcp.GetStream().Write(MmoPacketTests.Frame((WorldMap_SM_Protocol)id, body));
        }

        /// <summary>The other player joins and invites the player's hero, who accepts from the invite box: the other leads the party.</summary>
        static TcpClient InvitedBy(Player p, Hero leader, string name)
        {
            TcpClient tcp = Join(p, leader);
            Send(tcp, WorldMap_CM_Protocol.LOBBY_CM_PARTY_INVITE_INSERVER, BitConverter.GetBytes(Party.ObjectId(Hero(name))));
            Assert.True(p.Until(() => p.Active("UI_WorldMap/UI/Common/Top_Left/UI_Party/JoinParty/Member")));
            p.Do("click UI_WorldMap/UI/Common/Top_Left/UI_Party/JoinParty/Member/btn_Accept");
            Assert.True(p.Until(() => { lock (Server.Gate) return Hero(name).Part<PartyMember>().Party?.Master == leader; }));
            return tcp;
        }

        static Hero Hero(string name)
        {
            lock (Server.Gate)
                return State.HeroByName(name);
        }

        [Fact]
        public void AutoMatchPutsThePlayerInAPartyThatSeeksMembers()
        {
            using Player p = Player.ToLobby("7251", "Pim");
            // The second player's side, through the server's state: Bo (class and level 3) leads a party that seeks members.
            lock (Server.Gate)
            {
                Hero bo = new Hero { Id = State.NextId(), Name = "Bo", Class = 10101001, Level = 3 };
                State.Heroes[bo.Id] = bo;
                PartyRecord party = new PartyRecord { Id = State.NextId(), Master = bo, Matching = true };
                party.Members.Add(bo);
                bo.Part<PartyMember>().Party = party;
                Party.Parties.Insert(0, party);
            }

            p.Do("click " + Panel + "/Tab_Button/btn_party", "click " + Panel + "/Party_Info/Button_Group/btn_party_auto");
            Assert.True(p.Until(() => p.Active(Panel + "/Party_Info/Party_0/Object")));

            string screen = p.Do("show " + Panel + "/Party_Info/Party_0/Object");
            Assert.Contains("txt_name \"Bo\"", screen);
            Assert.Contains("txt_bg_level \"3\"", screen);
            Assert.Contains("spt_host", screen);
        }

        [Fact]
        public void APlayerAcceptsAnotherPlayersInviteAndLeavesFromThePartyPanel()
        {
            using Player p = Player.ToLobby("7254", "Ivo");
            // Bea, the other player, invites Ivo (his object id).
            Hero bea = SocialTests.OtherHero("Bea");
            using TcpClient tcp = Join(p, bea);
            Send(tcp, WorldMap_CM_Protocol.LOBBY_CM_PARTY_INVITE_INSERVER, BitConverter.GetBytes(Party.ObjectId(Hero("Ivo"))));

            Assert.True(p.Until(() => p.Active("UI_WorldMap/UI/Common/Top_Left/UI_Party/JoinParty/Member")));
            p.Do("click UI_WorldMap/UI/Common/Top_Left/UI_Party/JoinParty/Member/btn_Accept", "click " + Panel + "/Tab_Button/btn_party");
            Assert.True(p.Until(() => p.Active(Panel + "/Party_Info/Party_0/Object")));
            Assert.Contains("txt_name \"Bea\"", p.Do("show " + Panel + "/Party_Info/Party_0/Object"));
            lock (Server.Gate)
                Assert.Same(bea, Hero("Ivo").Part<PartyMember>().Party.Master);

            // Bea hands the party over; Ivo, its master now, leaves from the panel: its leave button, then the popup's accept; the panel empties.
            Send(tcp, WorldMap_CM_Protocol.LOBBY_CM_PARTY_DELEGATE, BitConverter.GetBytes((ulong)Hero("Ivo").Id));
            Assert.True(p.Until(() => NetworkData.UserInfo.instance.Party_HostNickName == "Ivo"));
            p.Do("click " + Panel + "/Party_Info/Button_Group/Start/btn_party_exile");
            Assert.True(p.Until(() => p.Active("UI_Common/Popup_TitleOneButton/Frame/SpriteFrame/ButtonOK")));
            p.Do("click UI_Common/Popup_TitleOneButton/Frame/SpriteFrame/ButtonOK");
            Assert.True(p.Until(() => !p.Active(Panel + "/Party_Info/Party_0/Object")));
            lock (Server.Gate)
                Assert.Null(Hero("Ivo").Part<PartyMember>().Party);
        }

        [Fact]
        public void WhenTheOtherMemberLeavesThePlayersPartyClosesOnTheServerToo()
        {
            using Player p = Player.ToLobby("7299", "Uma");
            // Kai invites Uma, she accepts: a party of two with no post.
            Hero kai = SocialTests.OtherHero("Kai");
            using TcpClient tcp = Join(p, kai);
            Send(tcp, WorldMap_CM_Protocol.LOBBY_CM_PARTY_INVITE_INSERVER, BitConverter.GetBytes(Party.ObjectId(Hero("Uma"))));
            Assert.True(p.Until(() => p.Active("UI_WorldMap/UI/Common/Top_Left/UI_Party/JoinParty/Member")));
            p.Do("click UI_WorldMap/UI/Common/Top_Left/UI_Party/JoinParty/Member/btn_Accept", "click " + Panel + "/Tab_Button/btn_party");
            Assert.True(p.Until(() => p.Active(Panel + "/Party_Info/Party_0/Object")));

            // Kai leaves: Uma's panel drops the party (a lone player's post button), and so does the server, so that her next post
            // opens a new party (listed after older posts) rather than titling the old one.
            Send(tcp, WorldMap_CM_Protocol.LOBBY_CM_PARTY_LEAVE, new byte[0]);
            Assert.True(p.Until(() => p.Active(Panel + "/Party_Info/Button_Group/Ready/btn_party_make")));
            Assert.False(p.Active(Panel + "/Party_Info/Party_0/Object"));
            lock (Server.Gate)
                Assert.Null(Hero("Uma").Part<PartyMember>().Party);
        }

        [Fact]
        public void APlayerJoinsABoardPostAndRunsTheParty()
        {
            using Player p = Player.ToLobby("7256", "Pia");
            // Dag, the other player, posts "Hunt" on the party board; he stands elsewhere in the lobby.
            Hero dag = SocialTests.OtherHero("Dag");
            using TcpClient tcp = Join(p, dag);
            lock (Server.Gate)
                dag.X = 33;
            Send(tcp, WorldMap_CM_Protocol.CM_PARTY_BOARD_INSERT, Encoding.Unicode.GetBytes("Hunt".PadRight(11, '\0')));
            Assert.True(p.Until(() => { lock (Server.Gate) return dag.Part<PartyMember>().Party?.BoardTitle == "Hunt"; }));

            // Pia opens the board (the panel's list button) and joins Dag's post.
            p.Do("click " + Panel + "/Tab_Button/btn_party", "click " + Panel + "/Party_Info/Button_Group/btn_party_list");
            const string post = "UI_WorldMap/UI/Common/Center/UI_PartyList/Frame/List_Group/Grid/UI_PartyList_Frame(Clone)";
            Assert.True(p.Until(() => p.Active(post)));
            Assert.Contains("lbl_title \"Hunt\"", p.Do("show " + post));
            p.Do("click " + post + "/Frame");
            Assert.True(p.Until(() => p.Active(Panel + "/Party_Info/Party_0/Object")));
            Assert.Contains("txt_name \"Dag\"", p.Do("show " + Panel + "/Party_Info/Party_0/Object"));
            // The panel's update went on past the post button's state: a member's leave button shows.
            Assert.True(p.Until(() => p.Active(Panel + "/Party_Info/Button_Group/Start/btn_party_exile")));

            // Move to Dag (his row's menu, the teleport's cost popup): for a move ticket the server warps Pia to his place, where the
            // town's entry puts her hero.
            p.Do("click " + Panel + "/Party_Info/Party_0/Object", "click " + Panel + "/Party_Info/Party_0/Move");
            Assert.True(p.Until(() => p.Active("UI_Common/Popup_TwoButton_Cost/Frame/ConfirmButton")));
            p.Do("click UI_Common/Popup_TwoButton_Cost/Frame/ConfirmButton");
            Assert.True(p.Until(() => WorldMapLobby.instance?.GetLocalPlayerController()?.transform.position.x == 33f, 20000));
            Assert.Equal(4, GameItem.instance.GetItemCount(ProductType.MaterialItem, (int)World.MoveTicket));
            p.Do("click " + Panel + "/Tab_Button/btn_party");
            Assert.True(p.Until(() => p.Active(Panel + "/Party_Info/Party_0/Object")));

            // Summon the party (the call button, its popup's accept): Dag's game hears Pia's call.
            p.Do("click " + Panel + "/Party_Info/Party_0/Object", "click " + Panel + "/Party_Info/Party_0/Call");
            Assert.True(p.Until(() => p.Active("UI_Common/Popup_TitleOneButton/Frame/SpriteFrame/ButtonOK")));
            p.Do("click UI_Common/Popup_TitleOneButton/Frame/SpriteFrame/ButtonOK");
            byte[] help = BitConverter.GetBytes((uint)WorldMap_SM_Protocol.SM_PARTY_HELP);
            byte[] heard = new byte[65536];
            int got = 0;
            Assert.True(p.Until(() =>
            {
                while (tcp.Available > 0 && got < heard.Length)
                    got += tcp.GetStream().Read(heard, got, heard.Length - got);
                return Enumerable.Range(0, Math.Max(0, got - 3)).Any(i => heard.Skip(i).Take(4).SequenceEqual(help));
            }));

            // Dag hands the party over to Pia; she kicks him from his row (the host's menu), he joins its post again and Pia hands it
            // back to him. (In a party the panel's post button is hidden: its post stays on the board.)
            Send(tcp, WorldMap_CM_Protocol.LOBBY_CM_PARTY_DELEGATE, BitConverter.GetBytes((ulong)Hero("Pia").Id));
            Assert.True(p.Until(() => NetworkData.UserInfo.instance.Party_HostNickName == "Pia"));
            p.Do("click " + Panel + "/Party_Info/Party_0/Object", "click " + Panel + "/Party_Info/Party_0/Depor");
            Assert.True(p.Until(() => p.Active("UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/ButtonOne")));
            p.Do("click UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/ButtonOne");
            Assert.True(p.Until(() => !p.Active(Panel + "/Party_Info/Party_0/Object")));
            long board;
            lock (Server.Gate)
            {
                Assert.Null(dag.Part<PartyMember>().Party);
                board = Hero("Pia").Part<PartyMember>().Party.Id;
            }
            Send(tcp, WorldMap_CM_Protocol.CM_PARTY_BOARD_SUBSCRIBE, BitConverter.GetBytes((ulong)board));
            Assert.True(p.Until(() => p.Do("show " + Panel + "/Party_Info/Party_0/Object").Contains("txt_name \"Dag\"")));
            p.Do("click " + Panel + "/Party_Info/Party_0/Object", "click " + Panel + "/Party_Info/Party_0/Mandate");
            Assert.True(p.Until(() => p.Active("UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/ButtonOne")));
            p.Do("click UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/ButtonOne");
            Assert.True(p.Until(() => { lock (Server.Gate) return dag.Part<PartyMember>().Party?.Master == dag; }));

            // The world map (the minimap's button) marks Dag, the party's other member, beside Pia.
            const string Icons = "SupportManager/UI_WorldMap(Clone)/Camera/Main/ZoneMap/SubMap/PlayerIcon/";
            p.Do("wait 10", "click UI_WorldMap/UI/Common/Top_Right/UI_MiniMap/Map");
            Assert.True(p.Until(() => p.Active(Icons + "Player_01")));
            Assert.True(p.Active(Icons + "Player_02"));
        }

        [Fact]
        public void AMemberFollowsTheMasterThroughTheMastersPortal()
        {
            using Player p = Player.ToLobby("7259", "Ola");
            // Ned, the other player, invites Ola; she accepts: Ned leads the party.
            Hero ned = SocialTests.OtherHero("Ned");
            using TcpClient tcp = InvitedBy(p, ned, "Ola");

            // Ned takes the town's field portal (the lobby's map 2): Ola's game shows the party move alarm; its button opens the
            // answer box, whose accept takes her through the same portal to the field.
            Send(tcp, WorldMap_CM_Protocol.LOBBY_CM_MAP_PORTALWARP, BitConverter.GetBytes(2));
            Assert.True(p.Until(() => p.Active("UI_WorldMap/UI/Common/PartyMove_Alarm")));
            p.Do("click UI_WorldMap/UI/Common/PartyMove_Alarm/Popup/action/btn_alarm");
            Assert.True(p.Until(() => p.Active("UI_WorldMap/UI/Common/PartyMove_AnswerBox/Frame/Action/Accept/spt_bg")));
            p.Do("click UI_WorldMap/UI/Common/PartyMove_AnswerBox/Frame/Action/Accept/spt_bg");
            Assert.True(p.Until(() => p.Scene == "Level_Field_A", 20000));
        }

        // The master's guild lobby (the town's map 1, World_Portal 3) takes only him: the member's game is not asked.
        [Fact]
        public void TheMastersGuildLobbyPortalAsksNoMember()
        {
            using Player p = Player.ToLobby("7263", "Eda");
            Hero tom = SocialTests.OtherHero("Tom");
            using TcpClient tcp = InvitedBy(p, tom, "Eda");

            Send(tcp, WorldMap_CM_Protocol.LOBBY_CM_MAP_PORTALWARP, BitConverter.GetBytes(1));
            Assert.True(p.Until(() => { lock (Server.Gate) return tom.Part<Place>().Scene == 2003; }));
            p.Do("wait 30");
            Assert.False(p.Active("UI_WorldMap/UI/Common/PartyMove_Alarm"));
        }

        // The leader enters the party dungeon first (the town's indun portal, World_Portal 5); the member's alarm shows
        // its raid popup, and its sign board's entry takes her in after him.
        [Fact]
        public void AMemberEntersThePartyDungeonAfterTheLeader()
        {
            using Player p = Player.ToLobby("7482", "Vea");
            Hero rex = SocialTests.OtherHero("Rex");
            using TcpClient tcp = InvitedBy(p, rex, "Vea");

            Send(tcp, WorldMap_CM_Protocol.LOBBY_CM_MAP_PORTALWARP, BitConverter.GetBytes(5));
            const string Alarm = "UI_WorldMap/UI/Common/PartyMove_Alarm/Popup";
            Assert.True(p.Until(() => p.Active(Alarm + "/raid")));
            Assert.Contains("lb_dungeon_name \"Orc Den\"", p.Do("show " + Alarm + "/raid"));
            p.Do("click " + Alarm + "/action/btn_alarm");
            Assert.True(p.Until(() => p.Active("UI_WorldMap/UI/Common/RaidDungeon_SignBoard/Obj_Board/Button/btn_open")));
            p.Do("click UI_WorldMap/UI/Common/RaidDungeon_SignBoard/Obj_Board/Button/btn_open");
            Assert.True(p.Until(() => p.Scene == "Level_Indun_A", 20000));
        }

        [Fact]
        public void ALeaderInTheFieldSeesAMemberJoinHerPostAndStillLeadsHimBackInTown()
        {
            using Player p = Player.ToLobby("7480", "Lia");
            Hero kip = SocialTests.OtherHero("Kip");
            using TcpClient tcp = Join(p, kip);
            p.Do("click " + Panel + "/Tab_Button/btn_party", "click " + Panel + "/Party_Info/Button_Group/Ready/btn_party_make",
                "type UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/Input Hunt");
            Assert.True(p.Until(() => { lock (Server.Gate) return Hero("Lia").Part<PartyMember>().Party?.BoardTitle == "Hunt"; }));
            p.Do("wait 10", "click LobbyUI/Btn_GoToField");
            Assert.True(p.Until(() => p.Scene == "Level_Field_A" && WorldMap_FieldManager.instance.GetLocalPlayerController() != null, 20000));

            // Kip joins her post while she is in the field: her field panel hears it (a field's packet).
            Send(tcp, WorldMap_CM_Protocol.CM_PARTY_BOARD_SUBSCRIBE, BitConverter.GetBytes((ulong)Hero("Lia").Part<PartyMember>().Party.Id));
            p.Do("click " + Panel + "/Tab_Button/btn_party");
            Assert.True(p.Until(() => p.Do("show " + Panel + "/Party_Info/Party_0/Object").Contains("txt_name \"Kip\"")));

            // Back in town (the town's entry clears the panel): the party comes again after the lobby's info.
            p.Do("click " + Panel + "/Party_Info/Button_Group/btn_lobby");
            Assert.True(p.Until(() => p.Active("UI_Common/Tooltip_TwoButton/SpriteFrame/ButtonOK")));
            p.Do("click UI_Common/Tooltip_TwoButton/SpriteFrame/ButtonOK");
            Assert.True(p.Until(() => p.Scene == Player.Lobby && WorldMapLobby.instance?.GetLocalPlayerController() != null, 20000));
            p.Do("click " + Panel + "/Tab_Button/btn_party");
            Assert.True(p.Until(() => p.Do("show " + Panel + "/Party_Info/Party_0/Object").Contains("txt_name \"Kip\"")));

            // She takes her post off the board (the list's delete and its popup), which the other tests read.
            p.Do("click " + Panel + "/Party_Info/Button_Group/btn_party_list");
            Assert.True(p.Until(() => p.Active("UI_WorldMap/UI/Common/Center/UI_PartyList/Frame/Top_Border/Delete")));
            p.Do("wait 10", "click UI_WorldMap/UI/Common/Center/UI_PartyList/Frame/Top_Border/Delete");
            Assert.True(p.Until(() => p.Active("UI_Common/Popup_TitleOneButton/Frame/SpriteFrame/ButtonOK")));
            p.Do("click UI_Common/Popup_TitleOneButton/Frame/SpriteFrame/ButtonOK");
            Assert.True(p.Until(() => { lock (Server.Gate) return Hero("Lia").Part<PartyMember>().Party.BoardTitle == null; }));
        }

        [Fact]
        public void ThePartyPanelsLobbyButtonTakesThePlayerFromTheFieldBackToTown()
        {
            using Player p = Player.ToLobby("7463", "Ludo");
            p.Do("wait 10", "click LobbyUI/Btn_GoToField");
            Assert.True(p.Until(() => p.Scene == "Level_Field_A" && WorldMap_FieldManager.instance.GetLocalPlayerController() != null, 20000));

            // The lobby button asks by the common yes/no tooltip; its yes checks out of the field and loads the town, whose
            // lobby connects and checks in (the stand-in server then sends the lobby's info).
            p.Do("click " + Panel + "/Tab_Button/btn_party", "click " + Panel + "/Party_Info/Button_Group/btn_lobby");
            Assert.True(p.Until(() => p.Active("UI_Common/Tooltip_TwoButton/SpriteFrame/ButtonOK")));
            Assert.Contains("for the lobby?", p.Do("show UI_Common/Tooltip_TwoButton/SpriteFrame/LabelContent"));
            p.Do("click UI_Common/Tooltip_TwoButton/SpriteFrame/ButtonOK");
            Assert.True(p.Until(() => p.Scene == "Level_ComLobby_A" && p.Do("show UI_WorldMap/UI/NickNames").Contains("LabelNickName \"Ludo\""), 20000));
        }
    }
}
