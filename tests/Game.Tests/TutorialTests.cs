using Xunit;

namespace Game.Tests
{
    /// <summary>The in-game tutorial, from the start against the stand-in server.</summary>
    public class TutorialTests
    {
        const string Option = "UI_Common/Panel_Option/PanelGame/Tutorial/TutorialButton";
        const string Popup = "UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/";
        const string Guide = "InGameManager(Clone)/UI_InGame/UI/UI_InGameAction(Clone)/InGameTutorialSubUI(Clone)/Obj/";

        [Fact]
        public void TheTutorialPlaysFromTheOptionsToItsFirstFightItsExitSavesTheStepAndGoesBackToTheLobby()
        {
            using Player p = Player.ToLobby("8491", "Tutee");
            p.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20",
                "click UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_7/btn_icon", "wait 20",
                "click " + Option, "wait 10", "click " + Popup + "ButtonTwo");
            Assert.True(p.Until(() => p.Scene == "TutorialScene_FV" && p.Active("UI_TutorialAreaName(Clone)")));

            // The area's banner ends with the hero's fade-in; the hero stands in the map's first area, whose event (the
            // guide NPC's talk) opens the guide. Walked into the NPC's trigger, the hero gets the talk button, and the
            // talk (Tutorial 100 holds no lines) leads on to the first fight's step.
            Assert.True(p.Until(() => p.Active(Guide + "Info") && !p.Active("UI_TutorialAreaName(Clone)")));
            Assert.Contains("txt_info \"Talk to the guard\"", p.Do("show " + Guide + "Info"));
            p.Do("stick 1 0 70", "wait 80", "click " + Guide + "btn_TalkBox", "wait 10");
            Assert.Contains("txt_AttackTextBoxB \"Touch the attack button\"", p.Do("show " + Guide + "AttackTextBoxB"));

            // The fight (monsters spawned and struck by the hero's animated attacks) is not rebuilt: the guide's exit leaves.
            p.Do("click " + Guide + "btn_Exit", "wait 5", "click " + Popup + "ButtonTwo");
            Assert.True(p.Until(() => p.Scene == Player.Lobby && WorldMapLobby.instance != null));
            Assert.Equal(1, GameServer.Tutorial.Step(GameServer.State.HeroByName("Tutee")));
            Assert.Equal(1, NetworkData.UserInfo.instance.data.tutorialPlay);
        }
    }
}
