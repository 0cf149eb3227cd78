using GameServer;
using Xunit;

namespace Game.Tests
{
    /// <summary>The guild lobby's jobs (42's donation and attendance, 45's raid): a guild master goes from the town to the guild lobby.</summary>
    public class GuildLobbyTests
    {
        const string Raid = "UI_WorldMap/UI/Panel_Dungeon/Frame/Slot_Panel/RaidView/Slot(Clone)";

        /// <summary>A new player who leads a guild of his own (the server's state) opens it (the guild screen's my-guild tab) and goes to the guild lobby.</summary>
        static Player ToGuildLobby(string userId, string name, out GuildRecord guild)
        {
            Player p = Player.ToLobby(userId, name);
            lock (Server.Gate)
            {
                Hero master = State.HeroByName(name);
                guild = new GuildRecord { Id = State.NextId(), Name = name + "s", JoinType = "A", Master = master };
                guild.Members.Add(master);
                master.Part<GameServer.GuildMember>().Guild = guild;
                master.Part<GameServer.GuildMember>().Grade = 2;
                master.Goods[(int)WealthType.Gold] = 1000;
                Guild.Guilds.Add(guild);
            }
            p.Do("click " + GuildTests.Menu, "wait 10", "click " + GuildTests.GuildSlot);
            Assert.True(p.Until(() => p.Active(GuildTests.Screen + "/Tabs/MyGuild")));
            p.Do("click " + GuildTests.Screen + "/Tabs/MyGuild");
            Assert.True(p.Until(() => GuildData.GetGuildEntity()?.name == name + "s"));
            p.Do("click LobbyUI/Btn_GoToGuildLobby");
            Assert.True(p.Until(() => p.Scene == "Level_GuildLobby_A" && WorldMapLobby.instance?.GetLocalPlayerController() != null));
            return p;
        }

        [Fact]
        public void AGuildMemberDonatesAndAttendsInTheGuildLobby()
        {
            using Player p = ToGuildLobby("7255", "Ude", out GuildRecord lions);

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
            Assert.True(p.Until(() => { lock (Server.Gate) return lions.Master.Part<GameServer.GuildMember>().Attendance == 1; }));
            Assert.True(p.Until(() => p.Do("show " + Attend + "/Guage/CurrPoint").Contains("Label \"1P\"")));
            p.Do("click " + Attend + "/CloseButton");
        }

        [Fact]
        public void AGuildMasterUnlocksOpensAndEntersTheGuildRaid()
        {
            using Player p = ToGuildLobby("7257", "Vik", out GuildRecord vikings);
            // The raid list (the server's raid info): Guild_Raid's raid, locked; its slot asks to unlock it for its price.
            p.Do("click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_GuildRaid");
            Assert.True(p.Until(() => p.Active(Raid + "/Frame/lock")));
            p.Do("click " + Raid);
            Assert.True(p.Until(() => p.Active("UI_Common/Popup_TwoButton_Cost/Frame/ConfirmButton")));
            p.Do("click UI_Common/Popup_TwoButton_Cost/Frame/ConfirmButton");
            Assert.True(p.Until(() => { lock (Server.Gate) return vikings.RaidsUnlocked.Count == 1; }));
            // Open (the two-cost popup's guild gold, the row's second cost): the server opens it for the guild's members.
            p.Do("wait 10", "click " + Raid);
            Assert.True(p.Until(() => p.Active("UI_Common/TwoCostButton/Frame/ConfirmButton_02")));
            p.Do("click UI_Common/TwoCostButton/Frame/ConfirmButton_02");
            Assert.True(p.Until(() => { lock (Server.Gate) return vikings.RaidOpen != 0; }));
            // Book and enter: the open raid's slot reserves a place; the game goes to the raid's scene and checks in there.
            p.Do("wait 10", "click " + Raid);
            Assert.True(p.Until(() => p.Scene == "Level_GuildRaid_A" && WorldMap_FieldManager.instance?.GetLocalPlayerController() != null, 20000));
        }

        [Fact]
        public void AGuildMasterOpensTheGuildStrengthAndSetsTheTowerToGrow()
        {
            using Player p = ToGuildLobby("7464", "Tor", out GuildRecord towers);
            // The shortcut bar's troops button asks the guild's units (BaseInfo_WarUnit's first tower, soldier and general at
            // level 1); the main category opens the strength panel by its key, on the tower tab.
            const string Row = "UI_GuildStrength/PanelTower/SpriteScrollViewFrame/Scroll View/Table/GuildStrengthItemTower(Clone)";
            p.Do("click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_GuildUnitManager");
            Assert.True(p.Until(() => p.Active(Row)));
            Assert.Contains("LabelLvName \"LV.01 Watchtower\"", p.Do("show UI_GuildStrength/PanelTower"));
            // A master's long press on the tower makes it the guild's growth target.
            p.Do("press " + Row, "wait 120", "release " + Row);
            Assert.True(p.Until(() => p.Active(Row + "/GrowthTarget")));
            lock (Server.Gate)
                Assert.Equal(94301, towers.GrowTarget[(int)GuildStrengthType.Tower]);
        }
    }
}
