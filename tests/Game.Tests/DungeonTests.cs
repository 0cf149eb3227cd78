using System.Linq;
using GameServer;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The single contents from the lobby against the stand-in server: the hub of the main
    /// category, the single mode's entry, the contents' scenes. A stage's fight (heroes and monsters: models,
    /// physics, animation) is not rebuilt: a test runs the stage's code from its finish, as the stage's end
    /// calls it (InGameManager.GameFinish), and the result screen's buttons as their events.
    /// </summary>
    public class DungeonTests : System.IDisposable
    {
        // A new start of the app clears what the single contents keep in static fields (the stage's kind).
        public void Dispose()
        {
            Main.stageType = E_StageEventType.NONE;
            TcpManager.guildChatLock = false;
        }

        const string Hub = "UI_WorldMap/UI/Panel_Dungeon/Frame/Slot_Panel/ScrollView/Slot(Clone)";
        const string Ready = "UI Root/Panel_Stage/StageReady/Frame/";
        const string Guardian = "UI Root/Panel_Stage/SelectGuardian/";

        // The menu's dungeon slot opens the hub; its N-th content (DungeonManagement's row order) enters the single mode.
        static void Enter(Player p, int content, string scene)
        {
            p.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 40", "click UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_8/btn_icon");
            Assert.True(p.Until(() => p.Active(Hub)));
            p.Do("wait 10", "click " + Hub + "#" + content);
            Assert.True(p.Until(() => p.Scene == scene, 15000));
        }

        static Dungeons.Progress Progress(string hero)
        {
            lock (Server.Gate)
                return State.HeroByName(hero).Part<Dungeons.Progress>();
        }

        static void Finish(Player p, StageResult result)
        {
            InGameManager.instance.GameFinish(result);
            p.Do("wait 20");
        }

        static void ResultButton(Player p, InGameManager.InGameEvent button)
        {
            EventManager.instance.CreateEventRegister((int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)button, EventManager.eEventDisseminate.None);
            p.Do("wait 10");
        }

        [Fact]
        public void TheHubListsTheContentsAndTheStoryOpensWithItsFreeEntriesAndLeavesToTheLobby()
        {
            using Player p = Player.ToLobby("7221", "Hub7221");
            p.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 40", "click UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_8/btn_icon");
            Assert.True(p.Until(() => p.Active(Hub)));
            string hub = p.Do("show UI_WorldMap/UI/Panel_Dungeon");
            Assert.Contains("\"Story\"", hub);
            Assert.Contains("\"Tower of ordeal\"", hub);

            p.Do("click " + Hub + "#1");

            Assert.True(p.Until(() => p.Scene == "StageSelectTemp4", 15000));
            Assert.Contains("LabelValue \"5\"", p.Do("show UI Root/TopMenu/InfoGroup/Group_Count"));
            Assert.Equal(5, NetworkData.UserInfo.instance.GetDungeonPlayCount(SingleDungeonType.STORY));

            p.Do("click UI Root/Buttons/btn_Back");
            Assert.True(p.Until(() => p.Scene == Player.Lobby && WorldMapLobby.instance != null, 15000));
            lock (Server.Gate)
                Assert.False(State.AccountOf("7221").Part<Dungeons.Mode>().Single);
        }

        [Fact]
        public void StoryStagesStartFinishWithTheTablesGradeRepeatGoOnAndTheClearedThemeGivesItsReward()
        {
            using Player p = Player.ToLobby("7222", "Sto7222");
            Enter(p, 1, "StageSelectTemp4");
            p.Do("click UI Root/Panel_Stage/Stage_new/Field/StageIcon1", "click " + Ready + "Character_02",
                "click " + Guardian + "Scroll View/ScrollItemSelectGuardian(Clone)", "click " + Guardian + "Frame/SpriteFrame/DecisionButton",
                "click " + Ready + "Managed/StartButton");
            Assert.True(p.Until(() => p.Scene == "Stage_1_1" && InGameManager.instance != null, 15000));
            Assert.Equal(4, NetworkData.UserInfo.instance.GetDungeonPlayCount(SingleDungeonType.STORY));

            Finish(p, StageResult.Success);
            Assert.True(p.Until(() => SingleDungeonData.instance.nextStageId == 1102));
            Assert.Equal(3, SingleDungeonData.instance.clearStageInfo.ClearGrade);
            // The result's repeat (btn_03) plays 1101 again; then its next (btn_04) goes on, stage by stage, to the theme's last.
            const string Result = "InGameManager(Clone)/UI_InGame/UI/UI_InGameResultTypeA(Clone)/";
            foreach ((string button, uint stage) in new[] { ("btn_03", 1101u), ("btn_04", 1102u), ("btn_04", 1103u) })
            {
                Assert.True(p.Until(() => p.Active(Result + button), 15000));
                p.Do("click " + Result + button, "wait 10");
                Assert.True(p.Until(() => Progress("Sto7222").Started == stage && Progress("Sto7222").Token != 0));
                Assert.True(p.Until(() => Main.stageId == stage && InGameManager.instance != null, 15000));
                StageInfo before = SingleDungeonData.instance.clearStageInfo;
                Finish(p, StageResult.Success);
                Assert.True(p.Until(() => Progress("Sto7222").Token == 0));
                // The result's buttons go on from the finish's reply (the stage cleared): they wait for it.
                Assert.True(p.Until(() => SingleDungeonData.instance.clearStageInfo != before && SingleDungeonData.instance.clearStageInfo.ID == stage));
            }
            Assert.True(p.Until(() => p.Active(Result + "btn_01"), 15000));
            p.Do("click " + Result + "btn_01");
            Assert.True(p.Until(() => p.Scene == "StageSelectTemp4", 15000));
            p.Do("wait 30", "click UI Root/Panel_Stage/Stage_new/Panel/btn_EpisodeClearRewardBox");

            Assert.True(p.Until(() => SingleDungeonData.instance.ThemeReward.Any(t => t.ID == 1100 && t.Value == 1)));
            Dungeons.Progress story = Progress("Sto7222");
            Assert.Equal(new byte[] { 3, 3, 3 }, new[] { story.Story[1101], story.Story[1102], story.Story[1103] });
            Assert.Contains(1100, story.StoryThemes);
            Assert.Equal(1, story.FreeOf(SingleDungeonType.STORY));
        }

        [Fact]
        public void ATowerFloorClearedOpensTheNextFloorWhichStartsFromTheResult()
        {
            using Player p = Player.ToLobby("7223", "Tow7223");
            Enter(p, 2, "TowerOfOrdeal");
            // The floor info shows the floor to start on the manager's InitMain (its Cmd_Init); its start button raises Cmd_Start.
            Assert.True(p.Until(() => p.Do("show UI Root/TowerOfOrdeal").Contains("LabelFloorTitle \"Tower of ordeal1")));
            p.Do("click UI Root/TowerOfOrdeal/ButtonOrdealStart");
            Assert.True(p.Until(() => p.Scene == "Ordeal_1" && InGameManager.instance != null, 15000));
            Assert.Equal(1001, Main.stageId);

            Finish(p, StageResult.Success);
            Assert.True(p.Until(() => Progress("Tow7223").TowerCleared == 1001));
            Assert.Equal(1002, UI_TowerOfOrdealData.GetEnableLastFloor());

            const string Next = "InGameManager(Clone)/UI_InGame/UI/UI_InGameResultTypeB(Clone)/btn_04";
            Assert.True(p.Until(() => p.Active(Next), 15000));
            p.Do("click " + Next, "wait 10");
            Assert.True(p.Until(() => Progress("Tow7223").Started == 1002));
            Assert.True(p.Until(() => Main.stageId == 1002 && InGameManager.instance != null, 15000));
            Finish(p, StageResult.Success);
            Assert.True(p.Until(() => Progress("Tow7223").TowerCleared == 1002));
        }
    
        [Fact]
        public void ADailyDungeonStartsOnAFreeEntryAndItsClearIsKept()
        {
            using Player p = Player.ToLobby("7224", "Day7224");
            Enter(p, 5, "WayOfAsceticism");
            p.Do("click UI Root/WayOfAsceticism/PanelStageInfo/StartButton");
            Assert.True(p.Until(() => p.Scene == "Week_1" && InGameManager.instance != null, 15000));
            Assert.Equal(4, NetworkData.UserInfo.instance.GetDungeonPlayCount(SingleDungeonType.DAYDUNGEON));
            int stage = Main.stageId;

            Finish(p, StageResult.Success);

            Assert.True(p.Until(() => Progress("Day7224").WeekStage.ContainsValue((uint)stage)));
        }
    
        // The daily dungeons' stage buttons (their second stage cleared): a cleared stage's button raises the manager's ClickedStageButton,
        // whose Init marks it selected, and the start starts it.
        [Fact]
        public void ADailyDungeonsStageButtonSelectsTheStageToStart()
        {
            using Player p = Player.ToLobby("7237", "Day7237");
            lock (Server.Gate)
            {
                Progress("Day7237").WeekStage[1] = 2012;
                Progress("Day7237").WeekStage[2] = 2002;
            }
            Enter(p, 5, "WayOfAsceticism");
            const string W = "UI Root/WayOfAsceticism/";
            Assert.True(p.Until(() => p.Active(W + "Stage2/Selected") && p.Active(W + "Stage1/Cleared")));
            p.Do("click " + W + "Stage1");
            Assert.True(p.Until(() => p.Active(W + "Stage1/Selected") && !p.Active(W + "Stage2/Selected")));
            p.Do("click " + W + "PanelStageInfo/StartButton");
            Assert.True(p.Until(() => p.Scene == "Week_1" && InGameManager.instance != null, 15000));
            Assert.Equal(1, Main.stageId % 10);
        }

        // Rules the contents rest on: a finish that names no started run is refused and counts nothing; the free-entry
        // reset gives the content asked for last its day's entries back and counts the reset.
        [Fact]
        public void AFinishOfNoStartedRunIsRefusedAndTheFreeEntryResetRefillsTheContent()
        {
            using Player p = Player.ToLobby("7225", "Rul7225");
            Enter(p, 1, "StageSelectTemp4");
            var finish = new MMO.CSPACKET_SINGLE_DUNGEON_GROW_FINISH_INFO { nStartTocken = 42, nStageID = 1101 };
            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Game_Finish_Grow(MMO.WorldMap_CM_Protocol.CM_GAME_FINISH_GROW, finish));
            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Game_Start_Grow(MMO.WorldMap_CM_Protocol.CM_GAME_START_GROW,
                new MMO.CSPACKET_SINGLE_DUNGEON_GROW_START_INFO { nSubCharacter = 10102001, nStageID = 9999 }));
            p.Do("wait 20");
            Assert.Empty(Progress("Rul7225").Story);
            Assert.Equal(5, Progress("Rul7225").FreeOf(SingleDungeonType.STORY));

            lock (Server.Gate)
                Progress("Rul7225").Free[SingleDungeonType.STORY] = 0;
            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Game_Freeuse_Init(MMO.WorldMap_CM_Protocol.CM_GAME_FREEUSE_INIT));

            Assert.True(p.Until(() => NetworkData.UserInfo.instance.GetDungeonResetCount(SingleDungeonType.STORY) == 1));
            Assert.Equal(5, NetworkData.UserInfo.instance.GetDungeonPlayCount(SingleDungeonType.STORY));
        }

        // Hero combat: the rivals are the other heroes of the run; a win counts its points and the day's and season's
        // wins, whose rewards are then taken; the tier-up opens with the rivals.
        [Fact]
        public void AHeroCombatWonAgainstARivalCountsItsPointsAndTheDaysAndSeasonsRewardsAreTaken()
        {
            using (Player.ToLobby("7226", "Riv7226")) { }
            using Player p = Player.ToLobby("7227", "Com7227");
            // The rival's game left the lobby with no check-out: no single-mode check-in is awaited for it.
            lock (Server.Gate)
                Assert.False(Login.Expects(Channel.World, State.AccountOf("7226")));
            Enter(p, 4, "Level_Pve_01");
            const string Rival = "UI Root/PVE/EnemyInfo(Clone)";
            Assert.True(p.Until(() => p.Active(Rival + "/btn_start")));

            p.Do("click " + Rival + "/btn_start", "wait 5", "click UI Root/PVE/ChallengeReady/StartButton");
            Assert.True(p.Until(() => p.Scene == "PVE" && InGameManager.instance != null, 15000));
            Assert.Equal(4, NetworkData.UserInfo.instance.GetDungeonPlayCount(SingleDungeonType.HEROCOMBAT));
            Finish(p, StageResult.Success);
            Assert.True(p.Until(() => Progress("Com7227").DailyWins == 1));
            Assert.Equal(10, Progress("Com7227").Score);
            Assert.Contains((long)Progress("Com7227").Rival, Progress("Com7227").Beaten);

            ResultButton(p, InGameManager.InGameEvent.UI_BUTTON_EXIT);
            Assert.True(p.Until(() => p.Scene == "Level_Pve_01" && p.Active("UI Root/PVE/RankInfo/btn_dailyReward"), 15000));
            p.Do("wait 10", "click UI Root/PVE/RankInfo/btn_dailyReward");
            Assert.True(p.Until(() => PVE_Data.isGetDailyReward));
            p.Do("click UI Root/PVE/RankInfo/btn_seasonReward");
            Assert.True(p.Until(() => PVE_Data.isGetSeasonReward));
            Assert.True(Progress("Com7227").DailyTaken && Progress("Com7227").SeasonTaken);
            // The rival change asks its price (Reset_Wealth) in the common cost popup; its confirm asks the new list.
            p.Do("click UI Root/PVE/RankInfo/btn_refresh", "wait 5");
            Assert.Contains("LabelCost \"10\"", p.Do("show UI_Common/Popup_TwoButton_Cost"));
            long crystals = NetworkData.UserInfo.instance.GetGoods(WealthType.Crystal);
            p.Do("click UI_Common/Popup_TwoButton_Cost/Frame/ConfirmButton");
            Assert.True(p.Until(() => PVE_Data.curBattleResetCnt == 1 && !UI_PVE.instance.isRefresh));
            Assert.True(p.Until(() => NetworkData.UserInfo.instance.GetGoods(WealthType.Crystal) == crystals - 10));
            Assert.Empty(Progress("Com7227").Beaten);
            p.Do("click UI Root/PVE/RankInfo/btn_challenge_tierUp");
            Assert.True(p.Until(() => UI_PVE.instance.curUIstate == PVE_READY_STATE.PVE_CHALLENGE_TIER_UP));
        }

        // Each mode from its screen: the stage starts through the server (its give-up choice and result hidden), the
        // back key pauses it, and the pause's give-up reports the run's
        // finish (nothing cleared) and shows the fail (hero combat: its result), whose exit goes back to the mode's screen;
        // there the back key goes back to the lobby.
        [Theory]
        [InlineData("7234", 4, "Level_Pve_01", "PVE")]
        [InlineData("7231", 1, "StageSelectTemp4", "Stage_1_1")]
        [InlineData("7232", 2, "TowerOfOrdeal", "Ordeal_1")]
        [InlineData("7233", 3, "SealedMemory", "Seal_1")]
        [InlineData("7235", 5, "WayOfAsceticism", "Week_1")]
        public void AStageGivenUpFromItsPauseShowsItsFailAndLeavesForTheModesScreenAndTheLobby(string user, int content, string screen, string stage)
        {
            if (content == 4)
                using (Player.ToLobby("7236", "Riv7236")) { }
            using Player p = Player.ToLobby(user, "Giv" + user);
            Enter(p, content, screen);
            string[][] start = { new[] { "click UI Root/Panel_Stage/Stage_new/Field/StageIcon1", "click " + Ready + "Character_02",
                    "click " + Guardian + "Scroll View/ScrollItemSelectGuardian(Clone)", "click " + Guardian + "Frame/SpriteFrame/DecisionButton",
                    "click " + Ready + "Managed/StartButton" },
                new[] { "click UI Root/TowerOfOrdeal/ButtonOrdealStart" },
                new[] { "click UI Root/SealedMemory/StageList/Scroll View/SealedMemory_ThemeGroup_ScrollItem(Clone)/SealedMemoryStage1", "wait 5",
                    "click " + Ready + "Managed/StartButton" },
                new[] { "click UI Root/PVE/EnemyInfo(Clone)/btn_start", "wait 5", "click UI Root/PVE/ChallengeReady/StartButton" },
                new[] { "click UI Root/WayOfAsceticism/PanelStageInfo/StartButton" } };
            p.Do("wait 30");
            p.Do(start[content - 1]);
            const string UI = "InGameManager(Clone)/UI_InGame/UI/";
            Assert.True(p.Until(() => p.Scene == stage && p.Active(UI + "UI_InGamePause(Clone)/PauseButton"), 15000));
            Assert.True(p.Until(() => Progress("Giv" + user).Token != 0));
            p.Do("wait 120");
            Assert.False(p.Active(UI + "UI_InGameDecisionExit(Clone)") || p.Active(UI + "UI_InGameResultPVE(Clone)"));
            p.Do("key Escape", "wait 5", "click " + UI + "UI_InGameDecisionExit(Clone)/Frame/ButtonGiveUp");
            string exit = UI + (content == 4 ? "UI_InGameResultPVE(Clone)/btn_EndStage" : "UI_InGamelStageFail(Clone)/Frame/ExitButton");
            Assert.True(p.Until(() => p.Active(exit) && Progress("Giv" + user).Token == 0, 15000));
            Dungeons.Progress run = Progress("Giv" + user);
            Assert.True(run.Story.Values.Concat(run.Memory.Values).All(g => g == 0) && run.WeekStage.Count + run.Wins + run.TowerCleared == 0);
            p.Do("click " + exit);
            Assert.True(p.Until(() => p.Scene == screen, 15000));
            p.Do("wait 60", "key Escape");
            Assert.True(p.Until(() => p.Scene == Player.Lobby && WorldMapLobby.instance != null, 15000));
        }

        // The world map's UI: the single contents clear it (CreateDontDestroy.Destroy_MMOUI): no menu, shortcut bar or quest
        // list in the mode's screen or its stage; back in the lobby they are there again, with the hero's name tag, and the menu opens.
        [Fact]
        public void TheWorldMapsUIIsClearedInTheModesScreenAndStageAndWorksAgainInTheLobby()
        {
            using Player p = Player.ToLobby("7295", "Mui7295");
            Enter(p, 2, "TowerOfOrdeal");
            Assert.False(p.Active("UI_WorldMap"));
            p.Do("wait 30", "click UI Root/TowerOfOrdeal/ButtonOrdealStart");
            const string UI = "InGameManager(Clone)/UI_InGame/UI/";
            Assert.True(p.Until(() => p.Scene == "Ordeal_1" && p.Active(UI + "UI_InGamePause(Clone)/PauseButton"), 15000));
            Assert.False(p.Active("UI_WorldMap"));
            p.Do("wait 30", "click " + UI + "UI_InGamePause(Clone)/PauseButton", "wait 5", "click " + UI + "UI_InGameDecisionExit(Clone)/Frame/ButtonGiveUp");
            Assert.True(p.Until(() => p.Active(UI + "UI_InGamelStageFail(Clone)/Frame/ExitButton"), 15000));
            p.Do("click " + UI + "UI_InGamelStageFail(Clone)/Frame/ExitButton");
            Assert.True(p.Until(() => p.Scene == "TowerOfOrdeal", 15000));
            p.Do("wait 60", "key Escape");
            Assert.True(p.Until(() => p.Scene == Player.Lobby && p.Active("UI_WorldMap/UI/NickNames/NickName(Clone)"), 15000));
            Assert.True(p.Active("UI_WorldMap/UI/Lobby/UI_Shortcut_MMO") && p.Active("UI_WorldMap/UI/Common/Left/UI_WorldQuest"));
            p.Do("wait 10", "click UI_WorldMap/UI/Common/Top_Right/btn_Menu");
            Assert.True(p.Until(() => p.Active("UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_8/btn_icon")));
        }

        // The back key in a stage after its skill 2 and 3 buttons were touched still pauses it (the world map's buttons, which took the
        // lobby hero's skill window to each touch and an entry of the back key's stack with it, are not there in a stage).
        [Fact]
        public void TheBackKeyPausesAStageAfterItsSkillButtonsWereTouched()
        {
            using Player p = Player.ToLobby("7296", "Mui7296");
            Enter(p, 2, "TowerOfOrdeal");
            p.Do("wait 30", "click UI Root/TowerOfOrdeal/ButtonOrdealStart");
            const string UI = "InGameManager(Clone)/UI_InGame/UI/";
            Assert.True(p.Until(() => p.Scene == "Ordeal_1" && p.Active(UI + "UI_InGamePause(Clone)/PauseButton"), 15000));
            p.Do("wait 30");
            foreach (string skill in new[] { "2", "3" })
                p.Do("click UI_WorldMap/UI/Common/Bottom_Right/UI_Buttons/Btn_SKILL" + skill, "click " + UI + "UI_InGameAction(Clone)/Buttons/btn_Skill" + skill, "wait 5");
            p.Do("key Escape", "wait 5");
            Assert.True(p.Active(UI + "UI_InGameDecisionExit(Clone)/Frame/ButtonGiveUp"));
        }

        // Sealed memory: each of the theme's three stages opens from the stage list after the one before is cleared;
        // the theme's full grades give its reward.
        [Fact]
        public void SealedMemoryStagesClearedInTurnGiveTheThemesReward()
        {
            using Player p = Player.ToLobby("7228", "Sea7228");
            Enter(p, 3, "SealedMemory");
            foreach (int stage in new[] { 1, 2, 3 })
            {
                Assert.True(p.Until(() => p.Scene == "SealedMemory" && p.Active("UI Root/SealedMemory/StageList")));
                p.Do("wait 10", "click UI Root/SealedMemory/StageList/Scroll View/SealedMemory_ThemeGroup_ScrollItem(Clone)/SealedMemoryStage" + stage,
                    "wait 5", "click UI Root/Panel_Stage/StageReady/Frame/Managed/StartButton");
                Assert.True(p.Until(() => p.Scene == "Seal_1" && InGameManager.instance != null, 15000));
                Assert.Equal(3100 + stage, Main.stageId);
                Finish(p, StageResult.Success);
                Assert.True(p.Until(() => Progress("Sea7228").Memory.ContainsKey((uint)(3100 + stage))));
                // The game keeps the clear (which opens the next stage) from the finish's reply: the exit waits for it.
                Assert.True(p.Until(() => SealedMemoryData.stage_clear?.stage_id == 3100 + stage && SealedMemoryData.stage_clear.clear_grade > 0));
                ResultButton(p, InGameManager.InGameEvent.UI_BUTTON_EXIT);
            }
            Assert.True(p.Until(() => p.Scene == "SealedMemory" && p.Active("UI Root/SealedMemory/ThemeReward/btn_Reward"), 15000));
            p.Do("wait 10", "click UI Root/SealedMemory/ThemeReward/btn_Reward");

            Assert.True(p.Until(() => Progress("Sea7228").MemoryThemes.Contains(3100)));
            Assert.Equal(new byte[] { 3, 3, 3 }, Progress("Sea7228").Memory.Values.ToArray());
        }

        // A stage's finish (Event_Stage_Finish, the last event of its last area) reaches the in-game manager under one key:
        // the run is reported cleared.
        [Fact]
        public void AStagesFinishEventReachesItsManagerWhichReportsTheClear()
        {
            using Player p = Player.ToLobby("7291", "Fin7291");
            Enter(p, 2, "TowerOfOrdeal");
            p.Do("wait 30", "click UI Root/TowerOfOrdeal/ButtonOrdealStart");
            Assert.True(p.Until(() => p.Scene == "Ordeal_1" && p.Active("InGameManager(Clone)/UI_InGame/UI/UI_InGamePause(Clone)/PauseButton"), 15000));
            new UnityEngine.GameObject("StageFinish").AddComponent<Event_Stage_Finish>().ActivateEvent();
            p.Do("wait 20");
            Assert.True(p.Until(() => Progress("Fin7291").TowerCleared == 1001));
        }

        // The time-limited contents end at their limit by their StageEvent mode: the tower's floor ("time", StageResult_Trial's
        // 180 s) fails, the daily dungeon ("defence", StageResult_DayDungeon's 180 s) is cleared.
        [Theory]
        [InlineData("7292", 2, "TowerOfOrdeal", "Ordeal_1", "UI_InGamelStageFail(Clone)/Frame/ExitButton")]
        [InlineData("7293", 5, "WayOfAsceticism", "Week_1", "UI_InGameResultTypeB(Clone)/btn_01")]
        public void ATimedStageEndsAtItsLimitWithItsResult(string user, int content, string screen, string stage, string view)
        {
            using Player p = Player.ToLobby(user, "Lim" + user);
            Enter(p, content, screen);
            p.Do("wait 30", content == 2 ? "click UI Root/TowerOfOrdeal/ButtonOrdealStart" : "click UI Root/WayOfAsceticism/PanelStageInfo/StartButton");
            const string UI = "InGameManager(Clone)/UI_InGame/UI/";
            Assert.True(p.Until(() => p.Scene == stage && p.Active(UI + "UI_InGamePause(Clone)/PauseButton"), 15000));
            p.Do("wait 5300");
            Assert.False(p.Active(UI + view));
            p.Do("wait 200");
            Assert.True(p.Until(() => p.Active(UI + view) && Progress("Lim" + user).Token == 0, 15000));
            Dungeons.Progress run = Progress("Lim" + user);
            Assert.True(run.TowerCleared == 0 && run.WeekStage.Count == (content == 5 ? 1 : 0));
        }

        // Each class has its sealed memory's theme (StageResult_Seal's type): an archer's list holds its own stages.
        [Fact]
        public void AnArchersSealedMemoryListsItsOwnThemesStages()
        {
            using Player p = Player.ToLobby("7294", "Arc7294", classButton: "Btn_Archer");
            Enter(p, 3, "SealedMemory");
            Assert.True(p.Until(() => p.Active("UI Root/SealedMemory/StageList")));
            p.Do("wait 10", "click UI Root/SealedMemory/StageList/Scroll View/SealedMemory_ThemeGroup_ScrollItem(Clone)/SealedMemoryStage1",
                "wait 5", "click " + Ready + "Managed/StartButton");
            Assert.True(p.Until(() => p.Scene == "Seal_1" && InGameManager.instance != null, 15000));
            Assert.Equal(5101, Main.stageId);
        }

        // The mine: the hub's mine slot warps to its field; the back key asks to leave it, and yes goes back to town.
        [Fact]
        public void TheHubsMineSlotWarpsToTheMineWhichTheBackKeyLeavesForTheTown()
        {
            using Player p = Player.ToLobby("7229", "Min7229");
            Enter(p, 6, "Level_Mine_A");
            Assert.True(p.Until(() => p.Active("UI_WorldMap/UI/NickNames/NickName(Clone)"), 15000));
            p.Do("wait 20", "key Escape", "wait 10", "click UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/ButtonOne");
            Assert.True(p.Until(() => p.Scene == Player.Lobby && WorldMapLobby.instance != null, 15000));
        }

        // Quest dungeon: the story's first quest met at its start NPC, the second by the field's cheat, both handed
        // in, the third (1003) is taken on; its slot's path-finder warps into its special map, where the hero's blows strike
        // its wolf dead (the server counts the kill), the quest is handed in from its info, and the back key's leave goes
        // back to town.
        [Fact]
        public void AQuestsSlotWarpsIntoItsDungeonWhereItIsMetHandedInAndLeftForTheTown()
        {
            using Player p = Player.ToLobby("7262", "Delver");
            const string Slot = "UI_WorldMap/UI/Common/Left/UI_WorldQuest/ScrollView/Template(Clone)";
            const string HandIn = "click UI_WorldMap/UI/Common/Center/UI_WorldQuest_Info/Buttons/btn_right";
            const string Attack = "click UI_WorldMap/UI/Common/Bottom_Right/UI_Buttons/Btn_ATTACK";
            // The first two are talks at their start NPC, the guide ahead of the start point (as in QuestTests): each taken up
            // and met by the slot's touch there, handed in from its info.
            p.Do("wait 10", "stick 0 1 40", "wait 45", "click " + Slot, "wait 10", "click " + Slot, "wait 5",
                "click " + Slot + "/Normal/btn_info");
            Assert.True(p.Until(() => p.Do("show " + Slot).Contains("lbl_title \"On the road\"")));
            p.Do("wait 30", "click " + Slot, "wait 10", "click " + Slot, "wait 5", "click " + Slot + "/Normal/btn_info");
            Assert.True(p.Until(() => p.Do("show " + Slot).Contains("lbl_title \"Into the hollow\"")));
            p.Do("wait 10", "click LobbyUI/Btn_GoToField");
            Assert.True(p.Until(() => p.Scene == "Level_Field_A" && WorldMap_FieldManager.instance.GetLocalPlayerController() != null, 20000));
            // The slot's touch (or the auto quest option's move, started at the hand-in) warps into the quest's dungeon.
            Assert.True(p.Until(() => p.Scene == "Level_QuestDungeon_A" || p.Do("wait 60", "click " + Slot).Length < 0, 20000));
            Assert.True(p.Until(() => WorldMap_FieldManager.instance.GetLocalPlayerController() != null, 15000));
            p.Do("wait 60", Attack, "wait 40", Attack, "wait 40");
            Assert.True(p.Until(() => p.Do("show " + Slot).Contains("lbl_progress \"Hunt the hollow wolf 1/1\"")));
            p.Do("click " + Slot + "/Normal/btn_info", "wait 20", HandIn);
            Assert.True(p.Until(() => { lock (Server.Gate) return State.HeroByName("Delver").Part<QuestState>().Done.Contains(1003u); }));
            p.Do("key Escape", "wait 10", "click UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/ButtonOne");
            Assert.True(p.Until(() => p.Scene == Player.Lobby && WorldMapLobby.instance != null, 15000));
        }

        // Free battle: the hub's slot opens its info, whose reward button takes the first reward; the start
        // warps to the zone, whose user list shows the hero; walking out of the safe zone through its door (a trigger)
        // enters the fight area, whose panel shows the hero and its score.
        [Fact]
        public void FreeBattleGivesItsFirstRewardAndItsZoneListsItsUsers()
        {
            using Player p = Player.ToLobby("7230", "Fre7230");
            Enter(p, 7, Player.Lobby);
            const string Info = "SupportManager/UI_PVP(Clone)/Panel_Main/Body/Info";
            Assert.True(p.Until(() => p.Active(Info + "/btn_Start")));
            p.Do("click " + Info + "/Gift/btn_Gift");
            Assert.True(p.Until(() => Progress("Fre7230").FreeRewards.Contains(1)));
            p.Do("click " + Info + "/btn_Start");
            Assert.True(p.Until(() => p.Scene == "Level_Pvp_A" && p.Active("UI_WorldMap/UI/Common/Top_Right/PvPModeRight/btn_UserList"), 15000));
            p.Do("wait 20", "click UI_WorldMap/UI/Common/Top_Right/PvPModeRight/btn_UserList", "wait 10");
            Assert.Contains("txt_Name \"Fre7230\"", p.Do("show UI_WorldMap/UI/Common/Center/PvPModeCenter"));
            p.Do("stick -1 0 40", "wait 60");
            string area = p.Do("show UI_WorldMap/UI/Common/Top_Left/PvPModeLeft/Frame");
            Assert.Contains("Name \"Fre7230\"", area);
            Assert.Contains("Label \"Score 0\"", area);
        }

        // The player joins a party by the party panel's auto match (the other member's side through the server's
        // state, as PartyTests does); the town's portal (its trigger) opens the party dungeon's sign board; enter takes the
        // player into the indun, whose start shows its timer; the boss struck dead (Combat.cs) clears it: the result;
        // its countdown leaves for town; entered again, a new run finds the boss anew.
        [Fact]
        public void APartyEntersTheIndunFromThePortalsSignBoardClearsItByTheBossAndLeavesForTown()
        {
            using Player p = Player.ToLobby("7261", "Ind7261");
            lock (Server.Gate)
            {
                Hero pal = new Hero { Id = State.NextId(), Name = "Pal7261", Class = 10101001, Level = 3 };
                State.Heroes[pal.Id] = pal;
                PartyRecord party = new PartyRecord { Id = State.NextId(), Master = pal, Matching = true };
                party.Members.Add(pal);
                pal.Part<PartyMember>().Party = party;
                Party.Parties.Insert(0, party);
            }
            const string Panel = "UI_WorldMap/UI/Common/Top_Left/UI_Party/Frame";
            p.Do("click " + Panel + "/Tab_Button/btn_party", "click " + Panel + "/Party_Info/Button_Group/btn_party_auto");
            Assert.True(p.Until(() => p.Do("show " + Panel + "/Party_Info/Party_0/Object").Contains("Pal7261")));

            const string Board = "UI_WorldMap/UI/Common/RaidDungeon_SignBoard";
            p.Do("wait 10", "stick -1 0 60");
            Assert.True(p.Until(() => p.Active(Board)));
            string board = p.Do("show " + Board);
            Assert.Contains("lb_dungeonTitle \"Orc Den\"", board);
            Assert.Contains("lb_dungeonName \"Orc Chief\"", board);

            p.Do("click " + Board + "/Obj_Board/Button/btn_open");
            Assert.True(p.Until(() => p.Scene == "Level_Indun_A" && WorldMap_FieldManager.instance?.GetLocalPlayerController() != null, 20000));
            const string Manager = "UI_WorldMap/UI/RaidDungeonManager(Clone)";
            Assert.True(p.Until(() => p.Active(Manager + "/Dungeon_Info")));
            Assert.Contains("lbl_StageTime \"09:5", p.Do("wait 30", "show " + Manager + "/Dungeon_Info"));
            // The potion's quick slot, never set, touched in the dungeon: no potion, and nothing thrown.
            Assert.DoesNotContain("Exception", p.Do("click UI_WorldMap/UI/Common/Bottom_Right/UI_Buttons/Btn_ITEM_QUICK_SLOT1", "wait 5"));

            p.Do("stick 0 1 100", "wait 100");
            Assert.Contains("LV3Orc Chief", p.Do("show UI_WorldMap/UI/NickNames"));    // the boss's name plate (the scene's PoolManager)
            for (int i = 0; i < 4; i++)
                p.Do("click UI_WorldMap/UI/Common/Bottom_Right/UI_Buttons/Btn_ATTACK", "wait 80");
            Assert.True(p.Until(() => p.Do("show " + Manager + "/Dungeon_Result").Contains("Dungeon cleared"), 20000));
            string result = p.Do("show " + Manager + "/Dungeon_Result");
            Assert.Contains("spt_Result_Rank sprite=Icon_Raid_Rank_01", result);
            Assert.Contains("lbl_Player_Name \"LV 2 Ind7261\"", result);    // the chief's 200 EXP end level 1 (LevelUpEXP_Character: 100)

            Assert.True(p.Until(() => p.Scene == Player.Lobby && WorldMapLobby.instance?.GetLocalPlayerController() != null, 60000));
            lock (Server.Gate)
                Assert.Equal(0, State.HeroByName("Ind7261").Part<Indun.Run>().DungeonId);

            // Entered again (within the boss's 600 s field respawn): a new run, whose boss stands anew and clears it again.
            p.Do("stick -1 0 60");
            Assert.True(p.Until(() => p.Active(Board)));
            p.Do("click " + Board + "/Obj_Board/Button/btn_open");
            Assert.True(p.Until(() => p.Scene == "Level_Indun_A" && WorldMap_FieldManager.instance?.GetLocalPlayerController() != null, 20000));
            Assert.True(p.Until(() => p.Active(Manager + "/Dungeon_Info")));
            p.Do("stick 0 1 100", "wait 100");
            Assert.Contains("LV3Orc Chief", p.Do("show UI_WorldMap/UI/NickNames"));
            for (int i = 0; i < 4; i++)
                p.Do("click UI_WorldMap/UI/Common/Bottom_Right/UI_Buttons/Btn_ATTACK", "wait 80");
            Assert.True(p.Until(() => p.Do("show " + Manager + "/Dungeon_Result").Contains("Dungeon cleared"), 20000));
        }

        // A monster's skill whose id has no level-up row (LevelUpInfo_Skill) is set up with no knockback.
        [Fact]
        public void AMonsterSkillWithNoLevelUpRowIsSetWithNoKnockback()
        {
            using Player p = Player.Launch("8345");
            Assert.True(p.Until(() => p.Scene == "Login"));
            SkillObject skill = new UnityEngine.GameObject("MonsterSkill").AddComponent<SkillObject>();
            skill.SetData(999999);
            Assert.Equal((0, 0), (skill.isknock, skill.isknockper));
        }

        // A monster whose drop list holds only orbs of no chance (MonsterStatus' empty orb columns) drops the None orb.
        [Fact]
        public void AMonsterWithNoOrbChanceDropsTheNoneOrb()
        {
            using Player p = Player.Launch("8346");
            Assert.True(p.Until(() => p.Scene == "Login"));
            StatusInfoData monster = new StatusInfoData();
            monster.lst_dropOrb.Add(new DropOrbInfo(0, 0f));
            Assert.Equal(0, monster.GetOrbIndex());
        }
    }
}
