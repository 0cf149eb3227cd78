using System;
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Market (job 35), from the start: the main menu's market row opens the market on its first category, whose item kind
    /// searches the listings; another player's listing is bought from its item popup, paid in crystals.
    /// </summary>
    public class MarketTests
    {
        const string Market = "SupportManager/UI_Market(Clone)";

        [Fact]
        public void APlayerFindsAnotherPlayersListingByCategoryAndBuysIt()
        {
            using Player bo = Player.ToLobby("7601", "Mara");
            GameServer.Hero sella = SocialTests.OtherHero("Sella");
            lock (GameServer.Server.Gate)
                GameServer.Market.Listings.Add(new GameServer.Listing { Idx = (ulong)GameServer.State.NextId(), Seller = sella, ItemId = 51000003, Qty = 2, Price = 30,
                    Expire = (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 86400 });
            bo.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_11/btn_icon", "wait 30");
            const string Kind = Market + "/Main/List/ListScrollView/UI_MarketLietItem(Clone)";
            Assert.True(bo.Until(() => bo.Do("show " + Kind).Contains("txt_ItemName \"Blessing\"")));
            bo.Do("click " + Kind + "/Buy/btn_MarketListItem");
            const string Found = Market + "/Main/List/PageScrollView/Grid/UI_MarketLietItem(Clone)";
            Assert.True(bo.Until(() => bo.Do("show " + Found).Contains("txt_UserName \"Sella\"")));
            Assert.Contains("txt_Cost \"30\"", bo.Do("show " + Found));

            // The listing's popup buys it: 30 crystals go, the server gives the item and tells the market it is bought.
            GameServer.Hero me = GameServer.State.HeroByName("Mara");
            long crystals = me.Goods[50000002];
            bo.Do("click " + Found, "wait 5", "click " + Market + "/Popups/ItemPopup/EtcPopup/MarketButtons/Buy");
            Assert.True(bo.Until(() => bo.Do("show " + Market + "/Popups/SubPopup").Contains("Title \"Bought\"")));
            Assert.Equal(crystals - 30, me.Goods[50000002]);
            lock (GameServer.Server.Gate)
                Assert.Contains(GameServer.Market.Listings, l => l.Seller == sella && l.Buyer == me);
            Assert.True(bo.Until(() => bo.Do("show " + Market + "/Top/Dia").Contains("Label \"" + (crystals - 30).ToString("N0") + "\"")));
        }
    }
}
