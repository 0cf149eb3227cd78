using Xunit;

namespace Game.Tests
{
    /// <summary>The in-game tutorial (job 49), from the start against the stand-in server.</summary>
    public class TutorialTests
    {
        const string Option = "UI_Common/Panel_Option/PanelGame/Tutorial/TutorialButton";
        const string Popup = "UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/";
        const string Guide = "InGameManager/UI_InGame/UI/UI_InGameAction(Clone)/InGameTutorialSubUI(Clone)/Obj/";

        [Fact]
        public void TheTutorialStartsFromTheOptionsItsExitSavesTheStepAndGoesBackToTheLobby()
        {
            using Player p = Player.ToLobby("8491", "Tutee");
            p.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20",
                "click UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_7/btn_icon", "wait 20",
                "click " + Option, "wait 10", "click " + Popup + "ButtonTwo");
            Assert.True(p.Until(() => p.Scene == "TutorialScene_FV" && p.Active("UI_TutorialAreaName(Clone)")));

            // The fight is not rebuilt (no hero model, physics or animation): the tutorial goes on after its first fight as
            // that fight's event (Event_Stage_Tutorial, NORMAL_ATTACK) does when its monsters are down: the step's success,
            // then the next event's spawn, which advances to the charge-attack step and shows the guide.
            TutorialManager.instance.InGameTutorialNormalAttackSuccess();
            TutorialManager.instance.InGameTutorialMonsterSpawn(null);
            Assert.True(p.Active(Guide + "AttackTextBoxC") && p.Active(Guide + "Info"));

            p.Do("click " + Guide + "btn_Exit", "wait 5", "click " + Popup + "ButtonTwo");
            Assert.True(p.Until(() => p.Scene == Player.Lobby && WorldMapLobby.instance != null));
            Assert.Equal(1, GameServer.Tutorial.Step(GameServer.State.HeroByName("Tutee")));
            Assert.Equal(1, NetworkData.UserInfo.instance.data.tutorialPlay);
        }
    }
}
