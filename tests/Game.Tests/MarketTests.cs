using System;
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Market, from the start: the main menu's market row opens the market; an item of the bag is put up for sale from
    /// the sell tab (its stack leaves the bag, and comes back when taken back), relisted when it expired and taken back; the buy tab's first category's item kind finds another player's listing, bought from its
    /// item popup for crystals (the stack comes into the bag); put up again and bought by that player, the settle tab's row pays its price.
    /// </summary>
    public class MarketTests
    {
        const string Market = "SupportManager/UI_Market(Clone)";

        [Fact]
        public void APlayerPutsAnItemUpTakesItBackBuysAnothersListingAndSettlesASale()
        {
            using Player bo = Player.ToLobby("7601", "Mara");
            GameServer.Hero sella = SocialTests.OtherHero("Sella");
            lock (GameServer.Server.Gate)
                GameServer.Market.Listings.Add(new GameServer.Listing { Idx = (ulong)GameServer.State.NextId(), Seller = sella, ItemId = 51000003, Qty = 2, Price = 30,
                    Expire = (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 86400 });
            bo.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_11/btn_icon", "wait 30");
            GameServer.Hero me = GameServer.State.HeroByName("Mara");

            // Up for sale: the sell tab's register button, the bag's consumables, Blessing (5), its popup's register, a price of 40
            // each on the number pad; the server lists it and the sell tab shows it.
            const string Found = Market + "/Main/List/PageScrollView/Grid/UI_MarketLietItem(Clone)";
            bo.Do("click " + Market + "/Top/Tabs/Sell", "wait 10", "click " + Market + "/Main/Left/Sell/RegisterButton", "wait 5", "click " + Market + "/InvenPopup/Tabs/Consume", "wait 5");
            Assert.Contains("label_name \"Blessing\"", bo.Do("show " + Market + "/InvenPopup/ScrollView/ItemObjectSlot_Small(Clone)"));
            bo.Do("click " + Market + "/InvenPopup/ScrollView/ItemObjectSlot_Small(Clone)", "wait 5", "click " + Market + "/Popups/ItemPopup/EtcPopup/MarketButtons/Register", "wait 5",
                "click " + Market + "/Popups/RegisterPopup/NumberPad/4", "click " + Market + "/Popups/RegisterPopup/NumberPad/0");
            Assert.Contains("TotalCost \"200\"", bo.Do("show " + Market + "/Popups/RegisterPopup/Labels"));
            bo.Do("click " + Market + "/Popups/RegisterPopup/EnterButton");
            Assert.True(bo.Until(() => bo.Do("show " + Found).Contains("txt_Cost \"200\"")));
            lock (GameServer.Server.Gate)
            {
                Assert.Contains(GameServer.Market.Listings, l => l.Seller == me && l.ItemId == 51000003 && l.Qty == 5 && l.Price == 200);
                Assert.Equal(0, GameServer.Items.BagOf(me).Count(51000003));
            }

            // Expired (its life, GAMESERVER_MARKET_LISTING_LIFE, passed), the listing's popup offers the relist: listed again.
            ulong now = (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            lock (GameServer.Server.Gate)
                GameServer.Market.Listings.Find(l => l.Seller == me).Expire = now - 1;
            bo.Do("click " + Market + "/Popups/SubPopup/Buttons/Complete", "click " + Market + "/Top/Tabs/Buy", "wait 10", "click " + Market + "/Top/Tabs/Sell");
            Assert.True(bo.Until(() => bo.Do("show " + Found).Contains("txt_Time \"Not sold\"")));
            bo.Do("click " + Found + "/Sell/btn_ItemInfo", "wait 5", "click " + Market + "/Popups/ItemPopup/EtcPopup/MarketButtons/ReRegister");
            Assert.True(bo.Until(() => { lock (GameServer.Server.Gate) return GameServer.Market.Listings.Find(l => l.Seller == me).Expire > now; }));
            Assert.True(bo.Until(() => !bo.Do("show " + Found).Contains("Not sold")));

            // Taken back: the row's button, the question's yes.
            bo.Do("click " + Market + "/Popups/SubPopup/Buttons/Complete", "click " + Found + "/Sell/btn_SubButton", "wait 5", "click " + Market + "/Popups/SubPopup/Buttons/Button2");
            Assert.True(bo.Until(() => { lock (GameServer.Server.Gate) return !GameServer.Market.Listings.Exists(l => l.Seller == me); }));
            Assert.True(bo.Until(() => !bo.Active(Found)));
            lock (GameServer.Server.Gate)
                Assert.Equal(5, GameServer.Items.BagOf(me).Count(51000003));

            bo.Do("wait 20", "click " + Market + "/Top/Tabs/Buy", "wait 10");
            const string Kind = Market + "/Main/List/ListScrollView/UI_MarketLietItem(Clone)";
            Assert.True(bo.Until(() => bo.Do("show " + Kind).Contains("txt_ItemName \"Blessing\"")));
            bo.Do("click " + Kind + "/Buy/btn_MarketListItem");
            Assert.True(bo.Until(() => bo.Do("show " + Found).Contains("txt_UserName \"Sella\"")));
            Assert.Contains("txt_Cost \"30\"", bo.Do("show " + Found));

            // The listing's popup buys it: 30 crystals go, the server gives the item and tells the market it is bought.
            long crystals = me.Goods[50000002];
            bo.Do("click " + Found, "wait 5", "click " + Market + "/Popups/ItemPopup/EtcPopup/MarketButtons/Buy");
            Assert.True(bo.Until(() => bo.Do("show " + Market + "/Popups/SubPopup").Contains("Title \"Bought\"")));
            Assert.Equal(crystals - 30, me.Goods[50000002]);
            lock (GameServer.Server.Gate)
            {
                Assert.Contains(GameServer.Market.Listings, l => l.Seller == sella && l.Buyer == me);
                Assert.Equal(7, GameServer.Items.BagOf(me).Count(51000003));
            }
            Assert.True(bo.Until(() => bo.Do("show " + Market + "/Top/Dia").Contains("Label \"" + (crystals - 30).ToString("N0") + "\"")));

            // Put up again (the bag's 7, the bought stack too), and bought by Sella (the server's side of her game); the settle tab's row settles it: the price comes in.
            bo.Do("click " + Market + "/Popups/SubPopup/Buttons/Complete", "click " + Market + "/Top/Tabs/Sell", "wait 10", "click " + Market + "/Main/Left/Sell/RegisterButton", "wait 5",
                "click " + Market + "/InvenPopup/Tabs/Consume", "wait 5", "click " + Market + "/InvenPopup/ScrollView/ItemObjectSlot_Small(Clone)", "wait 5",
                "click " + Market + "/Popups/ItemPopup/EtcPopup/MarketButtons/Register", "wait 5", "click " + Market + "/Popups/RegisterPopup/NumberPad/4",
                "click " + Market + "/Popups/RegisterPopup/NumberPad/0", "click " + Market + "/Popups/RegisterPopup/EnterButton");
            Assert.True(bo.Until(() => { lock (GameServer.Server.Gate) return GameServer.Market.Listings.Exists(l => l.Seller == me); }));
            lock (GameServer.Server.Gate)
                GameServer.Market.Listings.Find(l => l.Seller == me).Buyer = sella;
            long before = me.Goods[50000002];
            bo.Do("wait 20", "click " + Market + "/Top/Tabs/Result", "wait 10", "click " + Found + "/Sold/btn_Sold", "wait 5", "click " + Market + "/Popups/ItemPopup/EtcPopup/MarketButtons/Sold");
            Assert.True(bo.Until(() => bo.Do("show " + Market + "/Popups/SubPopup/Complete1").Contains("L0 \"280\"")));
            Assert.Equal(before + 280, me.Goods[50000002]);
        }
    }
}
