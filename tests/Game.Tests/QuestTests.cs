using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>Quests, events, attendance and coupons (jobs 47-51), from the start against the stand-in server.</summary>
    public class QuestTests
    {
        const string Menu = "UI_WorldMap/UI/Common/Top_Right/btn_Menu";
        const string OptionSlot = "UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_7/btn_icon";
        const string CouponPopup = "UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/";

        [Fact]
        public void TheStoryQuestIsTakenUpCompletedAndTheNextOneFollows()
        {
            using Player p = Player.ToLobby("7501", "Quester");
            QuestGuideManager quests = QuestGuideManager.instance;
            Assert.True(p.Until(() => quests.ReceivedQuestInfo != null && quests.ReceivedQuestInfo.questList.Count > 0));
            Assert.Equal(1001, quests.ReceivedQuestInfo.questList.Single().tableId);

            // What the quest window's slot asks (the window is not in the lobby's view): take it up, hand it in.
            quests.Request_QuestProgress(1001, QuestType.MMO, 0);
            Assert.True(p.Until(() => quests.GetCurrentQuestInfo(1001) != null && quests.GetCurrentQuestInfo(1001).Complete));
            quests.Request_QuestComplete(1001, QuestType.MMO, 0);
            Assert.True(p.Until(() => quests.ReceivedQuestInfo.questList.Any(q => q.tableId == 1002)));
            Assert.Contains(1001, quests.ReceivedQuestInfo.questDoneList.Select(q => q.tableId));
            // The quest's grade-1 gold (MMO_Quest), added by the server to the hero's gold.
            Assert.Equal(GameServer.State.HeroByName("Quester").Goods[(int)WealthType.Gold], NetworkData.UserInfo.instance.GetGoods(WealthType.Gold));

            // A grade change takes the new quest from C up to B.
            quests.Request_QuestGradeRenewal(1002);
            Assert.True(p.Until(() => quests.GetCurrentQuestInfo(1002)?.eRank == eQuestRank.GRADE_B));
        }

        [Fact]
        public void TheFirstLoginOfTheRunCountsADayThatTheAttendancePopupChecks()
        {
            using Player p = Player.ToLobby("7503", "Attender");
            Assert.True(p.Until(() => NetworkData.UserInfo.instance.data.firstLogin));
            p.Do("click " + Menu, "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Left/Step_Top/Frame/Slot/0/Top_4/btn_icon", "wait 20");

            string popup = p.Do("show UI_Common/Popup_Attendance/AttendNormal");
            Assert.Contains("RewardInfoLabel \"Day 1 of attendance\"", p.Do("show UI_Common/Popup_Attendance"));
            Assert.Matches("DayReward_1\\n(.*\\n){2}\\s*Check", popup);
            Assert.DoesNotMatch("DayReward_2\\n(.*\\n){2}\\s*Check", popup);
            // The day's reward (Attend_Normal day 1: 100 gold) is the server's.
            Assert.Equal(GameServer.State.HeroByName("Attender").Goods[(int)WealthType.Gold], NetworkData.UserInfo.instance.GetGoods(WealthType.Gold));
        }

        [Fact]
        public void TheQuestBookClaimsOneDailyQuestThenAllTheRest()
        {
            using Player p = Player.ToLobby("7504", "Booker");
            const string List = "UI_Common/UI_QuestListAll/ScrollView";
            p.Do("click " + Menu, "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Left/Step_Top/Frame/Slot/0/Top_1/btn_icon", "wait 20");
            string book = p.Do("show " + List);
            Assert.Contains("lbl_title \"Daily greeting\"", book);
            Assert.Contains("lbl_count \"3/3\"", book);

            // The first slot's claim, then the period's claim-all for what is left.
            p.Do("click " + List + "/Grid/ItemTemplate(Clone)/Shortcuts", "wait 20");
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(p.Do("show " + List), "Claimed"));
            p.Do("click UI_Common/UI_QuestListAll/Summary/Shortcuts", "wait 20");
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(p.Do("show " + List), "Claimed").Count);
            Assert.Equal(new uint[] { 3001, 3002 }, GameServer.State.HeroByName("Booker").Part<GameServer.QuestState>().DailyClaimed.OrderBy(id => id));
        }

        [Fact]
        public void ACouponTheServerNeverIssuedGetsTheGamesRefusal()
        {
            using Player p = Player.ToLobby("7502", "Couponer");
            p.Do("click " + Menu, "wait 20", "click " + OptionSlot, "wait 20",
                "click UI_Common/Panel_Option/PanelAccount/Buttons/CouponButton", "wait 5");
            Assert.Contains("Enter the coupon number", p.Do("show " + CouponPopup + "Input"));

            p.Do("type " + CouponPopup + "Input nosuchcode");

            Assert.True(p.Until(() => p.Active("UI_Common/Popup_TitleOneButton")));
            Assert.Contains("That coupon does not exist.", p.Do("show UI_Common/Popup_TitleOneButton"));
        }
    }
}
