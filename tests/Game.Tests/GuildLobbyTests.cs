using GameServer;
using Xunit;

namespace Game.Tests
{
    /// <summary>The guild lobby's jobs (45, 42's donation and attendance, the guild tools of 43-44): a guild master goes from the town to the guild lobby.</summary>
    public class GuildLobbyTests
    {
        const string Raid = "UI_WorldMap/UI/Panel_Dungeon/Frame/Slot_Panel/RaidView/Slot(Clone)";

        [Fact]
        public void AGuildMasterDonatesAndOpensTheGuildRaidListInTheGuildLobby()
        {
            using Player p = Player.ToLobby("7255", "Ude");
            GuildRecord lions;
            Hero ude;
            lock (Server.Gate)
            {
                ude = State.HeroByName("Ude");
                lions = new GuildRecord { Id = State.NextId(), Name = "Lions", JoinType = "A", Master = ude };
                lions.Members.Add(ude);
                ude.Part<GameServer.GuildMember>().Guild = lions;
                ude.Part<GameServer.GuildMember>().Grade = 2;
                ude.Goods[(int)WealthType.Gold] = 1000;
                Guild.Guilds.Add(lions);
            }
            // Ude opens his guild (the guild screen's my-guild tab) and goes to the guild lobby.
            p.Do("click " + GuildTests.Menu, "wait 10", "click " + GuildTests.GuildSlot);
            Assert.True(p.Until(() => p.Active(GuildTests.Screen + "/Tabs/MyGuild")));
            p.Do("click " + GuildTests.Screen + "/Tabs/MyGuild");
            Assert.True(p.Until(() => GuildData.GetGuildEntity()?.name == "Lions"));
            p.Do("click LobbyUI/Btn_GoToGuildLobby");
            Assert.True(p.Until(() => p.Scene == "Level_GuildLobby_A" && WorldMapLobby.instance?.GetLocalPlayerController() != null));
            Assert.True(p.Active("UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_GuildRaid"));

            // A donation (job 42): one step of gold (System_Variable's minimum) goes to the guild's gold.
            p.Do("click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_GuildDonation", "wait 5", "click SupportManager/UI_GuildDonation(Clone)/Plus");
            Assert.Contains("Value \"100\"", p.Do("show SupportManager/UI_GuildDonation(Clone)/DonationButton"));
            p.Do("click SupportManager/UI_GuildDonation(Clone)/DonationButton");
            Assert.True(p.Until(() => { lock (Server.Gate) return lions.Gold == 100; }));

            // Attendance (job 42): the shortcut bar's button opens the panel with the server's count; attending counts Ude.
            const string Attend = "UI_Common/Panel_GuildAttendance";
            p.Do("click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_GuildAttendance");
            Assert.True(p.Until(() => p.Active(Attend + "/AttendButton")));
            p.Do("click " + Attend + "/AttendButton");
            Assert.True(p.Until(() => { lock (Server.Gate) return ude.Part<GameServer.GuildMember>().Attendance == 1; }));
            Assert.True(p.Until(() => p.Do("show " + Attend + "/Guage/CurrPoint").Contains("Label \"1P\"")));
            p.Do("click " + Attend + "/CloseButton");

            // The raid list (the server's raid info): Guild_Raid's raid, locked; its slot asks to unlock it for its price.
            p.Do("click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_GuildRaid");
            Assert.True(p.Until(() => p.Active(Raid + "/Frame/lock")));
            p.Do("click " + Raid);
            Assert.True(p.Until(() => p.Active("UI_Common/Popup_TwoButton_Cost/Frame/ConfirmButton")));
            p.Do("click UI_Common/Popup_TwoButton_Cost/Frame/ConfirmButton");
            Assert.True(p.Until(() => { lock (Server.Gate) return lions.RaidsUnlocked.Count == 1; }));
            // Open (the two-cost popup's guild gold, the row's second cost): the server opens it for the guild's members.
            p.Do("wait 10", "click " + Raid);
            Assert.True(p.Until(() => p.Active("UI_Common/TwoCostButton/Frame/ConfirmButton_02")));
            p.Do("click UI_Common/TwoCostButton/Frame/ConfirmButton_02");
            Assert.True(p.Until(() => { lock (Server.Gate) return lions.RaidOpen != 0; }));
            // Book and enter: the open raid's slot reserves a place; the game goes to the raid's scene and checks in there.
            p.Do("wait 10", "click " + Raid);
            Assert.True(p.Until(() => p.Scene == "Level_GuildRaid_A" && WorldMap_FieldManager.instance?.GetLocalPlayerController() != null, 20000));
        }
    }
}
