using System.Linq;
using GameServer;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The single contents from the lobby (jobs 53-60) against the stand-in server: the hub of the main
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
        public void AStoryStageStartsFinishesWithTheTablesRewardAndGoesOnToTheNextStage()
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

            ResultButton(p, InGameManager.InGameEvent.UI_BUTTON_NEXT);
            Assert.True(p.Until(() => Progress("Sto7222").Started == 1102));
            Assert.True(p.Until(() => p.Scene == "Stage_1_1" && InGameManager.instance != null, 15000));
            Finish(p, StageResult.Fail);
            ResultButton(p, InGameManager.InGameEvent.UI_BUTTON_EXIT);

            Assert.True(p.Until(() => p.Scene == "StageSelectTemp4", 15000));
            Dungeons.Progress story = Progress("Sto7222");
            Assert.Equal(3, story.Story[1101]);
            Assert.Equal(0, story.Story[1102]);
            Assert.Equal(3, story.FreeOf(SingleDungeonType.STORY));
        }
    
        [Fact]
        public void ATowerFloorClearedOpensTheNextFloorWhichStartsFromTheResult()
        {
            using Player p = Player.ToLobby("7223", "Tow7223");
            Enter(p, 2, "TowerOfOrdeal");
            p.Do("click UI Root/TowerOfOrdeal/ButtonOrdealStart");
            Assert.True(p.Until(() => p.Scene == "Ordeal_1" && InGameManager.instance != null, 15000));
            Assert.Equal(1001, Main.stageId);

            Finish(p, StageResult.Success);
            Assert.True(p.Until(() => Progress("Tow7223").TowerCleared == 1001));
            Assert.Equal(1002, UI_TowerOfOrdealData.GetEnableLastFloor());

            ResultButton(p, InGameManager.InGameEvent.UI_BUTTON_NEXT);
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
    }
}
