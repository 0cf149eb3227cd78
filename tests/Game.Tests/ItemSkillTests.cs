using Xunit;

namespace Game.Tests
{
    /// <summary>The skills from the start: the main menu's skill screen against the stand-in server.</summary>
    public class ItemSkillTests
    {
        const string Screen = "SupportManager/SkillManager(Clone)/UI SkillManagement(Clone)";
        const string Points = Screen + "/Skill_Top/Panel_SkillPoint";
        const string Confirm = "UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/ButtonTwo";

        static Player ToSkills(string userId, string heroName, string classButton = null)
        {
            Player p = Player.ToLobby(userId, heroName, classButton: classButton);
            Assert.True(p.Until(() => NetworkData.UserInfo.instance.Character != null && NetworkData.UserInfo.instance.Character.Skills.Count > 0));
            p.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Left/Step_Top/Frame/Slot/0/Top_182/btn_icon", "wait 20");
            return p;
        }

        // The archer's skill levelled up twice (a point a level; LevelUpInfo_Skill's rows of levels 2 and 3 count the points spent),
        // put in slot 2, two points bought (Wealth_Cost: 10 crystals a point), then reset (its two points back, for the level's 100 gold).
        // The points show as those left of the hero's all; a reset of all would give back the two spent. No point spent, the reset is refused.
        [Fact]
        public void LevelUpEquipBuyAndResetSkillPoints()
        {
            using (Player p = ToSkills("18022", "Sage22", "Btn_Archer"))
            {
                GameServer.Hero hero = GameServer.State.HeroByName("Sage22");
                GameServer.Growing g = GameServer.Growth.Of(hero);
                Assert.Contains("LB_havePoint \"5/5\"", p.Do("show " + Points));
                Assert.Contains("You have spent no skill points to reset.", p.Do("click " + Points + "/Btn_ResetPoint", "wait 3", "show UI_Common/Tooltip"));
                Assert.False(p.Active(Screen + "/PopupGroup/Panel_ResetPoint/Group_Popup"));
                for (int level = 2; level <= 3; level++)
                {
                    p.Do("click " + Screen + "/Skill_Center/Panel_SkillDesc/Btn_OpenUpgradeSkill", "wait 3", "click " + Confirm);
                    Assert.True(p.Until(() => p.Do("show " + Screen + "/Skill_Right/Panel_ActiveMain/SkillSlot").Contains("lb_level \"" + level + "\"")));
                    p.Do("wait 20");
                }
                Assert.Equal(3, g.Skills[0].Value);
                Assert.Contains("LB_havePoint \"3/5\"", p.Do("show " + Points));

                string setting = Screen + "/PopupGroup/Panel_SkillSettingDesc/Group_Popup";
                p.Do("click " + Screen + "/Skill_Right/Panel_ActiveMain/Btn_ChangeSkill", "wait 3", "click " + setting + "/Btn_Skill_2");
                Assert.True(p.Until(() => g.Selected[1] == 3401 && g.Selected[0] == 3413));
                Assert.True(p.Until(() => p.Do("show " + Screen + "/SKill_Left").Contains("Label_equipMark \"2\"")));

                long crystal = GameServer.Items.GoodsOf(hero, GameServer.Items.Crystal);
                string buy = Screen + "/PopupGroup/Panel_BuyPoint/Group_Popup";
                // A point picked, the popup closed by Back: opened again, it starts from 0 (two more points buy two).
                p.Do("click " + Points + "/Btn_AddPoint", "wait 3", "press " + buy + "/Btn_Plus", "release " + buy + "/Btn_Plus", "key Escape", "wait 3");
                Assert.False(p.Active(buy));
                p.Do("click " + Points + "/Btn_AddPoint", "wait 3", "press " + buy + "/Btn_Plus", "release " + buy + "/Btn_Plus",
                    "press " + buy + "/Btn_Plus", "release " + buy + "/Btn_Plus", "click " + buy + "/Btn_Buy");
                Assert.True(p.Until(() => p.Do("show " + Points).Contains("LB_havePoint \"5/7\"")));
                Assert.Equal(crystal - 20, GameServer.Items.GoodsOf(hero, GameServer.Items.Crystal));
                Assert.Equal(2, NetworkData.UserInfo.instance.Character.BuySkillPoint);

                long gold = GameServer.Items.GoodsOf(hero, GameServer.Items.Gold);
                Assert.Contains("LB_Point \"2\"", p.Do("click " + Points + "/Btn_ResetPoint", "wait 3", "show " + Screen + "/PopupGroup/Panel_ResetPoint/Group_Popup/Slot_All"));
                p.Do("click " + Screen + "/PopupGroup/Panel_ResetPoint/Group_Popup/Btn_Confirm");
                Assert.True(p.Until(() => p.Do("show " + Points).Contains("LB_havePoint \"7/7\"")));
                Assert.Contains("lb_level \"1\"", p.Do("show " + Screen + "/Skill_Right/Panel_ActiveMain/SkillSlot"));
                Assert.Equal(gold - 100, GameServer.Items.GoodsOf(hero, GameServer.Items.Gold));
            }
        }

        // The archer's skill list holds its five skills (BaseInfo_Character_SkillList); its first levels to its top level (5, LevelUpInfo_Skill's
        // last row) and no further: the level-up button dims, and a level-up sent anyway gets the server's refusal (ERR_SKILL_ALREADY_MAX_LEVEL).
        // Its four points spent, the reset of all is allowed and gives them back.
        [Fact]
        public void TheArchersSkillLevelsToItsTopAndNoFurther()
        {
            using (Player p = ToSkills("18122", "Sage122", "Btn_Archer"))
            {
                string list = p.Do("show " + Screen + "/SKill_Left");
                foreach (int id in new[] { 3401, 3413, 3407, 3404, 3410 })
                    Assert.Contains("img_Icon sprite=icon_skill_" + id, list);
                GameServer.Growing g = GameServer.Growth.Of(GameServer.State.HeroByName("Sage122"));
                for (int level = 2; level <= 5; level++)
                {
                    p.Do("click " + Screen + "/Skill_Center/Panel_SkillDesc/Btn_OpenUpgradeSkill", "wait 3", "click " + Confirm);
                    Assert.True(p.Until(() => p.Do("show " + Screen + "/Skill_Right/Panel_ActiveMain/SkillSlot").Contains("lb_level \"" + level + "\"")));
                    p.Do("wait 20");
                }
                Assert.True(p.Active(Screen + "/Skill_Center/Panel_SkillDesc/Btn_OpenUpgradeSkill/img_dimmed"));
                Assert.Contains("LB_havePoint \"1/5\"", p.Do("show " + Points));
                UI_SkillManagement.instance.UpgradeSkillLevel();
                p.Do("wait 30");
                Assert.Equal(5, g.Skills[0].Value);
                Assert.Equal(1, g.SkillPoint);

                // The reset of all, its points back for the popup's charge (each of the five skills' 100 gold); the hero keeps every skill.
                const string Reset = Screen + "/PopupGroup/Panel_ResetPoint/Group_Popup";
                long gold = GameServer.Items.GoodsOf(GameServer.State.HeroByName("Sage122"), GameServer.Items.Gold);
                Assert.Contains("LB_Point \"4\"", p.Do("click " + Points + "/Btn_ResetPoint", "wait 3", "show " + Reset + "/Slot_All"));
                Assert.Contains("LB_NeedCost \"500\"", p.Do("click " + Reset + "/Slot_All", "show " + Reset));
                p.Do("click " + Reset + "/Btn_Confirm");
                Assert.True(p.Until(() => p.Do("show " + Points).Contains("LB_havePoint \"5/5\"")));
                Assert.Equal(gold - 500, GameServer.Items.GoodsOf(GameServer.State.HeroByName("Sage122"), GameServer.Items.Gold));
                Assert.Equal(5, NetworkData.UserInfo.instance.Character.Skills.Count);
            }
        }

        // In the field, a reset's reply sets the gold, crystals and cash that it carries; the PK gold stays as it was.
        [Fact]
        public void AResetInTheFieldKeepsThePkGold()
        {
            using (Player p = Player.ToLobby("18028", "Sage28"))
            {
                lock (GameServer.Server.Gate)
                    GameServer.State.HeroByName("Sage28").Goods[(int)WealthType.PKGold] = 7;
                p.Do("wait 10", "click LobbyUI/Btn_GoToField");
                Assert.True(p.Until(() => p.Scene == "Level_Field_A" && NetworkData.UserInfo.instance.GetGoods(WealthType.PKGold) == 7, 20000));
                p.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Left/Step_Top/Frame/Slot/0/Top_182/btn_icon", "wait 20",
                    "click " + Screen + "/Skill_Center/Panel_SkillDesc/Btn_OpenUpgradeSkill", "wait 3", "click " + Confirm);
                Assert.True(p.Until(() => p.Do("show " + Points).Contains("LB_havePoint \"4/5\"")));
                p.Do("wait 20", "click " + Points + "/Btn_ResetPoint", "wait 3", "click " + Screen + "/PopupGroup/Panel_ResetPoint/Group_Popup/Btn_Confirm");
                Assert.True(p.Until(() => p.Do("show " + Points).Contains("LB_havePoint \"5/5\"")));
                Assert.Equal(7, NetworkData.UserInfo.instance.GetGoods(WealthType.PKGold));
            }
        }

        // A skill book (Skill_SecretBook) put in the skill from its book slot shows there, comes out again, and one sold
        // from the popup's sale tab leaves the list for its 300 gold.
        [Fact]
        public void EquipTakeOffAndSellASkillBook()
        {
            using (Player p = ToSkills("18023", "Sage23"))
            {
                const string Slot = Screen + "/Skill_Right/Panel_ActiveMain/SkillBook_Slot";
                const string Books = Screen + "/PopupGroup/Panel_SkillBook/Group_SkillBook";
                GameServer.Hero hero = GameServer.State.HeroByName("Sage23");
                p.Do("click " + Slot, "wait 3", "click " + Books + "/Scroll View/ItemObjectSlot_Small(Clone)", "click " + Books + "/Group_Btn_Inven/Btn_Equip");
                Assert.True(p.Until(() => p.Do("show " + Slot).Contains("Icon_Item sprite=icon_skillbook")));
                Assert.True(GameServer.Growth.Of(hero).Books.ContainsKey(3112));

                p.Do("click " + Books + "/Group_Btn_Inven/Btn_UnEquip");
                Assert.True(p.Until(() => !p.Do("show " + Slot).Contains("icon_skillbook")));
                Assert.False(GameServer.Growth.Of(hero).Books.ContainsKey(3112));

                long gold = GameServer.Items.GoodsOf(hero, GameServer.Items.Gold);
                p.Do("click " + Books + "/Group_Btn_Inven/Btn_OpenSell", "wait 3", "click " + Books + "/Scroll View/ItemObjectSlot_Small(Clone)", "wait 2");
                Assert.Contains("LB_CostSell \"300\"", p.Do("show " + Books + "/Group_Btn_Sell"));
                p.Do("click " + Books + "/Group_Btn_Sell/Btn_Sell");
                Assert.True(p.Until(() => GameServer.Items.BagOf(hero).Books.Count == 1));
                Assert.Equal(gold + 300, GameServer.Items.GoodsOf(hero, GameServer.Items.Gold));
                Assert.True(p.Until(() => NetworkData.UserInfo.instance.GetGoods(WealthType.Gold) == gold + 300));
            }
        }

        // What the skill screen rests on: the lobby entry's skill info gives the class's skill list (BaseInfo_Character_SkillList) at
        // level 1, sorted from 1, and the server's five points.
        [Fact]
        public void TheLobbyEntryGivesTheClassesSkillsAndPoints()
        {
            using (Player p = Player.ToLobby("18102", "Skiller"))
            {
                CharacterStatus character = null;
                Assert.True(p.Until(() => (character = NetworkData.UserInfo.instance.Character) != null && character.Skills != null && character.Skills.Count > 0));
                Assert.Equal(GameServer.Growth.Of(GameServer.State.HeroByName("Skiller")).Skills.ConvertAll(k => (int)k.Key), character.Skills.ConvertAll(k => k.ID));
                Assert.All(character.Skills, k => Assert.Equal(1, k.Lv));
                Assert.Equal(1, character.Skills[0].TypeIndex);
                Assert.Equal(5, character.SkillPoint);
            }
        }
    }
}
