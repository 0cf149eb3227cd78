using Xunit;

namespace Game.Tests
{
    /// <summary>Notices and guides, from the start against the stand-in server.</summary>
    public class NoticeTests
    {
        [Fact]
        public void TheGradeGuideShowsEachTabsTipsAndTheOutsidePagesOpenInTheWebView()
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

            // The second survey, then the main menu's board and community rows (UI_MainCategory_kr's last row): each page in the web view.
            Assert.Contains("WebView: http://127.0.0.1:15000/survey2", p.Do("click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_Survey2", "wait 5"));
            p.Do("click UI_Common/Popup_Event/CloseButton", "wait 5", "click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20");
            Assert.Contains("WebView: https://community.example/board/notice", p.Do("click UI_WorldMap/UI/UI_MainCategory/Left/Step_Top/Frame/Slot/0/Top_20/btn_icon", "wait 20"));
            p.Do("click UI_Common/Popup_Event/CloseButton", "wait 5", "click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20");
            Assert.Contains("WebView: https://community.example/", p.Do("click UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_27/btn_icon", "wait 20"));
            p.Do("click UI_Common/Popup_Event/CloseButton", "wait 5");

            // Free battle's event time, pushed at login, shows the PvP notice, which opens free battle's panel.
            p.Do("click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_PvpNotice");
            Assert.True(p.Until(() => p.Do("show SupportManager/UI_PVP(Clone)/Panel_Main").Contains("Value1 \"Guided\"")));
        }

        // A day of the attendance popup touched shows its reward's tip: the item's name and count.
        [Fact]
        public void AnAttendanceDaysTipNamesItsReward()
        {
            using Player p = Player.ToLobby("8261", "Attender", false);
            Assert.True(p.Until(() => p.Active(Player.Attendance)));
            p.Do("click " + Player.Attendance + "/AttendNormal/DayReward_2/Button", "wait 2");
            Assert.Contains("ItemExplain \"Gold x 200\"", p.Do("show " + Player.Attendance + "/AttendNormal/DayReward_2/SelectReward"));
        }

        // The red dots (NoticeManager): the achievements the lobby's quest info counts as reached mark the menu's achievements slot.
        [Fact]
        public void AReachedAchievementMarksTheMenusAchievementsSlotWithItsRedDot()
        {
            using Player p = Player.ToLobby("8260", "Dotted");
            p.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20");
            Assert.True(p.Until(() => p.Active("UI_WorldMap/UI/UI_MainCategory/Left/Step_Top/Frame/Slot/0/Top_1/spt_dirty")));
            Assert.Contains("lbl_title \"Achievements\"", p.Do("show UI_WorldMap/UI/UI_MainCategory/Left/Step_Top/Frame/Slot/0/Top_1"));
        }

        [Fact]
        public void ALevelUpInTheFieldShowsItsAchievementTheTitlesRedDotAndTheProductNoticeWhichLeadsToTheShop()
        {
            using Player p = Player.ToLobby("8217", "Grown");
            const string Notice = "UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_ProductNotice";
            Assert.False(p.Active(Notice));
            // 60 of level 1's 100 EXP (LevelUpEXP_Character) earned before: the wolf's 40 ends the level.
            lock (GameServer.Server.Gate)
                GameServer.State.HeroByName("Grown").Exp = 60;
            p.Do("wait 10", "click LobbyUI/Btn_GoToField");
            Assert.True(p.Until(() => p.Scene == "Level_Field_A" && WorldMap_FieldManager.instance.GetLocalPlayerController() != null, 20000));
            p.Do("wait 30", "click UI_WorldMap/UI/Common/Bottom_Right/UI_Buttons/Btn_ATTACK", "wait 40", "click UI_WorldMap/UI/Common/Bottom_Right/UI_Buttons/Btn_ATTACK");
            Assert.True(p.Until(() => p.Do("show UI_WorldMap/UI/Common/Top_Left/UI_UserInfo/Character").Contains("lbl_level \"2\"")));
            // The level-up alarm opens UI_Common's simple level-up popup: the level reached, the status and skill points.
            Assert.True(p.Until(() => p.Active("UI_Common/Popup_LevelUp_Simple")));
            string popup = p.Do("show UI_Common/Popup_LevelUp_Simple");
            Assert.Contains("Label_Level \"2\"", popup);
            // Its "+1" skill point (LevelUpInfo_Character's C13 of level 2) is the hero's too: the server's skill info gives 6 of 6.
            Assert.Contains("lbl_point_skill \"+1\"", popup);
            Assert.True(p.Until(() => NetworkData.UserInfo.instance.Character.SkillPoint == 6 && NetworkData.UserInfo.instance.Character.TotalSkillPoint == 6));
            // Level 2 reaches an achievement and a title (Achieve 4003, BaseInfo_Title 9002), which the server pushes: past the
            // skipped popup the achievement's panel names it, and the menu's titles row shows its red dot.
            p.Do("click UI_Common/Popup_LevelUp_Simple/SpriteBG", "wait 20", "click UI_Common/Popup_LevelUp_Simple/SpriteBG");
            Assert.True(p.Until(() => p.Do("show UI_Common/Panel_Achivement").Contains("LabelAchievement \"Achievement reached: Level two\"")));
            p.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20");
            Assert.True(p.Active("UI_WorldMap/UI/UI_MainCategory/Left/Step_Top/Frame/Slot/0/Top_183/spt_dirty"));
            p.Do("key Escape", "wait 10");

            p.Do("click UI_WorldMap/UI/Common/Top_Right/Btn_Exit", "click UI_WorldMap/UI/Common/Top_Right/UI_SceneExit/Btn_Top");
            Assert.True(p.Until(() => p.Scene == Player.Lobby && p.Active(Notice), 20000));
            p.Do("click " + Notice, "wait 5");
            Assert.Contains("LabelContent \"Level 2: the starter goods wait in the shop\"", p.Do("show UI_Common/Popup_TitleTwoButton"));
            p.Do("click UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/ButtonOne");
            Assert.True(p.Until(() => p.Active("SupportManager/StoreManager(Clone)/UI_StoreRenewal(Clone)")));
            Assert.False(p.Active(Notice));
        }
    }
}
