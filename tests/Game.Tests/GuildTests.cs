using System;
using System.Net.Sockets;
using System.Text;
using GameServer;
using MMO;
using Xunit;

namespace Game.Tests
{
    /// <summary>The guild jobs (41-42): the guild screen against the stand-in server, and the server's guild packets reaching GuildData.</summary>
    public class GuildTests : IDisposable
    {
        internal const string Screen = "SupportManager/GuildManagement(Clone)/PanelGuild";
        internal const string Menu = "UI_WorldMap/UI/Common/Top_Right/btn_Menu";
        internal const string GuildSlot = "UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_13/btn_icon";

        public void Dispose()
        {
        }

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

        // CSPACKET_HERO_GUILD_INFO: key 8, name 50 (UTF-16, NUL-padded), mark 4, grade 1.
        static byte[] HeroGuildInfo(ulong key, string name, uint mark, byte grade)
        {
            var body = new byte[63];
            BitConverter.GetBytes(key).CopyTo(body, 0);
            Encoding.Unicode.GetBytes(name).CopyTo(body, 8);
            BitConverter.GetBytes(mark).CopyTo(body, 58);
            body[62] = grade;
            return body;
        }

        [Fact]
        public void TheMasterApprovesAnApplicantAndPromotesHimFromTheManagementPanel()
        {
            using Player p = Player.ToLobby("7253", "Hana");
            // Hana leads Owls (join on approval), and Bo has applied: the other player's side, through the server's state.
            GuildRecord owls;
            Hero bo = new Hero { Id = State.NextId(), Name = "Bo", Class = 10101001, Level = 3 };
            lock (Server.Gate)
            {
                Hero hana = State.HeroByName("Hana");
                owls = new GuildRecord { Id = State.NextId(), Name = "Owls", JoinType = "M", Master = hana };
                owls.Members.Add(hana);
                hana.Part<GameServer.GuildMember>().Guild = owls;
                hana.Part<GameServer.GuildMember>().Grade = 2;
                owls.Applicants.Add(bo);
                State.Heroes[bo.Id] = bo;
                Guild.Guilds.Add(owls);
            }
            // The lobby's hero detail names no guild, so the screen opens as for a player without one; the my-guild tab
            // fetches the guild's info, as it does for a member.
            p.Do("click " + Menu, "wait 10", "click " + GuildSlot);
            Assert.True(p.Until(() => p.Active(Screen + "/Tabs/MyGuild")));
            p.Do("click " + Screen + "/Tabs/MyGuild");
            Assert.True(p.Until(() => GuildData.GetGuildEntity()?.name == "Owls" && p.Active(Screen + "/MyGuildJoined/GuildInfo/Buttons/GuildManagementButton")));

            p.Do("click " + Screen + "/MyGuildJoined/GuildInfo/Buttons/GuildManagementButton", "wait 5", "click " + Screen + "/Management/JoinTab");
            string applicant = Screen + "/Management/ScrollViewJoinApplied/GuildScrollItemGuildMember(Clone)";
            Assert.True(p.Until(() => p.Active(applicant)));
            Assert.Contains("LabelNameJoinApplied \"Bo\"", p.Do("show " + applicant));

            p.Do("click " + applicant + "/SpriteFrame/ApproveJoinButton");
            Assert.True(p.Until(() => GuildData.GetMembers().Exists(m => m.nickName == "Bo")));
            lock (Server.Gate)
            {
                Assert.Contains(bo, owls.Members);
                Assert.Empty(owls.Applicants);
            }

            p.Do("click " + Screen + "/Management/MemberTab");
            string row = Screen + "/Management/ScrollViewGuildMember/GuildScrollItemGuildMember(Clone)#2";
            Assert.True(p.Until(() => p.Do("show " + row).Contains("LabelName \"Bo\"")));
            // Bo is promoted from his row: the server's grade and the row's frame (a sub-leader's) follow.
            p.Do("click " + row + "/SpriteBottomFrame/ButtonPromotion");
            Assert.True(p.Until(() => p.Do("show " + row).Contains("SpriteIconBG sprite=item_bg_02")));
            lock (Server.Gate)
                Assert.Equal(1, bo.Part<GameServer.GuildMember>().Grade);
        }

        [Fact]
        public void OwnGuildComesFromHeroGuildInfoAndStaysWhenAnotherPlayerLeaves()
        {
            using NetworkStream stream = LobbyLink.Join(out WorldMapLobby lobby);
            Assert.NotNull(stream);
            GuildData.Reset();

            FakeGameServer.Send(stream, MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_HERO_GUILD_INFO, HeroGuildInfo(4411, "Ravens", 7, 1)));
            FakeGameServer.RunUntil(() => GuildData.IsGuild(), 3000);

            Assert.True(GuildData.IsGuild());
            Assert.Equal(4411, GuildData.GetGuildEntity().guildIdx);
            Assert.Equal("Ravens", GuildData.GetGuildEntity().name);
            Assert.Equal(7, GuildData.GetGuildEntity().markId);

            // Another player's leave (object 77) only clears that player's name tag; the next guild info (mark 8)
            // shows the leave was handled first.
            FakeGameServer.Send(stream, MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_HERO_GUILD_LEAVE, BitConverter.GetBytes(77u)));
            FakeGameServer.Send(stream, MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_HERO_GUILD_INFO, HeroGuildInfo(4411, "Ravens", 8, 1)));
            FakeGameServer.RunUntil(() => GuildData.GetGuildEntity() != null && GuildData.GetGuildEntity().markId == 8, 3000);

            Assert.True(GuildData.IsGuild());
            Assert.Equal(8, GuildData.GetGuildEntity().markId);
        }
    }
}
