using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>Quests, events, attendance and coupons, from the start against the stand-in server.</summary>
    public class QuestTests
    {
        const string Menu = "UI_WorldMap/UI/Common/Top_Right/btn_Menu";
        const string OptionSlot = "UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_7/btn_icon";
        const string CouponPopup = "UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/";
        const string Slot = "UI_WorldMap/UI/Common/Left/UI_WorldQuest/ScrollView/Template(Clone)";
        const string Info = "UI_WorldMap/UI/Common/Center/UI_WorldQuest_Info";
        const string Episode = "UI_WorldMap/UI/Common/Center/Episode_Step/Frame/Border";

        [Fact]
        public void TheStoryQuestIsListedHandedInFromItsInfoAndTheNextOnesGradeChanged()
        {
            using Player p = Player.ToLobby("8211", "Quester");
            QuestGuideManager quests = QuestGuideManager.instance;
            Assert.True(p.Until(() => p.Do("show " + Slot).Contains("lbl_title \"First steps\"")));

            // The hero walks up to the quest's start NPC (MMO_NPC 90001, ahead of the start point), whose mark shows the quest
            // alarm; there the slot's touch is the NPC's talk, which takes the quest up: the talk quest is then met.
            p.Do("stick 0 1 40", "wait 45");
            Assert.True(p.Until(() => p.Do("show UI_WorldMap/UI/QuestMarkes").Contains("sprite=btn_action_01")));
            p.Do("click " + Slot);
            Assert.True(p.Until(() => quests.GetCurrentQuestInfo(1001) != null && quests.GetCurrentQuestInfo(1001).Complete));
            // Touched again, the slot drops the talk's selection and shows the quest met (1/1) with its info button; the info of
            // the met quest (no end NPC) is handed in by the game's auto quest option a second later.
            p.Do("click " + Slot, "wait 5", "click " + Slot + "/Normal/btn_info");
            Assert.True(p.Until(() => p.Do("show " + Slot).Contains("lbl_title \"On the road\"")));
            Assert.Contains(1001, quests.ReceivedQuestInfo.questDoneList.Select(q => q.tableId));
            // Its hand-in raises its episode's step (Episode_Action_List 101, step 1 of 3): the banner ticks the first slot.
            Assert.True(p.Until(() => p.Do("show " + Episode).Contains("lbl_scenario_text \"Met the guide\"")));
            Assert.True(p.Until(() => p.Active(Episode + "/Step/0/Episode_Slot(Clone)/spt_check")));
            // The quest's grade-1 gold (MMO_Quest), added by the server to the hero's gold.
            Assert.True(p.Until(() => GameServer.State.HeroByName("Quester").Goods[(int)WealthType.Gold] == NetworkData.UserInfo.instance.GetGoods(WealthType.Gold)),
                GameServer.State.HeroByName("Quester").Goods[(int)WealthType.Gold] + " " + NetworkData.UserInfo.instance.GetGoods(WealthType.Gold));

            // The next, "Report back", is the guide's second talk: taken up and met there by the slot's touch, handed in.
            p.Do("wait 30", "click " + Slot, "wait 10", "click " + Slot, "wait 5", "click " + Slot + "/Normal/btn_info");
            Assert.True(p.Until(() => p.Do("show " + Slot).Contains("lbl_title \"Into the hollow\"")));
            Assert.True(p.Until(() => p.Do("show " + Episode).Contains("lbl_scenario_text \"Reported back\"")));

            // The next quest's info (opened from its slot once the game has settled) changes its grade from C up to B (for the
            // table's gold).
            p.Do("wait 120");
            Assert.True(p.Until(() => p.Active(Info) || p.Do("click " + Slot + "/Normal/btn_info", "wait 10").Length < 0));
            p.Do("click " + Info + "/Buttons/btn_grade");
            Assert.True(p.Until(() => quests.GetCurrentQuestInfo(1003)?.eRank == eQuestRank.GRADE_B));
            Assert.Contains("spt_rank sprite=icon_rank_4", p.Do("show " + Info + "/Reward"));

            // Its direct move: a move ticket taken, and a region warp to the quest dungeon its portal leads to.
            int tickets = GameServer.Items.BagOf(GameServer.State.HeroByName("Quester")).Count(57001001);
            p.Do("click " + Info + "/Buttons/btn_left", "wait 5", "click UI_Common/Popup_TwoButton_Cost/Frame/ConfirmButton");
            Assert.True(p.Until(() => p.Scene == "Level_QuestDungeon_A", 20000));
            Assert.Equal(tickets - 1, GameServer.Items.BagOf(GameServer.State.HeroByName("Quester")).Count(57001001));
            // There the quest's auto-move takes the hero on toward its target, the distance left shown.
            Assert.True(p.Until(() => p.Do("show UI_WorldMap/UI/Common/Center/UI_AutoHunting").Contains("m to go\"")));
        }

        // The field portal touched right after 1002's info: the auto quest option's hand-in goes after the lobby's check-out,
        // and still counts: the field lists the next quest.
        [Fact]
        public void AHandInSentAfterTheFieldPortalsCheckOutCountsInTheField()
        {
            using Player p = Player.ToLobby("8221", "Hasty");
            p.Do("stick 0 1 40", "wait 45", "click " + Slot, "wait 10", "click " + Slot, "wait 5", "click " + Slot + "/Normal/btn_info");
            Assert.True(p.Until(() => p.Do("show " + Slot).Contains("lbl_title \"On the road\"")));
            p.Do("wait 30", "click " + Slot, "wait 10", "click " + Slot, "wait 5", "click " + Slot + "/Normal/btn_info", "wait 10",
                "click LobbyUI/Btn_GoToField");
            Assert.True(p.Until(() => p.Scene == "Level_Field_A" && p.Do("show " + Slot).Contains("lbl_title \"Into the hollow\""), 20000));
        }

        [Fact]
        public void AQuestScrollUsedFromTheBagIsTakenOnAndGivenUp()
        {
            using Player p = Player.ToLobby("8220", "Scroller");
            const string Inventory = "InventoryManager(Clone)/Body";
            const string ScrollInfo = "UI_WorldMap/UI/Common/Center/UI_QuestInfo_Scroll";
            // The wolf hunt scroll (the bag's etc tab), its popup showing the quest's rewards (MissionScroll's EXP and gold), used: its quest is
            // taken on, listed after the story's.
            p.Do("click " + Menu, "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Left/Step_Top/Frame/Slot/0/Top_181/btn_icon", "wait 20",
                "click " + Inventory + "/Panel_Inven/Tabs/Tab_Etc", "wait 5", "click " + Inventory + "/Panel_Inven/Scroll View/ItemSlot(Clone)#3", "wait 5");
            Assert.Matches("Reward_slot_FX\\(Clone\\)\\s+spt_icon sprite=icon_gold\\s+lbl_text \"500\"", p.Do("show " + Inventory + "/Popup_Etc/Group_EtcItemInfo/Frame/Group_QuestInfo"));
            p.Do("click " + Inventory + "/Popup_Etc/Group_EtcItemInfo/Frame/BottomGroup_Btn/Btn_Use");
            Assert.True(p.Until(() => p.Do("show " + Slot + "#2/Normal").Contains("lbl_progress \"Hunt wolves 0/5\"")));
            // Used again while its quest is under way: refused (the game's error row), the scroll kept (five, one used).
            p.Do("click " + Inventory + "/Panel_Inven/Scroll View/ItemSlot(Clone)#3", "wait 5", "click " + Inventory + "/Popup_Etc/Group_EtcItemInfo/Frame/BottomGroup_Btn/Btn_Use");
            Assert.True(p.Until(() => p.Do("show UI_Common/Tooltip").Contains("LabelContent \"You are on this scroll's quest already.\"")));
            Assert.Contains("LB_Count \"4 pcs\"", p.Do("show " + Inventory + "/Panel_Inven/Scroll View/ItemSlot(Clone)#3"));

            // Its info's give-up, confirmed: the server drops it and the slot is a free one again.
            p.Do("click " + Slot + "#2/Normal/btn_info", "wait 5", "click " + ScrollInfo + "/Buttons/btn_giveup", "wait 5");
            Assert.Contains("LabelContent \"Give up Wolf hunt?\"", p.Do("show UI_Common/Popup_TitleOneButton"));
            p.Do("click UI_Common/Popup_TitleOneButton/Frame/SpriteFrame/ButtonOK");
            Assert.True(p.Until(() => !p.Do("show UI_WorldMap/UI/Common/Left/UI_WorldQuest").Contains("Wolf hunt")));
            Assert.Empty(GameServer.State.HeroByName("Scroller").Part<GameServer.QuestState>().Scrolls);
        }

        [Fact]
        public void TheFirstLoginOfTheRunCountsADayThatTheAttendancePopupChecksAndAHotTimeBuff()
        {
            using Player p = Player.ToLobby("8213", "Attender");
            Assert.True(p.Until(() => NetworkData.UserInfo.instance.data.firstLogin));
            p.Do("click " + Menu, "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Left/Step_Top/Frame/Slot/0/Top_4/btn_icon", "wait 20");

            string popup = p.Do("show UI_Common/Popup_Attendance/AttendNormal");
            Assert.Contains("RewardInfoLabel \"Day 1 of attendance\"", p.Do("show UI_Common/Popup_Attendance"));
            Assert.Matches("DayReward_1\\n(.*\\n){2}\\s*Check", popup);
            Assert.DoesNotMatch("DayReward_2\\n(.*\\n){2}\\s*Check", popup);
            // The hot time pushed with it shows among the hero's buffs.
            Assert.Contains("img_icon sprite=UI/prefab/lobby_icon/lobby_icon_Eventbuff_Event", p.Do("show UI_WorldMap/UI/Common/Top_Left/UI_UserInfo/Buff/SpecialBuff"));
            // The day's reward (Attend_Normal day 1: 100 gold) is the server's.
            Assert.Equal(GameServer.State.HeroByName("Attender").Goods[(int)WealthType.Gold], NetworkData.UserInfo.instance.GetGoods(WealthType.Gold));
        }

        [Fact]
        public void TheStoryBookListsEachQuestGroupOfQuestCategoryAndClosesBackToTheHud()
        {
            using Player p = Player.ToLobby("8215", "Leafer");
            const string Book = "UI_WorldMap/UI/Common/Center/UI_QuestCategory/Frame/";
            p.Do("click " + Menu, "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Left/Step_Top/Frame/Slot/0/Top_2/btn_icon", "wait 20");
            // The current quest's group (The town: 1001, 1002) is shown; the other group of the chapter lists 1003.
            string town = p.Do("show " + Book + "Depth_3");
            Assert.Contains("lbl_title \"First steps\"", town);
            Assert.Contains("lbl_title \"On the road\"", town);
            p.Do("click " + Book + "Depth_1/Table/QuestCategory_Depth1(Clone)/ChildList/QuestCategory_Depth2(Clone)#2", "wait 5");
            string hollow = p.Do("show " + Book + "Depth_3");
            Assert.Contains("lbl_title \"Into the hollow\"", hollow);
            Assert.DoesNotContain("First steps", hollow);
            // Closed, the HUD is back with its menu button.
            p.Do("click " + Book + "BG/btn_close", "wait 5");
            Assert.False(p.Active("UI_WorldMap/UI/Common/Center/UI_QuestCategory"));
            Assert.True(p.Active(Menu));
        }

        [Fact]
        public void TheQuestBookClaimsOneDailyQuestThenAllTheRest()
        {
            using Player p = Player.ToLobby("8214", "Booker");
            const string List = "UI_Common/UI_QuestListAll/ScrollView";
            p.Do("click " + Menu, "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Left/Step_Top/Frame/Slot/0/Top_1/btn_icon", "wait 20");
            string book = p.Do("show " + List);
            Assert.Contains("lbl_title \"Daily greeting\"", book);
            Assert.Contains("lbl_count \"3/3\"", book);

            // The first slot's claim, then the period's claim-all for what is left.
            p.Do("click " + List + "/Grid/ItemTemplate(Clone)/Shortcuts", "wait 20");
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(p.Do("show " + List), "Claimed"));
            // Its reward popup's accept frees the book for the next claim.
            p.Do("click UI_Common/Popup_QuestReward/SpriteClose");
            p.Do("click UI_Common/UI_QuestListAll/Shortcuts", "wait 20");
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(p.Do("show " + List), "Claimed").Count);
            Assert.Equal(new uint[] { 3001, 3002 }, GameServer.State.HeroByName("Booker").Part<GameServer.QuestState>().DailyClaimed.OrderBy(id => id));
            // The claim-all's direct get item popup slides in the rest's reward; its confirm closes it.
            const string Popup = "UI_Common/Popup_DirectGetItem/DirectItemSlot";
            Assert.True(p.Until(() => p.Active(Popup + "/Btn_Confirm")));
            string popup = p.Do("show " + Popup);
            Assert.Contains("label_name \"Gold\"", popup);
            Assert.Contains("LB_Count \"200\"", popup);
            p.Do("click " + Popup + "/Btn_Confirm", "wait 2");
            Assert.False(p.Active(Popup));

            // The achievements tab (its claim-all button shown alone): the first achievement's claim, then the next one listed.
            p.Do("click UI_Common/UI_QuestListAll/Tabs/btn_Achievements", "wait 20");
            Assert.True(p.Active("UI_Common/UI_QuestListAll/Shortcuts"));
            long crystals = GameServer.State.HeroByName("Booker").Goods[50000002];
            p.Do("click " + List + "/Grid/ItemTemplate(Clone)/Shortcuts", "wait 20");
            Assert.Contains("lbl_title \"Second achievement\"", p.Do("show " + List));
            // Its reward card: the crystals (Achieve's goods, type 0).
            Assert.Matches(@"label_name ""Crystal""\s+ItemCount\s+LB_Count ""10""", p.Do("show UI_Common/Popup_QuestReward"));
            Assert.Equal(crystals + 10, GameServer.State.HeroByName("Booker").Goods[50000002]);
            Assert.Contains(4001u, GameServer.State.HeroByName("Booker").Part<GameServer.QuestState>().AchievementsClaimed);
            // Back on the daily tab, the shared button is the day's group's again (Daily_Quest's PERIODTYPE 5 row): all claimed, its claim.
            p.Do("click UI_Common/Popup_QuestReward/SpriteClose", "click UI_Common/UI_QuestListAll/Tabs/btn_Daily", "wait 20");
            Assert.Contains("lbl_title \"Claim\"", p.Do("show UI_Common/UI_QuestListAll/Shortcuts"));
            p.Do("click UI_Common/UI_QuestListAll/Shortcuts", "wait 20");
            Assert.Contains(3010u, GameServer.State.HeroByName("Booker").Part<GameServer.QuestState>().DailyClaimed);
        }

        [Fact]
        public void TheAchievementsClaimAllTakesOnlyThoseReached()
        {
            using Player p = Player.ToLobby("8231", "Claimer");
            p.Do("click " + Menu, "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Left/Step_Top/Frame/Slot/0/Top_1/btn_icon", "wait 20",
                "click UI_Common/UI_QuestListAll/Tabs/btn_Achievements", "wait 20", "click UI_Common/UI_QuestListAll/Shortcuts", "wait 20");
            // At level 1 the first achievement is claimed; "Level two" (Achieve 4003) waits, its row at 1/2.
            Assert.True(p.Until(() => GameServer.State.HeroByName("Claimer").Part<GameServer.QuestState>().AchievementsClaimed.Contains(4001u)));
            Assert.DoesNotContain(4003u, GameServer.State.HeroByName("Claimer").Part<GameServer.QuestState>().AchievementsClaimed);
            Assert.Matches(@"lbl_title ""Level two""\s+lbl_discription ""Reach level 2""\s+lbl_count ""1/2""", p.Do("show UI_Common/UI_QuestListAll/ScrollView"));
        }

        [Fact]
        public void ACouponThatTheRunNamesIsTakenOnceAndAnotherIsRefused()
        {
            System.Environment.SetEnvironmentVariable("GAMESERVER_COUPONS", "SPRING:50000001:500");
            using Player p = Player.ToLobby("8212", "Couponer");
            p.Do("click " + Menu, "wait 20", "click " + OptionSlot, "wait 20");
            foreach ((string code, string answer) in new[] { ("SPRING", "The coupon's reward is in your mailbox."),
                ("SPRING", "That coupon has been used already."), ("nosuchcode", "That coupon does not exist.") })
            {
                p.Do("click UI_Common/Panel_Option/PanelAccount/Buttons/CouponButton", "wait 5", "type " + CouponPopup + "Input " + code);
                Assert.True(p.Until(() => p.Active("UI_Common/Popup_TitleOneButton")));
                Assert.Contains(answer, p.Do("show UI_Common/Popup_TitleOneButton"));
                p.Do("click UI_Common/Popup_TitleOneButton/Frame/SpriteFrame/ButtonOK");
            }
            Assert.Contains(GameServer.Mail.Box(GameServer.State.HeroByName("Couponer")).Posts, x => x.ItemId == 50000001 && x.ItemValue == 500);
            System.Environment.SetEnvironmentVariable("GAMESERVER_COUPONS", null);
        }

        [Fact]
        public void TheEventBoardsLoginMissionIsClaimedAndTheServerKillEventCountsAFieldKill()
        {
            using Player p = Player.ToLobby("8218", "Eventer");
            const string Board = "UI_Common/UI_EventBoard/Frame/";
            const string OpenBoard = "click UI_WorldMap/UI/UI_MainCategory/Left/Step_Top/Frame/Slot/0/Top_3/btn_icon";
            p.Do("click " + Menu, "wait 20", OpenBoard, "wait 20");
            string board = p.Do("show " + Board + "Depth_0");
            Assert.Contains("lbl_text \"Login event\"", board);
            Assert.Contains("lbl_text \"Server hunt\"", board);

            // The login event's first mission (one day: this login) is claimed from its row: the server's 1,000 gold.
            long gold = NetworkData.UserInfo.instance.GetGoods(WealthType.Gold);
            p.Do("click " + Board + "Board_Tran/Event_Login(Clone)/Frame/Day_Mission/Grid/Template(Clone)", "wait 20");
            Assert.Contains("lbl_text \"Claimed\"", p.Do("show " + Board + "Board_Tran/Event_Login(Clone)/Frame/Day_Mission/Grid/Template(Clone)"));
            Assert.True(p.Until(() => NetworkData.UserInfo.instance.GetGoods(WealthType.Gold) == gold + 1000));

            // A monster killed in the field counts for the server-kill event, whose first mission names the killer.
            p.Do("click " + Board + "BG/btn_close", "wait 10", "click LobbyUI/Btn_GoToField");
            Assert.True(p.Until(() => p.Scene == "Level_Field_A" && WorldMap_FieldManager.instance.GetLocalPlayerController() != null, 20000));
            p.Do("wait 30", "click UI_WorldMap/UI/Common/Bottom_Right/UI_Buttons/Btn_ATTACK", "wait 40", "click UI_WorldMap/UI/Common/Bottom_Right/UI_Buttons/Btn_ATTACK", "wait 40");
            p.Do("click " + Menu, "wait 20", OpenBoard, "wait 20", "click " + Board + "Depth_0/Grid/Event_Depth1(Clone)#2/Border", "wait 20");
            string kills = p.Do("show " + Board + "Board_Tran/Event_MonsterKill_Server(Clone)");
            Assert.Contains("lbl_value \"1\"", kills);
            Assert.Contains("lbl_text \"Eventer\"", kills);
        }

        [Fact]
        public void TheRoulettesSpinStopsOnTheServersRowAndItsPointsBuyTheExchangeRow()
        {
            using Player p = Player.ToLobby("8250", "Spinner");
            const string Wheel = "UI_Common/UI_EventBoard/Frame/Board_Tran/Event_Roulette(Clone)/";
            p.Do("click " + Menu, "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Left/Step_Top/Frame/Slot/0/Top_3/btn_icon", "wait 20",
                "click UI_Common/UI_EventBoard/Frame/Depth_0/Grid/Event_Depth1(Clone)#3/Border", "wait 20");
            GameServer.Hero hero = GameServer.State.HeroByName("Spinner");
            GameServer.Bag bag = GameServer.Items.BagOf(hero);
            int blessings = bag.Count(51000003);
            long crystals = GameServer.Items.GoodsOf(hero, GameServer.Items.Crystal);

            // The run's first spin stops on Event_Roulette's row 1 (a blessing, 10 crystals, 10 points).
            p.Do("click " + Wheel + "Center/Buttons/btn_gamble_once");
            Assert.True(p.Until(() => p.Do("show UI_Common/Tooltip").Contains("LabelContent \"Blessing obtained\"")));
            Assert.Contains("lbl_my_point \"My points: 10\"", p.Do("show " + Wheel + "Right"));
            Assert.Equal(blessings + 1, bag.Count(51000003));
            Assert.Equal(crystals - 10, GameServer.Items.GoodsOf(hero, GameServer.Items.Crystal));

            // The exchange row (11) takes the 10 points for two blessings.
            p.Do("wait 60", "click " + Wheel + "Right/ScrollView/Grid/Event_Roulette_ExchangeItem_Slot(Clone)/btn_point_exchange");
            Assert.True(p.Until(() => p.Do("show " + Wheel + "Right").Contains("lbl_my_point \"My points: 0\"")));
            Assert.Equal(blessings + 3, bag.Count(51000003));
        }
}
}
