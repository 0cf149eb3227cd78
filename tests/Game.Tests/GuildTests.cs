using System;
using System.Linq;
using System.Net.Sockets;
using GameServer;
using MMO;
using Xunit;

namespace Game.Tests
{
    /// <summary>Guilds: the guild screen against the stand-in server.</summary>
    public class GuildTests
    {
        internal const string Screen = "SupportManager/GuildManagement(Clone)/PanelGuild";
        internal const string Menu = "UI_WorldMap/UI/Common/Top_Right/btn_Menu";
        internal const string GuildSlot = "UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_13/btn_icon";

        [Fact]
        public void APlayerWithoutAGuildCreatesOneAndAnotherFindsIt()
        {
            using Player p = Player.ToLobby("7252", "Gia");
            p.Do("click " + Menu, "wait 10", "click " + GuildSlot);
            Assert.True(p.Until(() => p.Active(Screen + "/MyGuildNoJoined/CreateGuildButton")));

            p.Do("click " + Screen + "/MyGuildNoJoined/CreateGuildButton", "wait 5",
                "type " + Screen + "/CreateGuild/GuildInfo/Input Ravens", "click " + Screen + "/CreateGuild/CreateButton");
            Assert.True(p.Until(() => GuildData.IsGuild() && p.Active(Screen + "/MyGuildJoined")));
            Assert.Contains("LabelGuildNameLevel \"LV.1 Ravens\"", p.Do("show " + Screen + "/MyGuildJoined/GuildInfo"));
            Assert.Contains("LabelName \"Gia\"", p.Do("show " + Screen + "/MyGuildJoined/Scroll View"));

            // The guild is found by its name (the search tab), as another player finds it; the server holds its leader.
            p.Do("click " + Screen + "/Tabs/GuildSearch");
            Assert.True(p.Until(() => p.Active(Screen + "/GuildSearch/Scroll/Scroll View/GuildScrollItemInGuildSearch(Clone)")));
            string found = p.Do("show " + Screen + "/GuildSearch/Scroll/Scroll View");
            Assert.Contains("LabelName \"Ravens\"", found);
            Assert.Contains("LabelMaster \"Gia\"", found);
            lock (Server.Gate)
                Assert.Equal("Gia", Guild.Guilds.Find(g => g.Name == "Ravens").Master.Name);
        }

        // A guild of the stand-in's whose master is the given hero (grade 2), taking members by JoinType.
        static GuildRecord MastersGuild(Hero master, string name, string joinType)
        {
            lock (Server.Gate)
            {
                GuildRecord guild = new GuildRecord { Id = State.NextId(), Name = name, JoinType = joinType, Master = master };
                guild.Members.Add(master);
                master.Part<GameServer.GuildMember>().Guild = guild;
                master.Part<GameServer.GuildMember>().Grade = 2;
                Guild.Guilds.Add(guild);
                return guild;
            }
        }

        // A guild that takes no one ("B", another player's): its application is refused with the server's error text, and so is a new guild under its name.
        [Fact]
        public void APlayerAppliesToAClosedGuildAndIsRefused()
        {
            using Player p = Player.ToLobby("7261", "Lev");
            Hero moe = new Hero { Id = State.NextId(), Name = "Moe", Class = 10101001, Level = 2 };
            lock (Server.Gate)
                State.Heroes[moe.Id] = moe;
            GuildRecord shut = MastersGuild(moe, "Shut", "B");
            p.Do("click " + Menu, "wait 10", "click " + GuildSlot);
            Assert.True(p.Until(() => p.Active(Screen + "/Tabs/GuildSearch")));
            p.Do("click " + Screen + "/Tabs/GuildSearch");
            string rows = Screen + "/GuildSearch/Scroll/Scroll View/GuildScrollItemInGuildSearch(Clone)#", row = null;
            Assert.True(p.Until(() => (row = rows + Enumerable.Range(1, 9).FirstOrDefault(i => p.Do("show " + rows + i + "/LabelName").Contains("\"Shut\""))) != rows + 0));
            p.Do("click " + row, "wait 5", "click " + Screen + "/DetailInfo/ApplyJoinButton");
            Assert.True(p.Until(() => p.Do("show UI_Common/Tooltip").Contains("This guild takes no new members.")));
            // A guild of his own under that guild's name is refused too (the name is taken).
            p.Do("click " + Screen + "/Tabs/MyGuild", "wait 5", "click " + Screen + "/MyGuildNoJoined/CreateGuildButton", "wait 5",
                "type " + Screen + "/CreateGuild/GuildInfo/Input Shut", "click " + Screen + "/CreateGuild/CreateButton");
            Assert.True(p.Until(() => p.Do("show UI_Common/Tooltip").Contains("That guild name is taken.")));
            Assert.False(GuildData.IsGuild());
            lock (Server.Gate)
                Assert.Equal(new[] { "Moe" }, shut.Members.ConvertAll(h => h.Name));
        }

        // The search options (the search panel's option button): a minimum of members above the guild's drops it from the list.
        [Fact]
        public void APlayerNarrowsTheGuildSearchByItsOptions()
        {
            using Player p = Player.ToLobby("7262", "Uma");
            lock (Server.Gate)
            {
                Hero ned = new Hero { Id = State.NextId(), Name = "Ned", Class = 10101001, Level = 2 };
                GuildRecord owls = new GuildRecord { Id = State.NextId(), Name = "Owls", Master = ned };
                owls.Members.Add(ned);
                Guild.Guilds.Add(owls);
            }
            p.Do("click " + Menu, "wait 10", "click " + GuildSlot);
            Assert.True(p.Until(() => p.Active(Screen + "/Tabs/GuildSearch")));
            string row = Screen + "/GuildSearch/Scroll/Scroll View/GuildScrollItemInGuildSearch(Clone)";
            p.Do("click " + Screen + "/Tabs/GuildSearch", "wait 5", "type " + Screen + "/GuildSearch/Input Owls", "click " + Screen + "/GuildSearch/SearchButton");
            Assert.True(p.Until(() => p.Do("show " + row).Contains("LabelName \"Owls\"")));
            // A text longer than any guild's name (over 11 characters) finds none: the list empties; "Owls" finds it again.
            p.Do("type " + Screen + "/GuildSearch/Input OwlsOfTheNight", "click " + Screen + "/GuildSearch/SearchButton");
            Assert.True(p.Until(() => !p.Active(row)));
            p.Do("type " + Screen + "/GuildSearch/Input Owls", "click " + Screen + "/GuildSearch/SearchButton");
            Assert.True(p.Until(() => p.Active(row)));
            p.Do("click " + Screen + "/GuildSearch/SearchOptionButton", "wait 5", "click " + Screen + "/SearchOption/Min/PlusButton", "wait 5");
            Assert.Contains("LabelValue \"2\"", p.Do("show " + Screen + "/SearchOption/Min"));
            p.Do("click " + Screen + "/SearchOption/CloseButton", "wait 5", "click " + Screen + "/GuildSearch/SearchButton");
            Assert.True(p.Until(() => !p.Active(row)));
        }

        // The create panel's join type (approval, "M"): an applicant (another player's game) waits, the master's screen marks
        // it; the master rejects him from the applicant tab, and the mark goes.
        [Fact]
        public void AMasterMakesAGuildThatTakesApplicationsAndRejectsOne()
        {
            using Player p = Player.ToLobby("7259", "Ivo");
            p.Do("click " + Menu, "wait 10", "click " + GuildSlot);
            Assert.True(p.Until(() => p.Active(Screen + "/MyGuildNoJoined/CreateGuildButton")));
            p.Do("click " + Screen + "/MyGuildNoJoined/CreateGuildButton", "wait 5", "type " + Screen + "/CreateGuild/GuildInfo/Input Cranes",
                "click " + Screen + "/CreateGuild/GuildType/CheckboxNeedApprove", "wait 2");
            Assert.True(p.Active(Screen + "/CreateGuild/GuildType/CheckboxNeedApprove/SpriteClicked"));
            p.Do("click " + Screen + "/CreateGuild/CreateButton");
            Assert.True(p.Until(() => GuildData.IsGuild()));
            GuildRecord cranes;
            lock (Server.Gate)
                cranes = Guild.Guilds.Find(g => g.Name == "Cranes");
            Assert.Equal("M", cranes.JoinType);
            // The new guild's master hears that no application waits: no mark.
            Assert.True(p.Until(() => p.Active(Screen + "/MyGuildJoined/GuildInfo/Buttons/GuildManagementButton")));
            Assert.True(p.Until(() => !GuildData.GetIsApproval() && !p.Active(Screen + "/MyGuildJoined/GuildInfo/Buttons/GuildManagementButton/SpriteDirty")));
            using TcpClient jo = PartyTests.Join(p, SocialTests.OtherHero("Jo"));
            PartyTests.Send(jo, WorldMap_CM_Protocol.CM_GUILD_MEMBER_REGIST, BitConverter.GetBytes(cranes.Id));
            Assert.True(p.Until(() => p.Active(Screen + "/MyGuildJoined/GuildInfo/Buttons/GuildManagementButton/SpriteDirty")));
            // Jo cancels (the mark goes) and applies again (it is back).
            PartyTests.Send(jo, WorldMap_CM_Protocol.CM_GUILD_MEMBER_APPROVAL_MYINFO_DELETE, BitConverter.GetBytes(cranes.Id));
            Assert.True(p.Until(() => !p.Active(Screen + "/MyGuildJoined/GuildInfo/Buttons/GuildManagementButton/SpriteDirty")));
            PartyTests.Send(jo, WorldMap_CM_Protocol.CM_GUILD_MEMBER_REGIST, BitConverter.GetBytes(cranes.Id));
            Assert.True(p.Until(() => p.Active(Screen + "/MyGuildJoined/GuildInfo/Buttons/GuildManagementButton/SpriteDirty")));
            // The menu's guild row shows the red dot too (SM_GUILD_MEMBER_APPROVAL_EXISTINFO, NoticeManager).
            p.Do("click " + Screen + "/PanelGuildCommon/CloseButton", "wait 10", "click " + Menu, "wait 20");
            Assert.True(p.Active(GuildSlot.Replace("btn_icon", "spt_dirty")));
            p.Do("click " + GuildSlot);
            Assert.True(p.Until(() => p.Active(Screen + "/MyGuildJoined/GuildInfo/Buttons/GuildManagementButton")));
            p.Do("click " + Screen + "/MyGuildJoined/GuildInfo/Buttons/GuildManagementButton", "wait 5", "click " + Screen + "/Management/JoinTab");
            string applicant = Screen + "/Management/ScrollViewJoinApplied/GuildScrollItemGuildMember(Clone)";
            Assert.True(p.Until(() => p.Active(applicant)));
            Assert.True(p.Active(Screen + "/Management/GuildApplicationButton/SpriteDirty"));
            p.Do("click " + applicant + "/SpriteFrame/RejectJoinButton");
            Assert.True(p.Until(() => !p.Active(applicant) && !p.Active(Screen + "/Management/GuildApplicationButton/SpriteDirty")));
            lock (Server.Gate)
                Assert.Empty(cranes.Applicants);
        }

        // The player applies to an approval guild, whose master (another player's game) approves him; when he leaves, the
        // no-guild panel lists no application (the approved one ended with the join).
        [Fact]
        public void AnApprovedApplicantWhoLeavesHasNoApplicationListed()
        {
            using Player p = Player.ToLobby("7264", "Pia");
            Hero rex = SocialTests.OtherHero("Rex");
            MastersGuild(rex, "Larks", "M");
            p.Do("click " + Menu, "wait 10", "click " + GuildSlot);
            Assert.True(p.Until(() => p.Active(Screen + "/Tabs/GuildSearch")));
            p.Do("click " + Screen + "/Tabs/GuildSearch", "wait 5", "type " + Screen + "/GuildSearch/Input Larks", "click " + Screen + "/GuildSearch/SearchButton");
            string row = Screen + "/GuildSearch/Scroll/Scroll View/GuildScrollItemInGuildSearch(Clone)", applied = Screen + "/MyGuildNoJoined/Scroll View/GuildScrollItemApplingGuild(Clone)";
            Assert.True(p.Until(() => p.Do("show " + row).Contains("LabelName \"Larks\"")));
            p.Do("click " + row, "wait 5", "click " + Screen + "/DetailInfo/ApplyJoinButton", "wait 5", "click " + Screen + "/Tabs/MyGuild");
            Assert.True(p.Until(() => p.Active(applied)));
            using TcpClient rexGame = PartyTests.Join(p, rex);
            PartyTests.Send(rexGame, WorldMap_CM_Protocol.CM_GUILD_MEMBER_APPROVAL, BitConverter.GetBytes(State.HeroByName("Pia").Id));
            Assert.True(p.Until(() => GuildData.IsGuild()));
            p.Do("click " + Screen + "/Tabs/MyGuild");
            Assert.True(p.Until(() => p.Active(Screen + "/MyGuildJoined/GuildInfo/Buttons/DropOutButton")));
            p.Do("click " + Screen + "/MyGuildJoined/GuildInfo/Buttons/DropOutButton", "wait 5", "click UI_Common/Popup_TwoButton/Frame/SpriteFrame/ButtonOK");
            Assert.True(p.Until(() => !GuildData.IsGuild() && p.Active(Screen + "/MyGuildNoJoined/CreateGuildButton")));
            Assert.False(p.Active(applied));
        }

        // Another player in the town (PartyTests.Join: his world connection) joins a guild: the player's tag of him shows it at once.
        [Fact]
        public void AnotherPlayersNewGuildShowsOnHisTag()
        {
            using Player p = Player.ToLobby("7265", "Tia");
            GuildRecord swans = MastersGuild(SocialTests.OtherHero("Rol"), "Swans", "A");
            using TcpClient zed = PartyTests.Join(p, SocialTests.OtherHero("Zed"));
            Assert.True(p.Until(() => p.Do("show UI_WorldMap/UI/NickNames").Contains("LabelNickName \"Zed\"")));
            PartyTests.Send(zed, WorldMap_CM_Protocol.CM_GUILD_MEMBER_REGIST, BitConverter.GetBytes(swans.Id));
            Assert.True(p.Until(() => p.Do("show UI_WorldMap/UI/NickNames").Contains("LabelGuild \"Swans\"")));
        }

        // In the field: a hero who leaves his guild from the guild screen there sees his own tag lose it at once.
        [Fact]
        public void AHeroWhoLeavesInTheFieldLosesTheGuildOnHisOwnTag()
        {
            using Player p = Player.ToLobby("7266", "Gus");
            MastersGuild(State.HeroByName("Gus"), "Herons", "A");
            p.Do("wait 10", "click LobbyUI/Btn_GoToField");
            Assert.True(p.Until(() => p.Scene == "Level_Field_A" && WorldMap_FieldManager.instance.GetLocalPlayerController() != null, 20000));
            p.Do("stick -1 0 60", "wait 30");
            Assert.True(p.Until(() => p.Do("show UI_WorldMap/UI/NickNames").Contains("LabelGuild \"Herons\"")));
            p.Do("click " + Menu, "wait 10", "click " + GuildSlot);
            Assert.True(p.Until(() => p.Active(Screen + "/MyGuildJoined/GuildInfo/Buttons/DropOutButton")));
            p.Do("click " + Screen + "/MyGuildJoined/GuildInfo/Buttons/DropOutButton", "wait 5", "click UI_Common/Popup_TwoButton/Frame/SpriteFrame/ButtonOK");
            Assert.True(p.Until(() => !GuildData.IsGuild() && p.Active(Screen + "/MyGuildNoJoined/CreateGuildButton")));
            Assert.True(p.Until(() => !p.Do("show UI_WorldMap/UI/NickNames").Contains("LabelGuild \"Herons\"")));
        }

        // The guild's rename (the joined panel's button, UI_Common's rename popup: an empty or taken name is refused); after it the
        // screen's close button, then the menu's exit, bring the chat back.
        [Fact]
        public void AMasterRenamesHisGuildAndClosesTheScreenBackToTheChat()
        {
            using Player p = Player.ToLobby("7260", "Kai");
            p.Do("click " + Menu, "wait 10", "click " + GuildSlot);
            Assert.True(p.Until(() => p.Active(Screen + "/MyGuildNoJoined/CreateGuildButton")));
            p.Do("click " + Screen + "/MyGuildNoJoined/CreateGuildButton", "wait 5", "type " + Screen + "/CreateGuild/GuildInfo/Input Kites",
                "click " + Screen + "/CreateGuild/CreateButton");
            Assert.True(p.Until(() => p.Active(Screen + "/MyGuildJoined/GuildInfo/Buttons/GuildNameChangeButton")));
            const string Popup = "UI_Common/Popup_NameChange";
            p.Do("click " + Screen + "/MyGuildJoined/GuildInfo/Buttons/GuildNameChangeButton", "wait 5", "type " + Popup + "/InputGroup/InputName", "click " + Popup + "/Btn_Confirm");
            Assert.True(p.Until(() => p.Do("show UI_Common/Tooltip").Contains("That guild name is too short or too long.")));
            p.Do("type " + Popup + "/InputGroup/InputName Kites", "click " + Popup + "/Btn_Confirm");
            Assert.True(p.Until(() => p.Do("show UI_Common/Tooltip").Contains("That guild name is taken.")));
            p.Do("type " + Popup + "/InputGroup/InputName Hawks", "click " + Popup + "/Btn_Confirm");
            Assert.True(p.Until(() => p.Do("show " + Screen + "/MyGuildJoined/GuildInfo").Contains("LabelGuildNameLevel \"LV.1 Hawks\"")));

            p.Do("click " + Screen + "/PanelGuildCommon/CloseButton", "wait 5", "click " + Menu, "wait 10", "click UI_WorldMap/UI/UI_MainCategory/ExitCollider/Exit_Step1");
            Assert.True(p.Until(() => p.Active("UI_Chatting/Panel_Simple/Btn_Open") && !p.Active(Screen)));
        }

        /// <summary>The row of the member list whose name is the given one (PATH#N of the rows).</summary>
        static string Row(Player p, string name)
        {
            string rows = Screen + "/Management/ScrollViewGuildMember/GuildScrollItemGuildMember(Clone)";
            for (int i = 1; i <= 4; i++)
                if (p.Do("show " + rows + "#" + i + "/SpriteFrame/Info/LabelName").Contains("\"" + name + "\""))
                    return rows + "#" + i;
            return null;
        }

        [Fact]
        public void TheMasterRunsHisGuildFromTheManagementPanel()
        {
            using Player p = Player.ToLobby("7253", "Hana");
            // Hana leads Owls (join on approval) with Cy; Bo has applied: the other players' side, through the server's state.
            GuildRecord owls;
            Hero bo = new Hero { Id = State.NextId(), Name = "Bo", Class = 10101001, Level = 3 };
            Hero cy = new Hero { Id = State.NextId(), Name = "Cy", Class = 10101001, Level = 2 };
            lock (Server.Gate)
            {
                Hero hana = State.HeroByName("Hana");
                owls = new GuildRecord { Id = State.NextId(), Name = "Owls", JoinType = "M", Master = hana };
                owls.Members.AddRange(new[] { hana, cy });
                hana.Part<GameServer.GuildMember>().Guild = owls;
                hana.Part<GameServer.GuildMember>().Grade = 2;
                cy.Part<GameServer.GuildMember>().Guild = owls;
                owls.Applicants.Add(bo);
                State.Heroes[bo.Id] = bo;
                State.Heroes[cy.Id] = cy;
                Guild.Guilds.Add(owls);
            }
            p.Do("click " + Menu, "wait 10", "click " + GuildSlot);
            Assert.True(p.Until(() => p.Active(Screen + "/Tabs/MyGuild")));
            p.Do("click " + Screen + "/Tabs/MyGuild");
            Assert.True(p.Until(() => GuildData.GetGuildEntity()?.name == "Owls" && p.Active(Screen + "/MyGuildJoined/GuildInfo/Buttons/GuildManagementButton")));

            // Approve Bo from the applicant tab.
            p.Do("click " + Screen + "/MyGuildJoined/GuildInfo/Buttons/GuildManagementButton", "wait 5", "click " + Screen + "/Management/JoinTab");
            string applicant = Screen + "/Management/ScrollViewJoinApplied/GuildScrollItemGuildMember(Clone)";
            Assert.True(p.Until(() => p.Active(applicant)));
            Assert.Contains("LabelNameJoinApplied \"Bo\"", p.Do("show " + applicant));
            p.Do("click " + applicant + "/SpriteFrame/ApproveJoinButton");
            Assert.True(p.Until(() => GuildData.GetMembers().Exists(m => m.nickName == "Bo")));
            lock (Server.Gate)
                Assert.Contains(bo, owls.Members);

            // Promote Bo and Cy; demote Cy again: the server's grades and the rows' frames (a sub-leader's) follow.
            p.Do("click " + Screen + "/Management/MemberTab");
            Assert.True(p.Until(() => Row(p, "Bo") != null));
            p.Do("click " + Row(p, "Bo") + "/SpriteBottomFrame/ButtonPromotion");
            Assert.True(p.Until(() => p.Do("show " + Row(p, "Bo")).Contains("SpriteIconBG sprite=item_bg_02")));
            p.Do("click " + Row(p, "Cy") + "/SpriteBottomFrame/ButtonPromotion");
            Assert.True(p.Until(() => GuildData.GetMemberEntity(cy.Id)?.memberGrade == 1));
            p.Do("click " + Row(p, "Cy") + "/SpriteBottomFrame/ButtonDemotion");
            Assert.True(p.Until(() => GuildData.GetMemberEntity(cy.Id)?.memberGrade == 0));
            lock (Server.Gate)
                Assert.Equal(new[] { 1, 0 }, new[] { bo.Part<GameServer.GuildMember>().Grade, cy.Part<GameServer.GuildMember>().Grade });

            // Expel Cy (the two-button popup's accept): his row goes, the server's guild loses him.
            p.Do("click " + Row(p, "Cy") + "/SpriteBottomFrame/ButtonDeportation");
            Assert.True(p.Until(() => p.Active("UI_Common/Popup_TwoButton/Frame/SpriteFrame/ButtonOK")));
            p.Do("click UI_Common/Popup_TwoButton/Frame/SpriteFrame/ButtonOK");
            Assert.True(p.Until(() => !GuildData.GetMembers().Exists(m => m.nickName == "Cy")));
            lock (Server.Gate)
                Assert.DoesNotContain(cy, owls.Members);

            // Hand the guild over to Bo (the title popup's accept): Bo leads, Hana is a sub-leader.
            p.Do("click " + Row(p, "Bo") + "/SpriteBottomFrame/ButtonMandate");
            Assert.True(p.Until(() => p.Active("UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/ButtonTwo")));
            p.Do("click UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/ButtonTwo");
            Assert.True(p.Until(() => GuildData.GetMemberEntity(bo.Id)?.memberGrade == 2));
            lock (Server.Gate)
                Assert.Same(bo, owls.Master);

            // Hana signs up for the guild war (the sign-up: the joined panel's war button), then leaves from that
            // panel (the popup's accept): the screen is the no-guild one again.
            p.Do("click " + Screen + "/Management/CloseButton", "wait 5", "click " + Screen + "/MyGuildJoined/GuildInfo/Buttons/EnterWarButton");
            Assert.True(p.Until(() => GuildData.GetMyEntity()?.isEntryWar == 1));
            lock (Server.Gate)
                Assert.True(State.HeroByName("Hana").Part<GameServer.GuildMember>().EntryWar);
            p.Do("click " + Screen + "/MyGuildJoined/GuildInfo/Buttons/DropOutButton");
            Assert.True(p.Until(() => p.Active("UI_Common/Popup_TwoButton/Frame/SpriteFrame/ButtonOK")));
            p.Do("click UI_Common/Popup_TwoButton/Frame/SpriteFrame/ButtonOK");
            Assert.True(p.Until(() => !GuildData.IsGuild() && p.Active(Screen + "/MyGuildNoJoined/CreateGuildButton")));
            lock (Server.Gate)
                Assert.Equal(new[] { bo }, owls.Members);
        }

        [Fact]
        public void AMasterSendsHisGuildToWarFromTheGuildLobby()
        {
            using Player p = Player.ToLobby("7258", "Vik");
            // Bears (Bru's guild) is another guild of this run, so the war has an opponent (the other player's side, through the server's state).
            lock (Server.Gate)
            {
                Hero bru = new Hero { Id = State.NextId(), Name = "Bru", Class = 10101001, Level = 4 };
                State.Heroes[bru.Id] = bru;
                GuildRecord bears = new GuildRecord { Id = State.NextId(), Name = "Bears", Master = bru };
                bears.Members.Add(bru);
                bru.Part<GameServer.GuildMember>().Guild = bears;
                Guild.Guilds.Add(bears);
            }
            // In the guild lobby Vik makes his guild: the shortcut bar shows the master's participation button.
            const string Bar = "UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/";
            p.Do("click LobbyUI/Btn_GoToGuildLobby");
            Assert.True(p.Until(() => p.Scene == "Level_GuildLobby_A" && WorldMapLobby.instance?.GetLocalPlayerController() != null));
            p.Do("click " + Menu, "wait 10", "click " + GuildSlot);
            Assert.True(p.Until(() => p.Active(Screen + "/MyGuildNoJoined/CreateGuildButton")));
            p.Do("click " + Screen + "/MyGuildNoJoined/CreateGuildButton", "wait 5",
                "type " + Screen + "/CreateGuild/GuildInfo/Input Vikings", "click " + Screen + "/CreateGuild/CreateButton");
            Assert.True(p.Until(() => p.Active(Bar + "btn_GuildWar_Participation")));

            // The participation panel: all members (System_Variable's war size, 1), then the decision; the server matches the war with another guild: both set up their towers (maintenance).
            p.Do("click " + Bar + "btn_GuildWar_Participation");
            Assert.True(p.Until(() => p.Active("UI_GuildLobby/PanelParticipation/ScrollView/GuildLobbyScrollItemParticipation(Clone)")));
            p.Do("click UI_GuildLobby/PanelParticipation/AllSelectButton", "wait 2", "click UI_GuildLobby/PanelParticipation/SpriteFrame/DecisionButton");
            Assert.True(p.Until(() => GuildData.GuildWarState() == GuildWarState.MAINTENANCE && !p.Active("UI_GuildLobby/PanelParticipation")));
            lock (Server.Gate)
            {
                GuildRecord vikings = Guild.Guilds.Find(g => g.Name == "Vikings");
                Assert.Equal(5, vikings.Opponent.WarState);
                Assert.Equal(new[] { "Vik" }, vikings.WarMembers.ConvertAll(h => h.Name));
            }
        }
    }
}
