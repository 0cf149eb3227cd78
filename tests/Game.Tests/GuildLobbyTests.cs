using GameServer;
using Xunit;

namespace Game.Tests
{
    /// <summary>The guild lobby (its donation and attendance, the war, the raid): a guild master goes from the town to the guild lobby.</summary>
    public class GuildLobbyTests
    {
        const string Raid = "UI_WorldMap/UI/Panel_Dungeon/Frame/Slot_Panel/RaidView/Slot(Clone)";

        /// <summary>A new player who leads a guild of his own (the server's state) opens it (the guild screen's my-guild tab) and goes to the guild lobby.</summary>
        static Player ToGuildLobby(string userId, string name, out GuildRecord guild, int grade = 2)
        {
            Player p = Player.ToLobby(userId, name);
            lock (Server.Gate)
            {
                Hero master = State.HeroByName(name);
                guild = new GuildRecord { Id = State.NextId(), Name = name + "s", JoinType = "A", Master = master };
                guild.Members.Add(master);
                master.Part<GameServer.GuildMember>().Guild = guild;
                master.Part<GameServer.GuildMember>().Grade = grade;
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

        // The way back: the guild lobby's portal (World_Portal row 4), walked into, asks; its accept warps the
        // hero to town, where the common UI of the first visit still serves: a tooltip shows (the town's own copy is gone).
        [Fact]
        public void APlayerWalksFromTheGuildLobbyThroughItsPortalBackToTownWhereATooltipShows()
        {
            using Player p = Player.ToLobby("7470", "Rue");
            p.Do("wait 10", "click LobbyUI/Btn_GoToGuildLobby");
            Assert.True(p.Until(() => p.Scene == "Level_GuildLobby_A" && WorldMapLobby.instance?.GetLocalPlayerController() != null, 20000));
            p.Do("wait 30", "stick -1 0 50");
            Assert.True(p.Until(() => p.Active("UI_Common/Popup_TitleOneButton/Frame/SpriteFrame/ButtonOK")));
            p.Do("click UI_Common/Popup_TitleOneButton/Frame/SpriteFrame/ButtonOK");
            Assert.True(p.Until(() => p.Scene == Player.Lobby && WorldMapLobby.instance?.GetLocalPlayerController() != null, 20000));
            CommonMethod.CreateEventOpenTooltip("Back in town");
            Assert.True(p.Until(() => p.Do("show UI_Common/Tooltip").Contains("LabelContent \"Back in town\"")));
        }

        // The other way back: the shortcut bar's Exit asks to leave the guild lobby; its yes goes to town.
        [Fact]
        public void AGuildMemberLeavesTheGuildLobbyByTheShortcutBarsExit()
        {
            using Player p = ToGuildLobby("7471", "Exo", out _);
            p.Do("wait 10", "click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_SpecialMapLeave");
            Assert.True(p.Until(() => p.Do("show UI_Common/Popup_TitleTwoButton").Contains("LabelContent \"Leave Guild lobby?\"")));
            p.Do("click UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/ButtonOne");
            Assert.True(p.Until(() => p.Scene == Player.Lobby && WorldMapLobby.instance?.GetLocalPlayerController() != null, 20000));
        }

        [Fact]
        public void AGuildMemberDonatesAndAttendsInTheGuildLobby()
        {
            using Player p = ToGuildLobby("7255", "Ude", out GuildRecord lions);

            // A donation: one step of gold (System_Variable's minimum) goes to the guild's gold.
            p.Do("click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_GuildDonation", "wait 5", "click SupportManager/UI_GuildDonation(Clone)/Plus");
            Assert.Contains("Value \"100\"", p.Do("show SupportManager/UI_GuildDonation(Clone)/DonationButton"));
            p.Do("click SupportManager/UI_GuildDonation(Clone)/DonationButton");
            Assert.True(p.Until(() => { lock (Server.Gate) return lions.Gold == 100; }));
            // The answer (WorldMapLobby's key): the success text, the popup closed, the bar's guild gold.
            Assert.True(p.Until(() => p.Do("show UI_Common/Tooltip").Contains("Thank you for your donation")));
            Assert.False(p.Active("SupportManager/UI_GuildDonation(Clone)"));
            Assert.Contains("txt_Gold \"100\"", p.Do("show UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/Gold"));

            // Attendance: the shortcut bar's button opens the panel with the server's count; attending counts Ude.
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
            // There the ground holds the hero (no start-position correction goes) and the right panel counts down the raid's hour.
            string there = p.Do("wait 60", "show UI_WorldMap/UI/Common/Top_Right/PvPModeRight");
            Assert.DoesNotContain("CM_ADJUST_START_POSITION", there);
            Assert.Contains("txt_MemberCount \"Time left\\n00:5", there);
        }

        [Fact]
        public void AMasterSetsUpHisTowersAttacksAndSeesTheWarsResult()
        {
            using Player p = ToGuildLobby("7444", "Gal", out GuildRecord gauls);
            // The war as the participation leaves it (GuildTests): matched with Romans, another guild of this run, each
            // side's defence BaseInfo_WarUnit's; a few seconds of tower setup (maintenance), then the battle.
            lock (Server.Gate)
            {
                Hero cae = new Hero { Id = State.NextId(), Name = "Cae", Class = 10101001, Level = 3 };
                State.Heroes[cae.Id] = cae;
                GuildRecord romans = new GuildRecord { Id = State.NextId(), Name = "Romans", Master = cae };
                romans.Members.Add(cae);
                cae.Part<GameServer.GuildMember>().Guild = romans;
                Guild.Guilds.Add(romans);
                long start = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 12;
                foreach ((GuildRecord g, GuildRecord o) in new[] { (gauls, romans), (romans, gauls) })
                {
                    (g.Opponent, g.WarState, g.WarStart, g.WarEnd) = (o, 5, start, start + 3600);
                    g.WarMembers.Add(g.Master);
                    GuildWar.Prepare(g);
                }
            }
            const string War = "UI Root/GuildWar/";
            p.Do("wait 30", "click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_GuildWar");
            Assert.True(p.Until(() => p.Scene == "GuildSetting" && p.Active(War + "PanelStatus"), 15000));
            Assert.Contains("\"Romans\"", p.Do("show " + War + "PanelStatus/EnemyGuild"));
            // The screen's back leads to the guild lobby (entered by the town's portal), its hero there, and its war button back.
            p.Do("click UI Root/Buttons/btn_Back");
            Assert.True(p.Until(() => p.Scene == "Level_GuildLobby_A" && WorldMapLobby.instance?.GetLocalPlayerController() != null, 20000));
            p.Do("wait 30", "click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_GuildWar");
            Assert.True(p.Until(() => p.Scene == "GuildSetting" && p.Active(War + "PanelStatus"), 15000));

            // Set up the towers (the master's own defence in the maintenance): random allocation, then save; the server keeps it.
            p.Do("click " + War + "PanelStatus/MyGuildEncampmentButton");
            Assert.True(p.Until(() => p.Active(War + "PanelDefenceAllocate/ButtonRandomAllocate")));
            p.Do("click " + War + "PanelDefenceAllocate/ButtonRandomAllocate", "wait 2", "click " + War + "PanelDefenceAllocate/ButtonSettingComplete");
            Assert.True(p.Until(() => { lock (Server.Gate) return gauls.WarSettings.Exists(x => x[1] == 1 && x[2] == int.MaxValue - 1); }));
            p.Do("click " + War + "PanelDefenceAllocate/ButtonClose");

            // The battle (the clock passes the start): the opponent's row on the battlefield, its combat situation, the attack.
            Assert.True(p.Until(() => GuildData.GuildWarState() == GuildWarState.BATTLE, 15000));
            const string Enemy = War + "PanelBattleField/EnumyScrollView/GuildWarFieldScrollViewItem(Clone)/Point1/GuildWarFieldUserInfo(Clone)";
            Assert.True(p.Until(() => p.Active(Enemy)));
            p.Do("click " + Enemy, "wait 2", "click " + War + "PanelCombatSituation/CombatButton");
            Assert.True(p.Until(() => p.Scene == "GuildWar" && InGameManager.instance != null, 15000));

            // The fight is not rebuilt: the attack is given up from its pause (no star). The server keeps the reported stars;
            // the war goes on while Romans' Cae has yet to attack.
            const string UI = "InGameManager(Clone)/UI_InGame/UI/";
            p.Do("wait 250", "click " + UI + "UI_InGamePause(Clone)/PauseButton", "wait 5", "click " + UI + "UI_InGameDecisionExit(Clone)/Frame/ButtonGiveUp");
            Assert.True(p.Until(() => { lock (Server.Gate) return gauls.Attacks.Count == 1; }));
            lock (Server.Gate)
                Assert.Equal(7, gauls.WarState);

            // The war's hour runs out (the server's clock): the war has ended (a draw, no win), so the fail panel's exit leaves for the guild lobby.
            lock (Server.Gate)
                gauls.WarEnd = gauls.Opponent.WarEnd = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            Assert.True(p.Until(() => p.Active(UI + "UI_InGamelStageFail(Clone)/Frame/ExitButton"), 15000));
            p.Do("click " + UI + "UI_InGamelStageFail(Clone)/Frame/ExitButton");
            Assert.True(p.Until(() => p.Scene == "Level_GuildLobby_A" && WorldMapLobby.instance?.GetLocalPlayerController() != null, 20000));

            // The result: the lobby's war button opens the last war's panel (no win: no reward).
            p.Do("wait 10", "click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_GuildWar");
            Assert.True(p.Until(() => p.Active("UI_GuildLobby/PanelGuildReward/Reward/Gold")));
            Assert.Contains("\"Romans\"", p.Do("show UI_GuildLobby/PanelGuildReward"));
            lock (Server.Gate)
                Assert.Equal((8, 0, 0), (gauls.WarState, gauls.WarWins, gauls.LastStars));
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

            // Inject: the tower's bar is not full, so its reinforce button opens the injection panel; three steps of its
            // material (LevelUpExp_WarUnit's, ores of the bag) go in, up to what the next level needs.
            const string Inject = "UI_GuildStrength/PanelInjection/Frame/FrameScale", Confirm = "UI_GuildStrength/PanelTowerReinforce/SpriteFrame";
            p.Do("click UI_GuildStrength/PanelTower/ButtonTowerReinforce");
            Assert.True(p.Until(() => p.Active(Inject + "/SupportButton")));
            p.Do("click " + Inject + "/IncreaseButton", "wait 2", "click " + Inject + "/IncreaseButton", "wait 2",
                "click " + Inject + "/IncreaseButton", "wait 2", "click " + Inject + "/IncreaseButton", "wait 2");
            Assert.Contains("LabelSupportCount \"3\"", p.Do("show " + Inject));
            p.Do("click " + Inject + "/SupportButton");
            Assert.True(p.Until(() => p.Do("show " + Inject).Contains("LabelValue \"3/3\"")));
            lock (Server.Gate)
                Assert.Equal(2, Items.BagOf(towers.Master).Count(51000002));

            // Level up: with the bar full the same button opens the level-up confirm; its OK pays the guild's gold.
            lock (Server.Gate)
                towers.Gold = 100;
            p.Do("click " + Inject + "/CloseButton", "wait 2", "click UI_GuildStrength/PanelTower/ButtonTowerReinforce");
            Assert.True(p.Until(() => p.Active(Confirm + "/OKButton")));
            p.Do("click " + Confirm + "/OKButton");
            Assert.True(p.Until(() => p.Do("show UI_GuildStrength/PanelTower").Contains("LabelLvName \"LV.02 Watchtower\"")));
            lock (Server.Gate)
                Assert.Equal(0, towers.Gold);
        }

        // The guild's strength, soldiers and generals: a locked row's release picks it, the panel's button unlocks it; a soldier's bar is
        // filled by injection and the confirm levels it up for the guild's gold.
        [Fact]
        public void AGuildMasterUnlocksASoldierAndAGeneralAndLevelsASoldier()
        {
            using Player p = ToGuildLobby("7465", "Ulf", out GuildRecord units);
            const string G = "UI_GuildStrength", Soldier = G + "/PanelSoldier/SpriteScrollViewFrame/Scroll View/Table/GuildStrengthScrollItemSoldier(Clone)";
            const string General = G + "/PanelGeneral/SpriteScrollViewFrame/Scroll View/Table/GuildStrengthScrollItemGeneral(Clone)";
            p.Do("click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_GuildUnitManager");
            Assert.True(p.Until(() => p.Active(G + "/PanelTower/SpriteScrollViewFrame/Scroll View/Table/GuildStrengthItemTower(Clone)")));
            p.Do("click " + G + "/TabSoldier");
            Assert.True(p.Until(() => p.Do("show " + Soldier + "#2").Contains("SpriteLock")));
            p.Do("press " + Soldier + "#2", "release " + Soldier + "#2", "wait 5", "click " + G + "/PanelSoldier/ButtonSoldierReinforce");
            Assert.True(p.Until(() => !p.Do("show " + Soldier + "#2").Contains("SpriteLock")));

            // The first soldier: three ores injected fill its bar; the confirm (the next MonsterStatus row) levels it up.
            const string Inject = G + "/PanelInjection/Frame/FrameScale";
            p.Do("press " + Soldier + "#1", "release " + Soldier + "#1", "wait 5", "click " + G + "/PanelSoldier/ButtonSoldierReinforce");
            Assert.True(p.Until(() => p.Active(Inject + "/SupportButton")));
            p.Do("click " + Inject + "/IncreaseButton", "wait 2", "click " + Inject + "/IncreaseButton", "wait 2", "click " + Inject + "/IncreaseButton", "wait 2",
                "click " + Inject + "/SupportButton");
            Assert.True(p.Until(() => p.Do("show " + Inject).Contains("LabelValue \"3/3\"")));
            p.Do("click " + Inject + "/CloseButton", "wait 2", "click " + G + "/PanelSoldier/ButtonSoldierReinforce");
            Assert.True(p.Until(() => p.Active(G + "/PanelMercenaryReinforce/FrameScale/OKButton")));
            Assert.Contains("LabelLevelName \"LV.1 ", p.Do("show " + G + "/PanelMercenaryReinforce"));
            // The guild has no gold yet: the server refuses the level up.
            p.Do("click " + G + "/PanelMercenaryReinforce/FrameScale/OKButton");
            Assert.True(p.Until(() => p.Do("show UI_Common/Tooltip").Contains("The guild has too little gold for this.")));
            lock (Server.Gate)
                units.Gold = 100;
            p.Do("click " + G + "/PanelMercenaryReinforce/FrameScale/OKButton");
            Assert.True(p.Until(() => p.Do("show " + Soldier + "#1").Contains("LabelLv \"02\"")));

            // The general tab: the second general, locked, is unlocked the same way.
            p.Do("click " + G + "/TabGeneral");
            Assert.True(p.Until(() => p.Do("show " + General + "#2").Contains("SpriteLock")));
            p.Do("press " + General + "#2", "release " + General + "#2", "wait 5", "click " + G + "/PanelGeneral/ButtonSoldierReinforce");
            Assert.True(p.Until(() => !p.Do("show " + General + "#2").Contains("SpriteLock")));
            lock (Server.Gate)
            {
                Assert.Equal(new[] { 2, 1 }, new[] { units.Units[94311][2], units.Units[94322][2] });
                Assert.Equal(0, units.Gold);
            }
        }

        // The guild's strength, a member (no authority): the soldier tab opens with its first soldier picked; a touch on it unpicks it, so
        // the unit card is the empty one and the reinforce button takes no touch; a touch picks it again and the button opens
        // the injection; a member's touch on a locked soldier and the button are refused (no authority).
        [Fact]
        public void AGuildMemberPicksASoldierAndOpensItsInjection()
        {
            using Player p = ToGuildLobby("7466", "Wes", out GuildRecord guild, 0);
            const string G = "UI_GuildStrength", Soldier = G + "/PanelSoldier/SpriteScrollViewFrame/Scroll View/Table/GuildStrengthScrollItemSoldier(Clone)";
            p.Do("click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_GuildUnitManager");
            Assert.True(p.Until(() => p.Active(G + "/PanelTower/SpriteScrollViewFrame/Scroll View/Table/GuildStrengthItemTower(Clone)")));
            p.Do("click " + G + "/TabSoldier");
            Assert.True(p.Until(() => p.Do("show " + Soldier + "#1").Contains("SpriteCheck")));
            p.Do("press " + Soldier + "#1", "release " + Soldier + "#1", "wait 5");
            Assert.DoesNotContain("SpriteCheck", p.Do("show " + Soldier + "#1"));
            Assert.Contains("is disabled", p.Do("click " + G + "/PanelSoldier/ButtonSoldierReinforce"));
            p.Do("press " + Soldier + "#1", "release " + Soldier + "#1", "wait 5", "click " + G + "/PanelSoldier/ButtonSoldierReinforce");
            Assert.True(p.Until(() => p.Active(G + "/PanelInjection/Frame/FrameScale/SupportButton")));
            p.Do("click " + G + "/PanelInjection/Frame/FrameScale/CloseButton", "wait 2", "press " + Soldier + "#2", "release " + Soldier + "#2", "wait 5",
                "click " + G + "/PanelSoldier/ButtonSoldierReinforce");
            Assert.True(p.Until(() => p.Do("show UI_Common/Tooltip").Contains("Only the guild master or a sub-leader")));
        }
    }
}
