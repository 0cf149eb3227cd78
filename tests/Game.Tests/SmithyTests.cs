using MMO;
using Xunit;

namespace Game.Tests
{
    /// <summary>The smithy from the start against the stand-in server: reinforce, combine, refine, disassembly, crafting, gacha boxes.</summary>
    public class SmithyTests
    {
        const string Inventory = "InventoryManager(Clone)/Body";
        const string Popup = Inventory + "/Popup_Select/Group_ItemInfo/Frame/BottomBtnGroup/";

        /// <summary>A new player in the lobby with the first items, the bag opened from the main menu's Equipment entry.</summary>
        static Player ToBag(string userId, string heroName)
        {
            Player p = Player.ToLobby(userId, heroName);
            Assert.True(p.Until(() => GameItem.instance != null && GameItem.instance.GetInventoryAllItemCount() > 0));
            p.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Left/Step_Top/Frame/Slot/0/Top_181/btn_icon", "wait 20");
            return p;
        }

        static GameServer.Bag BagOf(string heroName) => GameServer.Items.BagOf(GameServer.State.HeroByName(heroName));

        // The bag's weapon disassembled from its popup (the two-button popup confirms; BaseInfo_Item gives two ore) goes to the restore box; the bag shows the ore.
        // The bag closed, the hero walks into the smith's trigger (MMO_NPC 90005, left of the start); its menu's second button opens the restore box,
        // whose row offers the sword for System_Variable's one blessing; bought back, it leaves the list and is in the bag again.
        [Fact]
        public void DisassembleAWeaponAndBuyItBack()
        {
            using (Player p = ToBag("18332", "Forge32"))
            {
                const string Box = "SupportManager/UI_PopupRestore(Clone)/PanelRestoreItemsInfo/ScrollView";
                p.Do("wait 3", "click " + Inventory + "/Panel_Inven/Scroll View/ItemSlot(Clone)", "wait 2", "click " + Popup + "Btn_DisassembleItem", "wait 3",
                    "click UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/ButtonOne");
                GameServer.Hero hero = GameServer.State.HeroByName("Forge32");
                Assert.True(p.Until(() => hero.Part<GameServer.RestoreBox>().Items.Count == 1));
                GameServer.EquipItem sword = hero.Part<GameServer.RestoreBox>().Items[0];
                Assert.True(p.Until(() => GameItem.instance.GetInventoryItem((long)sword.Id) == null));
                Assert.DoesNotContain("ItemSlot", p.Do("wait 3", "click " + Inventory + "/Panel_Inven/Tabs/Tab_Weapon", "wait 3", "show " + Inventory + "/Panel_Inven/Scroll View"));
                Assert.Matches(@"icon_ore[^(]*LB_Count ""7 pcs""",
                    p.Do("click " + Inventory + "/Panel_Inven/Tabs/Tab_Etc", "wait 3", "show " + Inventory + "/Panel_Inven/Scroll View"));
                Assert.Equal(7, BagOf("Forge32").Count(51000002));

                p.Do("click " + Inventory + "/Panel_TopMenu/BackGroup/Btn_Back", "wait 10", "stick -1 0 40");
                Assert.True(p.Until(() => p.Do("show UI_Common/UI_CommonAnyButtons").Contains("btn_action_02")));
                p.Do("click UI_Common/UI_CommonAnyButtons/SmithyButton", "wait 5", "click UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/ButtonTwo");
                Assert.True(p.Until(() => p.Active(Box + "/UI_RestoreListItem(Clone)")));
                Assert.Matches(@"icon_sword[\s\S]*SpriteCost sprite=icon_blessing\s+LabelCost ""1""", p.Do("show " + Box));
                p.Do("click " + Box + "/UI_RestoreListItem(Clone)/SpriteFrame/BuyButton", "wait 5", "click UI_Common/Popup_TwoButton_Cost/Frame/ConfirmButton");
                Assert.True(p.Until(() => !p.Active(Box + "/UI_RestoreListItem(Clone)")));
                Assert.True(p.Until(() => GameItem.instance.GetInventoryItem((long)sword.Id) != null));
                Assert.Contains(sword, BagOf("Forge32").Equips);
                Assert.Empty(hero.Part<GameServer.RestoreBox>().Items);
                Assert.Equal(4, BagOf("Forge32").Count(51000003));
            }
        }

        // The restore box opened with no list shows no rows, and the game runs on.
        [Fact]
        public void RestoreBoxWithoutAListOpensEmpty()
        {
            using (Player p = Player.ToLobby("18345", "Forge45"))
            {
                const string Box = "SupportManager/UI_PopupRestore(Clone)/PanelRestoreItemsInfo/ScrollView";
                System.Threading.Tasks.Task open = System.Threading.Tasks.Task.Run(() => SupportManager.instance.OnRestoreItemListPacketReceived((System.Collections.Generic.List<CSPACKET_RESTOREBOX_ITEM_INFO>)null));
                Assert.True(open.Wait(5000));
                Assert.True(p.Active(Box));
                Assert.DoesNotContain("UI_RestoreListItem", p.Do("wait 40", "show " + Box));
            }
        }

        // The main menu's Crafting row opens the crafting screen on Normal_MakeItem's sword (three of the five ore, 1,000 gold); made, it is a second sword in the bag.
        // A second try, with two ore left, is the game's own refusal: the make button dims (its collider off) and a touch sends nothing.
        [Fact]
        public void CraftASword()
        {
            using (Player p = Player.ToLobby("18333", "Forge33"))
            {
                const string Screen = "SupportManager/UI_MakeItem(Clone)";
                GameServer.Hero hero = GameServer.State.HeroByName("Forge33");
                Assert.True(p.Until(() => GameItem.instance != null && GameItem.instance.GetInventoryAllItemCount() > 0));
                long gold = GameServer.Items.GoodsOf(hero, GameServer.Items.Gold);
                p.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_185/btn_icon", "wait 10");
                Assert.Matches(@"Icon sprite=icon_ore\s+txt_Name ""Ore""\s+txt_Count ""5 / 3""", p.Do("show " + Screen + "/Materials"));
                p.Do("click " + Screen + "/btn_Make");
                Assert.True(p.Until(() => p.Active(Screen + "/ResultPopup/ResultList/Scroll View/Grid/UI_MakeItemResult(Clone)")));
                Assert.Contains("GradeIcon sprite=Icon_Craft_Success", p.Do("wait 20", "show " + Screen + "/ResultPopup"));
                Assert.Equal(2, GameServer.Items.BagOf(hero).Equips.FindAll(e => e.ItemId == 11000001).Count);
                Assert.Equal(gold - 1000, GameServer.Items.GoodsOf(hero, GameServer.Items.Gold));
                string screen = p.Do("wait 30", "show " + Screen);
                Assert.Contains("Gold \"" + (gold - 1000).ToString("N0") + "\"", screen);
                Assert.Contains("txt_Owned \"( : 2)\"", screen);
                Assert.Matches(@"txt_Count ""2 / 3""[\s\S]*btn_Make sprite=btn_regular_03", screen);

                p.Do("click " + Screen + "/ResultPopup/btn_Close", "wait 5", "click " + Screen + "/btn_Make", "wait 30");
                Assert.Equal(2, GameServer.Items.BagOf(hero).Count(51000002));
                Assert.Equal(2, GameServer.Items.BagOf(hero).Equips.FindAll(e => e.ItemId == 11000001).Count);
            }
        }

        // The smith's (MMO_NPC 90005) first menu button opens crafting on its rows of Normal_MakeItem: the sword is made; the potion
        // asks ten wolf pages of the new hero's five, so its make button dims and refuses the touch.
        [Fact]
        public void TheSmithMakesASwordButNoPotionWithoutItsPage()
        {
            using (Player p = Player.ToLobby("18334", "Forge34"))
            {
                const string Screen = "SupportManager/UI_MakeItem(Clone)";
                GameServer.Hero hero = GameServer.State.HeroByName("Forge34");
                Assert.True(p.Until(() => GameItem.instance != null && GameItem.instance.GetInventoryAllItemCount() > 0));
                p.Do("stick -1 0 40");
                Assert.True(p.Until(() => p.Do("show UI_Common/UI_CommonAnyButtons").Contains("btn_action_02")));
                p.Do("click UI_Common/UI_CommonAnyButtons/SmithyButton", "wait 5", "click UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/ButtonOne", "wait 10");
                p.Do("click " + Screen + "/btn_Make");
                Assert.True(p.Until(() => GameServer.Items.BagOf(hero).Equips.FindAll(e => e.ItemId == 11000001).Count == 2));
                p.Do("wait 50", "click " + Screen + "/ResultPopup/btn_Close", "wait 5", "click " + Screen + "/LeftList/Scroll View/Grid/UI_MakeItemLeftList(Clone)#2", "wait 5");
                Assert.Matches(@"txt_Name ""Wolf page""\s+txt_Count ""5 / 10""", p.Do("show " + Screen + "/Materials"));
                Assert.Contains("is disabled", p.Do("click " + Screen + "/btn_Make", "wait 30"));
                Assert.Equal(5, GameServer.Items.BagOf(hero).Count(51000001));
            }
        }

        // The shortcut bar's box button shows the new hero's box (Gacha_Item's) in the first of two slots; the free opening gives a piece of
        // equipment and shuts the inventory. Opened again, the free button is dimmed until tomorrow; the third slot's touch offers it for
        // BoxSlot_Info's 100 crystals (the cost popup confirms) and it opens.
        [Fact]
        public void OpenAGachaBoxAndASlot()
        {
            using (Player p = Player.ToLobby("18329", "Forge29"))
            {
                const string Boxes = "UI_WorldMap/UI/Common/Top_Right/GachaInventory";
                const string Button = "UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_Gacha";
                GameServer.Hero hero = GameServer.State.HeroByName("Forge29");
                Assert.True(p.Until(() => GameItem.instance != null && GameItem.instance.GetInventoryAllItemCount() > 0));
                int equips = GameItem.instance.GetInventoryAllItemCount();
                Assert.Contains("spt_Item_Icon sprite=icon_box_01", p.Do("click " + Button, "wait 10", "show " + Boxes + "/Frame/ItemList/Item_01"));
                p.Do("click " + Boxes + "/Frame/ButtonGroup/btn_Free");
                Assert.True(p.Until(() => !p.Active(Boxes)));
                Assert.Equal(equips + 1, GameItem.instance.GetInventoryAllItemCount());
                Assert.Empty(GameServer.Gacha.Of(hero).Boxes);

                string panel = p.Do("click " + Button, "wait 10", "show " + Boxes);
                Assert.Contains("btn_Free sprite=btn_party_02_dim", panel);
                Assert.Matches(@"Item_01\s+spt_Item_Icon\s+spt_Item_BG sprite=ui/prefab/HUD/bg_mmo_box_00", panel);
                long crystals = GameServer.Items.GoodsOf(hero, GameServer.Items.Crystal);
                string slot = Boxes + "/Frame/ItemList/Item_03/spt_Item_BG";
                p.Do("press " + slot, "release " + slot, "click " + slot, "wait 5");
                Assert.Contains("LabelCost \"100\"", p.Do("show UI_Common/Popup_TwoButton_Cost"));
                p.Do("click UI_Common/Popup_TwoButton_Cost/Frame/ConfirmButton");
                Assert.True(p.Until(() => p.Do("show " + Boxes + "/Frame/ItemList/Item_03").Contains("spt_Item_BG sprite=ui/prefab/HUD/bg_mmo_box_00")));
                Assert.Equal(3, GameServer.Gacha.Of(hero).Slots);
                Assert.Equal(crystals - 100, GameServer.Items.GoodsOf(hero, GameServer.Items.Crystal));
            }
        }

        // The grade-5 ring's popup (the accessory tab's first, Ring5B) opens the reinforce panel on the part's other rings not worn; the
        // first picked (Ring5A) costs LevelUpInfo_Item's 100 gold; reinforced, it is spent and its LevelUpExp_Item exp (100, a level's need) makes
        // the ring level 2 (its LevelUpInfo_Item row gives the popup its main stat).
        [Fact]
        public void ReinforceTheRing()
        {
            using (Player p = ToBag("18330", "Forge30"))
            {
                const string Panel = Inventory + "/Panel_Reinforce/Group_Reinforce";
                GameServer.Hero hero = GameServer.State.HeroByName("Forge30");
                long gold = GameServer.Items.GoodsOf(hero, GameServer.Items.Gold);
                p.Do("wait 3", "click " + Inventory + "/Panel_Inven/Tabs/Tab_Accessory", "wait 2", "click " + Inventory + "/Panel_Inven/Scroll View/ItemSlot(Clone)", "wait 2",
                    "click " + Popup + "Btn_Reinforce_Inven", "wait 3");
                Assert.Contains("label_name \"Ring5A\"", p.Do("show " + Panel + "/Scroll View"));
                Assert.Contains("LB_Reinforce_Cost \"100\"", p.Do("click " + Panel + "/Scroll View/ItemSlot(Clone)", "wait 3", "show " + Panel + "/Popup_Reinforce/Frame/Btn_Reinforce"));
                p.Do("click " + Panel + "/Popup_Reinforce/Frame/Btn_Reinforce");
                GameServer.EquipItem ring = GameServer.Items.BagOf(hero).Equips.Find(e => e.ItemId == 11000007);
                Assert.True(p.Until(() => ring.Level == 2));
                Assert.DoesNotContain(GameServer.Items.BagOf(hero).Equips, e => e.ItemId == 11000006);
                Assert.Equal(gold - 100, GameServer.Items.GoodsOf(hero, GameServer.Items.Gold));
                Assert.True(p.Until(() => GameItem.instance.GetInventoryItem((long)ring.Id).level == 2));
                Assert.Contains("LabelValue \"LV2        0 %\"", p.Do("show " + Panel + "/Popup_Reinforce/Frame/StatusGroup"));
            }
        }

        // Gems: the weapon's popup opens the gem panel on the bag's rubies; one picked goes into the weapon's one socket (its quality
        // grade); the socket touched and emptied (the one-button popup confirms), the ruby is back in the bag.
        [Fact]
        public void GemInAndOut()
        {
            using (Player p = ToBag("18331", "Forge31"))
            {
                const string Panel = Inventory + "/Panel_EquipGem/Group_EquipGem";
                const string Socket = Panel + "/Popup_EquipGem/Frame/GemInfo/Slot_1";
                GameServer.Bag bag = BagOf("Forge31");
                GameServer.EquipItem sword = bag.Equips.Find(e => e.ItemId == 11000001);
                p.Do("wait 3", "click " + Inventory + "/Panel_Inven/Scroll View/ItemSlot(Clone)", "wait 2", "click " + Popup + "Btn_EquipGem", "wait 3",
                    "click " + Panel + "/Scroll View/ItemSlot(Clone)", "wait 3", "click " + Panel + "/Btn_Group/Btn_EquipGem");
                Assert.True(p.Until(() => p.Do("show " + Panel + "/Scroll View").Contains("LB_Count \"4 pcs\"")));
                Assert.True(p.Active(Socket + "/Group_InfoText"));
                Assert.Equal(40000001u, sword.Jewels[0]);
                Assert.Equal(4, bag.Count(40000001));

                // The full socket touched, the bag and the weapon's gem button again: the panel selects no socket, its remove dims.
                p.Do("click " + Socket, "wait 2", "click " + Inventory + "/Panel_TopMenu/BackGroup/Btn_Back", "wait 3",
                    "click " + Inventory + "/Panel_Inven/Scroll View/ItemSlot(Clone)", "wait 2", "click " + Popup + "Btn_EquipGem", "wait 3");
                Assert.True(p.Active(Panel + "/Popup_EquipGem/Frame/Btn_RemoveGem/img_dimmed"));

                p.Do("click " + Socket, "wait 2", "click " + Panel + "/Popup_EquipGem/Frame/Btn_RemoveGem", "wait 3", "click UI_Common/Popup_TitleOneButton/Frame/SpriteFrame/ButtonOK");
                Assert.True(p.Until(() => p.Active(Socket + "/Group_NoneInfoText")));
                Assert.Equal(0u, sword.Jewels[0]);
                Assert.Equal(5, bag.Count(40000001));
                Assert.True(p.Until(() => p.Do("show " + Panel + "/Scroll View").Contains("LB_Count \"5 pcs\"")));
            }
        }

        // Soul stones: a stone of the bag's stone tab opens the combining popup; one more to make (UpgradeItem's three stones and
        // 100 gold each) and combined, the bag holds two stones and six of the next grade.
        [Fact]
        public void CombineStones()
        {
            using (Player p = ToBag("18341", "Forge41"))
            {
                const string Pop = Inventory + "/Popup_UpgradeCostItem/Group_UpgradeCostItem/Frame";
                GameServer.Hero hero = GameServer.State.HeroByName("Forge41");
                long gold = GameServer.Items.GoodsOf(hero, GameServer.Items.Gold);
                p.Do("wait 3", "click " + Inventory + "/Panel_Inven/Tabs/Tab_Stone", "wait 2", "click " + Inventory + "/Panel_Inven/Scroll View/ItemSlot(Clone)#2", "wait 3");
                Assert.Contains("LB_Cost \"100\"", p.Do("click " + Pop + "/InfoGroup_Upgrade/Btn_Increase", "wait 3", "show " + Pop + "/InfoGroup_Upgrade"));
                p.Do("click " + Pop + "/Btn_Upgrade");
                Assert.True(p.Until(() => p.Do("show " + Pop + "/InfoGroup_Main").Contains("LB_Amount \"6\"")));
                Assert.Equal(2, BagOf("Forge41").Count(40000002));
                Assert.Equal(6, BagOf("Forge41").Count(40000003));
                Assert.Equal(gold - 100, GameServer.Items.GoodsOf(hero, GameServer.Items.Gold));
                Assert.Matches(@"LB_Count ""6 pcs""[\s\S]*LB_Count ""2 pcs""", p.Do("wait 3", "show " + Inventory + "/Panel_Inven/Scroll View"));
            }
        }

        // Option reroll: the free box gives a sword with RandomOption's first option (StatusID's strength); its popup's option button offers
        // the reroll for BaseInfo_Item's 50 crystals; confirmed, the option is RandomOption's next one (the server's and the bag's), named (dexterity).
        // The bag's Back then closes the reroll first (as Escape), the item popup under it stays.
        [Fact]
        public void RerollAnOption()
        {
            using (Player p = Player.ToLobby("18342", "Forge42"))
            {
                const string Boxes = "UI_WorldMap/UI/Common/Top_Right/GachaInventory";
                const string Reroll = Inventory + "/Panel_ChangeOption/Popup_ChangeOption/Frame";
                GameServer.Hero hero = GameServer.State.HeroByName("Forge42");
                Assert.True(p.Until(() => GameItem.instance != null && GameItem.instance.GetInventoryAllItemCount() > 0));
                p.Do("click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_Gacha", "wait 10", "click " + Boxes + "/Frame/ButtonGroup/btn_Free");
                Assert.True(p.Until(() => !p.Active(Boxes)));
                GameServer.EquipItem sword = BagOf("Forge42").Equips.Find(e => e.ItemId == 11000001 && e.OptionId[0] != 0);
                long crystals = GameServer.Items.GoodsOf(hero, GameServer.Items.Crystal);
                p.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Left/Step_Top/Frame/Slot/0/Top_181/btn_icon", "wait 20",
                    "click " + Inventory + "/Panel_Inven/Scroll View/ItemSlot(Clone)", "wait 2", "click " + Popup + "Btn_ChangeOption", "wait 3");
                Assert.Contains("LabelCost \"50\"", p.Do("show " + Reroll + "/ConfirmButton"));
                p.Do("click " + Reroll + "/ConfirmButton");
                Assert.True(p.Until(() => GameItem.instance.GetInventoryItem((long)sword.Id).equip_item.RandomAbility[0].ID == 102));
                Assert.Equal(102, sword.OptionId[0]);
                Assert.Contains("lb_option \"[FFFFFF]Dexterity 5\"", p.Do("wait 3", "show " + Reroll + "/Group_ChangeOptionSlot"));
                Assert.Equal(crystals - 50, GameServer.Items.GoodsOf(hero, GameServer.Items.Crystal));
                Assert.Equal(crystals - 50, NetworkData.UserInfo.instance.GetGoods(WealthType.Crystal));
                p.Do("click " + Inventory + "/Panel_TopMenu/BackGroup/Btn_Back", "wait 3");
                Assert.False(p.Active(Reroll));
                Assert.True(p.Active(Inventory + "/Popup_Select/Group_ItemInfo"));
            }
        }

        // Combine: the sword is at its top level (BaseInfo_Item's level 1), so its popup offers combine; the combine panel asks
        // LevelUpInfo_Item's 1,000 gold and no stones; combined, the sword is its upgrade item (the grade 2 Sword1II).
        [Fact]
        public void CombineTheSword()
        {
            using (Player p = ToBag("18343", "Forge43"))
            {
                const string Panel = Inventory + "/Panel_Combine/Group_Combine/Popup_Combine/Frame";
                GameServer.Hero hero = GameServer.State.HeroByName("Forge43");
                GameServer.EquipItem sword = BagOf("Forge43").Equips.Find(e => e.ItemId == 11000001);
                long gold = GameServer.Items.GoodsOf(hero, GameServer.Items.Gold);
                p.Do("wait 3", "click " + Inventory + "/Panel_Inven/Scroll View/ItemSlot(Clone)", "wait 2", "click " + Popup + "Btn_Combine_Inven", "wait 3");
                Assert.Contains("LB_Cost \"1,000\"", p.Do("show " + Panel + "/Btn_Combine"));
                p.Do("click " + Panel + "/Btn_Combine");
                Assert.True(p.Until(() => GameItem.instance.GetInventoryItem((long)sword.Id).table_id == 11000005));
                Assert.Equal(11000005u, sword.ItemId);
                Assert.Equal(2, sword.Grade);
                Assert.Equal(gold - 1000, GameServer.Items.GoodsOf(hero, GameServer.Items.Gold));
                Assert.Contains("LB_Cost \"0\"", p.Do("wait 3", "show " + Panel + "/Btn_Combine"));
            }
        }

        // Transcendence: the first bag's grade-5 rings (BaseInfo_Item 11000006/7, each with RandomOption's first option); the first one's popup
        // opens the select popup, its option kind the material list (the other ring); transcended for System_Variable's 1,000 gold (5004, 5007),
        // the ring holds a second option (the server's and the bag's), the other ring is spent and the result panel shows the success.
        // The bag's Back then closes the result and the panel (their entries with them: Escape works again and closes the bag).
        [Fact]
        public void TranscendARing()
        {
            using (Player p = ToBag("18344", "Forge44"))
            {
                const string Panel = Inventory + "/Panel_Transcendence";
                const string Result = Inventory + "/Panel_TranscendenceResult/Group_Transcendence_Result";
                GameServer.Hero hero = GameServer.State.HeroByName("Forge44");
                long gold = GameServer.Items.GoodsOf(hero, GameServer.Items.Gold);
                p.Do("wait 3", "click " + Inventory + "/Panel_Inven/Tabs/Tab_Accessory", "wait 2", "click " + Inventory + "/Panel_Inven/Scroll View/ItemSlot(Clone)", "wait 2",
                    "click " + Popup + "Btn_Transcendence_Inven", "wait 3", "click " + Panel + "/Popup_SelectTranscendence/Group_SelectTranscendence/OptionGroup/Btn_Option", "wait 3");
                CommonClass.ItemInfo ring = UI_CharManagement.instance.SelectedItem;
                Assert.Equal(5, ring.grade);
                Assert.Contains("LB_Cost \"1,000\"", p.Do("click " + Panel + "/Group_Transcendence/Scroll_EquipItem/Scroll View_EquipItem/ItemSlot(Clone)", "wait 3",
                    "show " + Panel + "/Group_Transcendence/Popup_Transcendence/Frame/Btn_Transcendence"));
                p.Do("click " + Panel + "/Group_Transcendence/Popup_Transcendence/Frame/Btn_Transcendence");
                Assert.True(p.Until(() => p.Active(Result)));
                Assert.Contains("lb_result_title_text \"Transcended\"", p.Do("click " + Result + "/Panel_BG/Btn_Skip", "wait 2", "show " + Result));
                Assert.Equal(2, GameItem.instance.GetInventoryItem(ring.unique_id).equip_item.RandomAbility.Count);
                Assert.Equal(101, BagOf("Forge44").Equips.Find(e => e.Id == (ulong)ring.unique_id).OptionId[1]);
                Assert.Single(BagOf("Forge44").Equips, e => e.Grade == 5);
                Assert.Equal(gold - 1000, GameServer.Items.GoodsOf(hero, GameServer.Items.Gold));
                Assert.Equal(gold - 1000, NetworkData.UserInfo.instance.GetGoods(WealthType.Gold));
                p.Do("click " + Inventory + "/Panel_TopMenu/BackGroup/Btn_Back", "wait 3");
                Assert.False(p.Active(Result) || p.Active(Panel + "/Group_Transcendence"));
                Assert.True(p.Active(Inventory));
                p.Do("key Escape", "wait 3");
                Assert.False(p.Active(Inventory));
            }
        }
    }
}
