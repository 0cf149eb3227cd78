using Xunit;

namespace Game.Tests
{
    /// <summary>Notices and guides (job 64), from the start against the stand-in server.</summary>
    public class NoticeTests
    {
        [Fact]
        public void TheShortcutBarsGradeGuideShowsEachTabsTipsAndTheSurveyPageOpensInTheWebView()
        {
            using Player p = Player.ToLobby("8216", "Guided", false);
            // The start-up notices (BeginingNoticeManager, at the lobby's load) end with the day's first attendance, which the player closes.
            Assert.Contains("RewardInfoLabel \"Day 1 of attendance\"", p.Do("show " + Player.Attendance));
            p.Do("click " + Player.Attendance + "/CloseButton");
            Assert.True(p.Until(() => !p.Active(Player.Attendance)));
            // The event buttons pushed at login turn on the survey's button.
            Assert.True(p.Until(() => p.Active("UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_Survey1")));

            p.Do("click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_GradeGuide", "wait 10");
            const string Guide = "SupportManager/UI_GradeGuide(Clone)";
            string screen = p.Do("show " + Guide);
            Assert.Contains("lbl_name \"Guided\"", screen);
            Assert.Contains("lbl_info \"Wear better equipment\"", screen);

            p.Do("click " + Guide + "/Tab_Scroll/TabTemplate(Clone)#2", "wait 5");
            string tips = p.Do("show " + Guide + "/TabInfo_Scroll");
            Assert.Contains("lbl_info \"Play the story stages\"", tips);
            Assert.DoesNotContain("Wear better equipment", tips);

            // The survey's outside page (its address pushed at login): the event popup opens the web view on it; its close shuts both.
            Assert.Contains("WebView: http://127.0.0.1:15000/survey", p.Do("click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_Survey1", "wait 5"));
            Assert.True(p.Active("UI_Common/Popup_Event") && p.Active("UI_Common/Popup_WebView"));
            p.Do("click UI_Common/Popup_Event/CloseButton", "wait 5");
            Assert.False(p.Active("UI_Common/Popup_Event") || p.Active("UI_Common/Popup_WebView"));
        }
    }
}
