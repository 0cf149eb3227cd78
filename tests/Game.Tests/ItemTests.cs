using MMO;
using Xunit;

namespace Game.Tests
{
    /// <summary>The items from the start against the stand-in server: the hero's first items come with the lobby entry.</summary>
    public class ItemTests
    {
        const string Inventory = "InventoryManager(Clone)/Body";

        /// <summary>A new player's way into the lobby (the hero's first items come after the lobby entry), then the main menu's Equipment entry.</summary>
        static Player ToLobbyWithItems(string userId, string heroName)
        {
            Player p = Player.ToLobby(userId, heroName);
            Assert.True(p.Until(() => GameItem.instance != null && GameItem.instance.GetInventoryAllItemCount() > 0));
            p.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Left/Step_Top/Frame/Slot/0/Top_181/btn_icon", "wait 20");
            return p;
        }

        // The bag shows the class's first items and the goods; a weapon touched and equipped is worn in set 1 (client and server).
        [Fact]
        public void EquipAWeaponFromTheBag()
        {
            using (Player p = ToLobbyWithItems("18026", "Smith26"))
            {
                string bag = p.Do("wait 3", "show " + Inventory);
                Assert.Contains("LB_GoldNum \"" + GameServer.Items.GoodsOf(GameServer.State.HeroByName("Smith26"), GameServer.Items.Gold).ToString("N0") + "\"", bag);
                Assert.Contains("Icon_Item sprite=icon_sword", bag);

                p.Do("click " + Inventory + "/Panel_Inven/Scroll View/ItemSlot(Clone)", "wait 2",
                    "click " + Inventory + "/Popup_Select/Group_ItemInfo/Frame/BottomBtnGroup/Btn_Equip");
                // The reply closes the popup (EquipItem_Complete); the server wears the item in the set the request named.
                Assert.True(p.Until(() => !p.Active(Inventory + "/Popup_Select/Group_ItemInfo")));
                GameServer.Hero hero = GameServer.State.HeroByName("Smith26");
                GameServer.EquipItem worn = Assert.Single(GameServer.Items.BagOf(hero).Equips.FindAll(e => e.Set == 1));
                Assert.Contains(GameItem.instance.GetQuickEquipList(1), i => i != null && i.unique_id == (long)worn.Id);
            }
        }
    
        // The worn weapon (its slot in the equipment panel) is taken off; set 2 (past the tutorial quest 11023 the server holds done) is
        // confirmed and worn empty, as the server's current set.
        [Fact]
        public void TakeOffAndChangeTheSet()
        {
            using (Player p = ToLobbyWithItems("18262", "Smith262"))
            {
                GameServer.Bag bag = GameServer.Items.BagOf(GameServer.State.HeroByName("Smith262"));
                p.Do("wait 3", "click " + Inventory + "/Panel_Inven/Scroll View/ItemSlot(Clone)", "wait 2",
                    "click " + Inventory + "/Popup_Select/Group_ItemInfo/Frame/BottomBtnGroup/Btn_Equip");
                Assert.True(p.Until(() => p.Do("show " + Inventory + "/Panel_Equip/Slots/Slot_Weapon").Contains("Icon_Item sprite=icon_sword")));
                p.Do("click " + Inventory + "/Panel_Equip/Slots/Slot_Weapon/ItemSlot", "wait 2",
                    "click " + Inventory + "/Popup_Equip/Group_ItemInfo/Frame/BottomBtnGroup/Btn_TakeOff");
                Assert.True(p.Until(() => !bag.Equips.Exists(e => e.Set == 1)));
                Assert.True(p.Until(() => !p.Do("show " + Inventory + "/Panel_Equip/Slots/Slot_Weapon").Contains("icon_sword")));

                p.Do("click " + Inventory + "/Panel_Equip/SetTabs/Set_2", "wait 3", "click UI_Common/Popup_TitleOneButton/Frame/SpriteFrame/ButtonOK");
                Assert.True(p.Until(() => bag.CurrentSet == 2));
                Assert.True(p.Until(() => p.Do("show " + Inventory + "/Panel_Equip/SetTabs/Set_2").Contains("TapLight_All")));
            }
        }

        // In the costume view (its tabs instead of the others) the warrior's hat is worn in the costume set, then shown on the hero
        // (its view mark; the server keeps the setting).
        [Fact]
        public void WearAndShowACostume()
        {
            using (Player p = ToLobbyWithItems("18263", "Smith263"))
            {
                const string Hat = Inventory + "/Panel_Equip/Slots/Slot_Costume_Head";
                p.Do("wait 3", "click " + Inventory + "/Panel_Equip/Btn_Costume", "wait 2", "click " + Inventory + "/Panel_Inven/Tabs/Tab_CostumeHead", "wait 2",
                    "click " + Inventory + "/Panel_Inven/Scroll View/ItemSlot(Clone)", "wait 2",
                    "click " + Inventory + "/Popup_Select/Group_ItemInfo/Frame/BottomBtnGroup/Btn_Equip");
                Assert.True(p.Until(() => p.Do("show " + Hat).Contains("Icon_Item sprite=icon_hat")));
                p.Do("click " + Hat + "/Btn_View");
                Assert.True(p.Until(() => p.Active(Hat + "/ViewCheck")));
                GameServer.Bag bag = GameServer.Items.BagOf(GameServer.State.HeroByName("Smith263"));
                Assert.True(bag.CostumeShown[0]);
                Assert.Equal(7, bag.Equips.Find(e => e.ItemId == 100003).Set);
            }
        }

        // The bag's extend popup buys two slots (Wealth_Cost: 10 crystals a slot), confirmed; the bag's count shows the server's slots.
        [Fact]
        public void BuyBagSlots()
        {
            using (Player p = ToLobbyWithItems("18281", "Smith281"))
            {
                const string Frame = Inventory + "/Panel_BuyInvenBag/Group_BuyInvenBag/Frame";
                GameServer.Hero hero = GameServer.State.HeroByName("Smith281");
                long crystal = GameServer.Items.GoodsOf(hero, GameServer.Items.Crystal);
                p.Do("wait 3", "click " + Inventory + "/Panel_Inven/Btn_ExtendInven", "wait 3", "click " + Frame + "/InfoGroup_Upgrade/Btn_Plus", "wait 2");
                Assert.Contains("lb_cost_value \"20\"", p.Do("show " + Frame + "/BuyButton"));
                p.Do("click " + Frame + "/BuyButton", "wait 3", "click UI_Common/Popup_TitleOneButton/Frame/SpriteFrame/ButtonOK");
                Assert.True(p.Until(() => GameServer.Items.BagOf(hero).Slots == 102));
                Assert.Equal(crystal - 20, GameServer.Items.GoodsOf(hero, GameServer.Items.Crystal));
                Assert.True(p.Until(() => p.Do("show " + Inventory + "/Panel_Inven/LB_InvenCount").Contains("/102\"")));
            }
        }

        // A potion set from its popup (past the tutorial quest 11010) sits in the HUD's first item quick slot, the server's too.
        [Fact]
        public void SetAQuickSlot()
        {
            using (Player p = ToLobbyWithItems("18273", "Smith273"))
            {
                p.Do("wait 3", "click " + Inventory + "/Panel_Inven/Tabs/Tab_Consum", "wait 2",
                    "click " + Inventory + "/Panel_Inven/Scroll View/ItemSlot(Clone)#2", "wait 2",
                    "click " + Inventory + "/Popup_Etc/Group_EtcItemInfo/Frame/BottomGroup_Btn/Btn_Equip");
                Assert.True(p.Until(() => p.Do("show UI_WorldMap/UI/Common/Bottom_Right/UI_Buttons/Btn_ITEM_QUICK_SLOT1").Contains("Icon sprite=icon_potion")));
                Assert.Equal(51000001u, GameServer.Items.BagOf(GameServer.State.HeroByName("Smith273")).QuickSlots[0]);
            }
        }

        // A weapon shared from its popup (the two-button popup confirms) reaches the chat as the hero's item; its line,
        // touched, opens the item's details.
        [Fact]
        public void ShareAnItem()
        {
            using (Player p = Player.ToLobby("18274", "Smith274"))
            {
                Assert.True(p.Until(() => GameItem.instance != null && GameItem.instance.GetInventoryAllItemCount() > 0));
                p.Do("click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_Armor", "wait 20", "click " + Inventory + "/Panel_Inven/Scroll View/ItemSlot(Clone)", "wait 2",
                    "click " + Inventory + "/Popup_Select/Group_ItemInfo/Frame/BottomBtnGroup/Btn_Share", "wait 3",
                    "click UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/ButtonTwo");
                ChattingManager chat = UI_Chatting.instance.chat_manager;
                Assert.True(p.Until(() => System.Linq.Enumerable.Any(chat.que_chatting_message, m => m.m_user_nick == "Smith274" && m.item_info != null && m.item_info.table_id == 11000001)
                    || System.Linq.Enumerable.Any(chat.dic_type_messege.Values, l => l.Exists(m => m.m_user_nick == "Smith274" && m.item_info != null && m.item_info.table_id == 11000001))));

                const string Lines = "UI_Chatting/Panel_Detail/Scroll View/Table";
                p.Do("click " + Inventory + "/Panel_TopMenu/BackGroup/Btn_Back", "wait 10", "click UI_Chatting/Panel_Simple/Btn_Open", "wait 5");
                int last = p.Do("show " + Lines).Split("Slot_Chatting(Clone)(Clone)").Length - 1;
                p.Do("click " + Lines + "/Slot_Chatting(Clone)(Clone)#" + last);
                Assert.True(p.Until(() => p.Do("show UI_Common/Popup_DetailItem").Contains("LB_ItemName \"Sword1\"")));
            }
        }

        // The main menu's titles screen lists BaseInfo_Title's titles; one worn shows its mark and take-off button, then is taken off; the screen's Back closes it.
        [Fact]
        public void WearAndTakeOffATitle()
        {
            using (Player p = Player.ToLobby("18025", "Smith25"))
            {
                const string List = "SupportManager/UI_NickNameTitle(Clone)/Frame/Panel_Scroll/Scroll View";
                const string First = List + "/NickTitle_Slot(Clone)(Clone)";
                p.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Left/Step_Top/Frame/Slot/0/Top_183/btn_icon", "wait 10");
                Assert.True(p.Until(() => p.Do("show " + List).Contains("LB_nick_title_name \"Novice\"")));
                p.Do("click " + First + "/Btn_Equip");
                GameServer.Growing g = GameServer.Growth.Of(GameServer.State.HeroByName("Smith25"));
                Assert.True(p.Until(() => g.Title != 0));
                Assert.True(p.Until(() => p.Active(First + "/icon_equip_mark") && p.Active(First + "/Btn_UnEquip")));
                p.Do("click " + First + "/Btn_UnEquip");
                Assert.True(p.Until(() => g.Title == 0 && p.Active(First + "/Btn_Equip")));
                p.Do("click SupportManager/UI_NickNameTitle(Clone)/Panel_TopMenu/BackGroup/Btn_Back", "wait 5");
                Assert.False(p.Active(List));
            }
        }

        // The titles asked for again while their screen is open: once it is closed, the menu's entry opens it again.
        [Fact]
        public void TheTitlesReopenAfterASecondRequestWhileOpen()
        {
            using (Player p = Player.ToLobby("18027", "Smith27"))
            {
                const string Title = "SupportManager/UI_NickNameTitle(Clone)", Open = "click UI_WorldMap/UI/UI_MainCategory/Left/Step_Top/Frame/Slot/0/Top_183/btn_icon";
                p.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20", Open, "wait 10");
                Assert.True(p.Until(() => p.Active(Title)));
                SupportManager.instance.OpenNickNameTitle();
                Assert.True(p.Until(() => !SupportManager.instance.netCheck));
                p.Do("click " + Title + "/Panel_TopMenu/BackGroup/Btn_Back", "wait 5", "click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20", Open);
                Assert.True(p.Until(() => p.Active(Title)));
            }
        }

        // The options' rename (the bag holds System_Variable 5015's ticket): an empty name and a name a hero has get the game's refusal (the error
        // table's text in a tooltip); a new one is the hero's, on its name tag, for one ticket.
        [Fact]
        public void RenameTheHero()
        {
            using (Player p = ToLobbyWithItems("18251", "Smith251"))
            {
                const string Popup = "UI_Common/Popup_NameChange";
                p.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_7/btn_icon", "wait 20",
                    "click UI_Common/Panel_Option/PanelAccount/Buttons/NickNameChangeButton", "wait 3",
                    "type " + Popup + "/InputGroup/InputName", "click " + Popup + "/Btn_Confirm");
                Assert.True(p.Until(() => p.Do("show UI_Common/Tooltip").Contains("LabelContent \"A name cannot be empty or hold special characters.\"")));
                p.Do("type " + Popup + "/InputGroup/InputName Smith251", "click " + Popup + "/Btn_Confirm");
                Assert.True(p.Until(() => p.Do("show UI_Common/Tooltip").Contains("LabelContent \"That name is taken.\"")));
                p.Do("type " + Popup + "/InputGroup/InputName Renamed251", "click " + Popup + "/Btn_Confirm");
                Assert.True(p.Until(() => p.Do("show UI_WorldMap/UI/NickNames").Contains("LabelNickName \"Renamed251\"")));
                Assert.NotNull(GameServer.State.HeroByName("Renamed251"));
                Assert.Equal(4, GameItem.instance.GetItemAmount_UniqueID(51000020));
            }
        }

        // Auto-equip wears the class's four pieces (weapon, helm, armor, ring) in set 1; the equipment panel shows them in their part slots.
        [Fact]
        public void AutoEquip()
        {
            using (Player p = ToLobbyWithItems("18261", "Smith261"))
            {
                p.Do("wait 3", "click " + Inventory + "/Panel_Inven/Group_Btn_Equip/Btn_AutoEquip");
                GameServer.Bag bag = GameServer.Items.BagOf(GameServer.State.HeroByName("Smith261"));
                Assert.True(p.Until(() => bag.Equips.FindAll(e => e.Set == 1).Count == 4));
                Assert.True(p.Until(() => GameItem.instance.GetQuickEquipList(1).FindAll(i => i != null).Count == 4));
                string slots = p.Do("wait 2", "show " + Inventory + "/Panel_Equip/Slots");
                foreach (string part in new[] { "Slot_Head", "Slot_Armor", "Slot_Weapon", "Slot_Ring" })
                    Assert.Matches(part + @"\s+ItemSlot\s+Icon_Item sprite=icon_", slots);
            }
        }

        // A blessing (a buff item, first of the consumables) used from its popup is one fewer in the bag.
        [Fact]
        public void UseAnItem()
        {
            using (Player p = ToLobbyWithItems("18271", "Smith271"))
            {
                p.Do("wait 3", "click " + Inventory + "/Panel_Inven/Tabs/Tab_Consum", "wait 2",
                    "click " + Inventory + "/Panel_Inven/Scroll View/ItemSlot(Clone)", "wait 2",
                    "click " + Inventory + "/Popup_Etc/Group_EtcItemInfo/Frame/BottomGroup_Btn/Btn_Use");
                Assert.True(p.Until(() => GameItem.instance.GetItemCount(ProductType.MaterialItem, 51000003) == 4));
                Assert.Contains("LB_Count \"4 pcs\"", p.Do("show " + Inventory + "/Panel_Inven/Scroll View"));
                Assert.Equal(4, GameServer.Items.BagOf(GameServer.State.HeroByName("Smith271")).Count(51000003));
            }
        }

        // The bag's sell button lists the weapons not worn; one picked and sold (the cost popup confirms) leaves the bag and pays its table price (500).
        [Fact]
        public void SellAnItem()
        {
            using (Player p = ToLobbyWithItems("18272", "Smith272"))
            {
                GameServer.Hero hero = GameServer.State.HeroByName("Smith272");
                long gold = GameServer.Items.GoodsOf(hero, GameServer.Items.Gold);
                int count = GameServer.Items.BagOf(hero).Equips.Count;
                string sell = Inventory + "/Panel_Sell/Group_SellItem/List_SellItems";
                p.Do("wait 3", "click " + Inventory + "/Panel_Inven/Group_Btn_Equip/Btn_Sell", "wait 5",
                    "click " + sell + "/Scroll View/ItemSlot(Clone)", "wait 2", "click " + sell + "/Btn_Sell", "wait 5");
                Assert.Contains("LabelCost \"500\"", p.Do("show UI_Common/Popup_TwoButton_Cost"));
                p.Do("click UI_Common/Popup_TwoButton_Cost/Frame/ConfirmButton");
                Assert.True(p.Until(() => GameServer.Items.BagOf(hero).Equips.Count == count - 1));
                Assert.Equal(gold + 500, GameServer.Items.GoodsOf(hero, GameServer.Items.Gold));
                Assert.True(p.Until(() => p.Do("show " + Inventory + "/Panel_TopMenu").Contains("LB_GoldNum \"" + (gold + 500).ToString("N0") + "\"")));
            }
        }

        // A blessing's popup sells part of its stack: the sale panel's plus twice (two of five, MaterialItem's 10 gold each), the cost
        // popup confirms; three stay in the bag, and the gold is 20 more.
        [Fact]
        public void SellPartOfAStack()
        {
            using (Player p = ToLobbyWithItems("18275", "Smith275"))
            {
                const string Frame = Inventory + "/Panel_SellCostItem/Group_SellCostItem/Frame";
                GameServer.Hero hero = GameServer.State.HeroByName("Smith275");
                long gold = GameServer.Items.GoodsOf(hero, GameServer.Items.Gold);
                p.Do("wait 3", "click " + Inventory + "/Panel_Inven/Tabs/Tab_Consum", "wait 2", "click " + Inventory + "/Panel_Inven/Scroll View/ItemSlot(Clone)", "wait 2",
                    "click " + Inventory + "/Popup_Etc/Group_EtcItemInfo/Frame/BottomGroup_Btn/Btn_Sell_Small", "wait 2",
                    "click " + Frame + "/InfoGroup_Upgrade/Btn_Plus", "click " + Frame + "/InfoGroup_Upgrade/Btn_Plus", "wait 2");
                Assert.Contains("lb_SellText_value \"20\"", p.Do("show " + Frame + "/SellButton"));
                p.Do("click " + Frame + "/SellButton", "wait 3", "click UI_Common/Popup_TwoButton_Cost/Frame/ConfirmButton");
                Assert.True(p.Until(() => GameServer.Items.BagOf(hero).Count(51000003) == 3));
                Assert.Equal(gold + 20, GameServer.Items.GoodsOf(hero, GameServer.Items.Gold));
                Assert.True(p.Until(() => p.Do("show " + Inventory + "/Panel_Inven/Scroll View").Contains("LB_Count \"3 pcs\"")));
            }
        }

        // A weapon locked from its popup shows the lock on its slot.
        [Fact]
        public void LockAnItem()
        {
            using (Player p = ToLobbyWithItems("18027", "Smith27"))
            {
                p.Do("wait 3", "click " + Inventory + "/Panel_Inven/Scroll View/ItemSlot(Clone)", "wait 2",
                    "click " + Inventory + "/Popup_Select/Group_ItemInfo/Frame/BottomBtnGroup/Btn_LockItem");
                Assert.True(p.Until(() => p.Active(Inventory + "/Panel_Inven/Scroll View/ItemSlot(Clone)/icon_lock")));
                Assert.Contains(GameServer.Items.BagOf(GameServer.State.HeroByName("Smith27")).Equips, e => e.Locked);
            }
        }
    
        // A weapon enchanted from its popup's enchant tab (one try, its notice confirmed; the bag holds the four scrolls) is a level higher;
        // one scroll is spent. The result panel shows the +1 (skipped to its end); its confirm goes back to the enchant tab.
        [Fact]
        public void EnchantAWeapon()
        {
            using (Player p = ToLobbyWithItems("18030", "Smith30"))
            {
                const string Result = Inventory + "/Panel_EnchantResult/Group_Enchant_Result";
                GameServer.Hero hero = GameServer.State.HeroByName("Smith30");
                GameServer.Bag bag = GameServer.Items.BagOf(hero);
                long gold = GameServer.Items.GoodsOf(hero, GameServer.Items.Gold);
                p.Do("wait 3", "click " + Inventory + "/Panel_Inven/Scroll View/ItemSlot(Clone)", "wait 2",
                    "click " + Inventory + "/Popup_Select/Group_ItemInfo/Frame/BottomBtnGroup/Btn_Enchant_Inven", "wait 2",
                    "click " + Inventory + "/Panel_Enchant/Group_Enchant/Btn_Enchant", "wait 2", "click UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/ButtonOne");
                Assert.True(p.Until(() => bag.Equips.Exists(e => e.Enchant == 1)));
                Assert.Equal(4, bag.Count(51000010));
                long id = (long)bag.Equips.Find(e => e.Enchant == 1).Id;
                Assert.True(p.Until(() => GameItem.instance.GetInventoryItem(id).equip_item.enchant_level == 1));
                Assert.True(p.Until(() => p.Active(Result + "/Panel_BG/Btn_Skip")));
                Assert.Contains("lb_result_value \"+1\"", p.Do("click " + Result + "/Panel_BG/Btn_Skip", "wait 2", "show " + Result + "/Panel_ResultInfo_UI"));
                p.Do("click " + Result + "/Panel_ResultInfo_UI/Btn_Confirm", "wait 2");
                Assert.True(p.Active(Inventory + "/Panel_Enchant/Group_Enchant") && !p.Active(Result));
                // Enchant_Data's cost of the first level (1,500,000 / 30) is spent; the top menu shows the server's gold.
                Assert.True(p.Until(() => p.Do("show " + Inventory + "/Panel_TopMenu").Contains("LB_GoldNum \"" + (gold - 50000).ToString("N0") + "\"")));
            }
        }

        // The game's own check: a ring's first enchant costs more gold than the hero has (6,000,000 / 30 = 200,000; the hero has 100,000 and the day's attendance gold), so the buttons are dimmed and a try sends nothing.
        // The ring (Ring1) is the accessory tab's third, after the two grade-5 rings.
        [Fact]
        public void AnEnchantCostingMoreThanTheGoldIsRefused()
        {
            using (Player p = ToLobbyWithItems("18031", "Smith31"))
            {
                p.Do("wait 3", "click " + Inventory + "/Panel_Inven/Tabs/Tab_Accessory", "wait 2",
                    "click " + Inventory + "/Panel_Inven/Scroll View/ItemSlot(Clone)#3", "wait 2",
                    "click " + Inventory + "/Popup_Select/Group_ItemInfo/Frame/BottomBtnGroup/Btn_Enchant_Inven", "wait 2");
                Assert.True(p.Active(Inventory + "/Panel_Enchant/Group_Enchant/Btn_Enchant_Ten/img_dimmed"));
                GameServer.Hero hero = GameServer.State.HeroByName("Smith31");
                long gold = GameServer.Items.GoodsOf(hero, GameServer.Items.Gold);
                p.Do("click " + Inventory + "/Panel_Enchant/Group_Enchant/Btn_Enchant_Ten", "wait 30");
                Assert.DoesNotContain(GameServer.Items.BagOf(hero).Equips, e => e.Enchant > 0);
                Assert.Equal(gold, GameServer.Items.GoodsOf(hero, GameServer.Items.Gold));
            }
        }
    
        // The main menu's class change screen shows the warrior's steps; the change (step 2's icon, then the button: step 1 to 2, Job_Step asks no level) is the server's and the hero's, and the result panel shows.
        // The step reached disables the button's collider: a touch on it reaches nothing.
        [Fact]
        public void ChangeClass()
        {
            using (Player p = Player.ToLobby("18024", "Smith24"))
            {
                const string Screen = "SupportManager/UI_UpgradeClass(Clone)";
                p.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_184/btn_icon", "wait 10",
                    "click " + Screen + "/ClassIconGroup/IconStep_2", "click " + Screen + "/ClassDescription/btn_UpgradeButton");
                Assert.True(p.Until(() => GameServer.Growth.Of(GameServer.State.HeroByName("Smith24")).JobStep == 2));
                Assert.True(p.Until(() => CommonMethod.GetLocalPlayerJobStep() == 2));
                Assert.True(p.Until(() => p.Active(Screen + "/Panel_UpgradeResult/ResultDescription/btn_OkButton")));
                p.Do("click " + Screen + "/Panel_UpgradeResult/ResultDescription/btn_OkButton", "wait 10");
                Assert.Contains("is disabled", p.Do("click " + Screen + "/ClassDescription/btn_UpgradeButton", "wait 30"));
                Assert.Equal(2, GameServer.Growth.Of(GameServer.State.HeroByName("Smith24")).JobStep);
            }
        }

        // The job step reached, the bought bag slots and the worn set hold in the field's load info, the job step and
        // the battle power back in town.
        [Fact]
        public void TheClassBagSlotsAndSetHoldInTheFieldAndBack()
        {
            using (Player p = Player.ToLobby("18241", "Smith241"))
            {
                lock (GameServer.Server.Gate)
                {
                    GameServer.Hero hero = GameServer.State.HeroByName("Smith241");
                    GameServer.Growth.Of(hero).JobStep = 2;
                    GameServer.Items.BagOf(hero).Slots = 102;
                    GameServer.Items.BagOf(hero).CurrentSet = 2;
                }
                p.Do("wait 10", "click LobbyUI/Btn_GoToField");
                Assert.True(p.Until(() => p.Scene == "Level_Field_A" && WorldMap_FieldManager.instance.GetLocalPlayerController() != null, 20000));
                Assert.Equal(2, CommonMethod.GetLocalPlayerJobStep());
                Assert.Equal(102, NetworkData.UserInfo.instance.Character.MaxInvenSize);
                Assert.Equal(2, NetworkData.UserInfo.instance.GetQuickEquipSlotIndex());
                p.Do("click UI_WorldMap/UI/Common/Top_Right/Btn_Exit", "click UI_WorldMap/UI/Common/Top_Right/UI_SceneExit/Btn_Top");
                Assert.True(p.Until(() => p.Scene == Player.Lobby && WorldMapLobby.instance.GetLocalPlayerController() != null, 20000));
                Assert.Equal(2, CommonMethod.GetLocalPlayerJobStep());
                Assert.Equal(100, NetworkData.UserInfo.instance.GetTotalPower(true));
            }
        }

        // The status tab shows the class's base stats (LevelUpInfo_Character's 10 each, added by their StatusID rows); two strength
        // points and a dexterity point spent (a press and release each, then stat up) leave two of the level's five and raise those stats; a reset frees them.
        [Fact]
        public void SpendStatPoints()
        {
            using (Player p = ToLobbyWithItems("18021", "Smith21"))
            {
                string main = Inventory + "/Panel_Status/MainStatus";
                Assert.Contains("lb_str_value \"10\"", p.Do("wait 3", "click " + Inventory + "/Panel_Inven/Btn_Status", "wait 3", "show " + main));
                p.Do("press " + main + "/btn_plus_Str", "release " + main + "/btn_plus_Str", "press " + main + "/btn_plus_Str", "release " + main + "/btn_plus_Str",
                    "press " + main + "/btn_plus_Dex", "release " + main + "/btn_plus_Dex", "click " + main + "/Btn_ReinforceStatus");
                Assert.True(p.Until(() => GameServer.Growth.RemainStatPoints(GameServer.State.HeroByName("Smith21")) == 2));
                Assert.True(p.Until(() => p.Do("show " + main).Contains("lb_remainPoint \"2\"")));
                Assert.Matches("lb_str_value \"12\"\\s+lb_dex_value \"11\"\\s+lb_int_value \"10\"", p.Do("show " + main));
                // Reset (the cost popup confirms; LevelUpInfo_Character's 1,000 gold is paid): all five points are free again.
                GameServer.Hero hero = GameServer.State.HeroByName("Smith21");
                long gold = GameServer.Items.GoodsOf(hero, GameServer.Items.Gold);
                p.Do("click " + main + "/RemainPoint/Btn_RemainPoint", "wait 5", "click UI_Common/Popup_TwoButton_Cost/Frame/ConfirmButton");
                Assert.True(p.Until(() => GameServer.Growth.RemainStatPoints(GameServer.State.HeroByName("Smith21")) == 5));
                Assert.True(p.Until(() => p.Do("show " + main).Contains("lb_remainPoint \"5\"")));
                Assert.Contains("lb_str_value \"10\"", p.Do("wait 5", "show " + main));
                Assert.Equal(gold - 1000, GameServer.Items.GoodsOf(hero, GameServer.Items.Gold));
            }
        }
    }
}
