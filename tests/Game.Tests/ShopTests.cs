using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Shop, from the start: the main menu's store row opens the store (its tutorial quest 11023 is behind a hero
    /// that comes to the lobby), which lists the server's catalogue by category; a row bought with gold after the cost
    /// popup is paid, its goods come in and its limit is used up (the next try is refused); the in-app product is answered
    /// unpaid by the sign-in SDK and nothing comes.
    /// </summary>
    public class ShopTests
    {
        const int Gold = 50000001, Crystal = 50000002;
        const string Store = "SupportManager/StoreManager(Clone)/UI_StoreRenewal(Clone)";
        const string Rows = Store + "/PanelStoreItemsInfo/ScrollView/ScrollViewType2/StoreScrollViewItemType2(Clone)";

        [Fact]
        public void TheStoreListsTheCatalogueAndSellsARowForGold()
        {
            using Player kim = Player.ToLobby("7401", "Kim");
            GameServer.Hero hero = GameServer.State.HeroByName("Kim");
            kim.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_10/btn_icon");
            Assert.True(kim.Until(() => kim.Do("show " + Rows + "#2").Contains("LabelStoreItemName \"Crystal x10\"")));
            Assert.Contains("LabelCost \"2,000\"", kim.Do("show " + Rows + "#2"));
            long gold = hero.Goods[Gold], crystal = hero.Goods[Crystal];

            kim.Do("click " + Rows + "#2/SpriteFrame", "wait 5");
            Assert.Contains("LabelCost \"2,000\"", kim.Do("show UI_Common/Popup_TwoButton_Cost"));
            kim.Do("click UI_Common/Popup_TwoButton_Cost/Frame/ConfirmButton");
            Assert.True(kim.Until(() => kim.Do("show " + Store + "/Panel_TopMenu/InfoGroup/Group_Gold").Contains("\"" + (gold - 2000).ToString("N0") + "\"")));
            Assert.Equal(crystal + 10, hero.Goods[Crystal]);
            Assert.Contains("Bought 1 of 1\"", kim.Do("show " + Rows + "#2"));

            // Once more: the server refuses it, the game says why.
            kim.Do("wait 30", "click " + Rows + "#2/SpriteFrame", "wait 5", "click UI_Common/Popup_TwoButton_Cost/Frame/ConfirmButton");
            Assert.True(kim.Until(() => kim.Do("show UI_Common/Tooltip").Contains("You have bought this as often as you may.")));
            Assert.Equal(crystal + 10, hero.Goods[Crystal]);

            // The in-app product goes to the sign-in SDK, which answers unpaid: the game says the payment failed, nothing comes.
            kim.Do("wait 30", "click " + Rows + "#3/SpriteFrame");
            Assert.True(kim.Until(() => kim.Do("show UI_Common/Popup_TitleOneButton").Contains("Payment failed")));
            Assert.Equal(crystal + 10, hero.Goods[Crystal]);
        }

        [Fact]
        public void TheMissionStoreSellsAMissionPackageWhoseMetMissionsAreClaimed()
        {
            using Player lee = Player.ToLobby("7402", "Lee");
            lee.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_10/btn_icon");
            Assert.True(lee.Until(() => lee.Active(Rows)));
            // The menu's mission package button: the package and its two missions (rewards 500 and 20), bought for 100 gold.
            const string Package = Store + "/PanelStoreItemsInfo/MissionStore/Type1";
            lee.Do("click " + Store + "/PanelSelectMenu/MissionPackageButton");
            Assert.True(lee.Until(() => lee.Do("show " + Package).Contains("LabelCount \"20\"")));
            Assert.Contains("LabelCost \"Growth package\"", lee.Do("show " + Package));
            GameServer.Hero hero = GameServer.State.HeroByName("Lee");
            long gold = hero.Goods[Gold];
            lee.Do("click " + Package + "/ImmediatelyReward/BuyButton", "wait 5", "click UI_Common/Popup_TwoButton_Cost/Frame/ConfirmButton");
            Assert.True(lee.Until(() => { lock (GameServer.Server.Gate) return hero.Part<GameServer.Purchases>().Packages.Count == 1; }));
            Assert.Equal(gold - 100, hero.Goods[Gold]);
            Assert.Equal(new uint[] { 4001, 4002 }, hero.Part<GameServer.Purchases>().Packages[0].Missions);

            // Its missions are met (the hero's level): the package's button claims them, their rewards come by mail.
            int posts = GameServer.Mail.Box(hero).Posts.Count;
            Assert.True(lee.Until(() => lee.Do("show " + Package + "/ImmediatelyReward/BuyButton").Contains("Label \"Claim\"")));
            lee.Do("wait 30", "click " + Package + "/ImmediatelyReward/BuyButton");
            Assert.True(lee.Until(() => { lock (GameServer.Server.Gate) return GameServer.Mail.Box(hero).Posts.Count == posts + 2; }));
            Assert.True(hero.Part<GameServer.Purchases>().Packages[0].AllDone);
        }

        [Fact]
        public void AReusedRowShowsThePriceOfAnItemWhoseIconTheAtlasLacks()
        {
            using Player kim = Player.ToLobby("7404", "Kip");
            kim.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_10/btn_icon");
            Assert.True(kim.Until(() => kim.Do("show " + Rows + "#1").Contains("LabelCost \"500\"")));
            UnityEngine.GameObject.Find(Rows).GetComponent<UI_StoreScrollViewItemType2>().SetScrollItem(new StoreData.StoreItem
                { title = "IDS_Shop_Goods_1001", icon = "UI/Atlas/Shop/icon_none", icon_bg = "", cost_id = Gold, cost = 700, shop_type = ShopType.NORMAL });
            Assert.Contains("LabelCost \"700\"", kim.Do("show " + Rows + "#1"));
        }

        [Fact]
        public void TheCostumeShopSellsTheClassesCostume()
        {
            using Player cory = Player.ToLobby("7403", "Cory", classButton: "Btn_Archer");
            // The shortcut bar's costume store: the class's costume (the archer's BaseInfo_Item row), tried on, bought for 30 crystals through
            // the cost popup; it comes into the bag.
            const string Shop = "SupportManager/UI_CostumeShop";
            GameServer.Hero hero = GameServer.State.HeroByName("Cory");
            cory.Do("click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_CostumeStore");
            Assert.True(cory.Until(() => cory.Do("show " + Shop + "/List/Grid/0").Contains("CostLabel \"30\"")));
            Assert.Contains("Name \"Festive Hood\"", cory.Do("show " + Shop + "/List/Grid/0"));
            long crystals = hero.Goods[Crystal];
            cory.Do("click " + Shop + "/List/Grid/0", "wait 5", "click " + Shop + "/BuyButton", "wait 5", "click UI_Common/Popup_TwoButton_Cost/Frame/ConfirmButton");
            Assert.True(cory.Until(() => cory.Do("show " + Shop + "/List/Grid/0").Contains("CostLabel \"Owned\"")));
            Assert.Equal(crystals - 30, hero.Goods[Crystal]);
            Assert.Equal(2, GameServer.Items.BagOf(hero).Equips.FindAll(e => e.ItemId == 100005).Count);
            // The owned costume's buy button is dimmed: a second touch offers no second purchase.
            cory.Do("wait 30", "click " + Shop + "/BuyButton", "wait 5");
            Assert.True(cory.Active(Shop + "/BuyButton/Active"));
            Assert.False(cory.Active("UI_Common/Popup_TwoButton_Cost"));
        }
    }
}