using System.Collections.Generic;
using System.Linq;
using MMO;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Shop (job 34), from the lobby: the catalogue the store's entry asks for (CommonMethod.GoShop, what the store
    /// button calls once its tutorial quest is rewarded) comes from the stand-in server and StoreData keeps it by
    /// category, with the in-app product's purchase id and the purchase limits; the game's buy request pays with the
    /// hero's goods, and a limited offer is counted against its limit. (The store's own screen is not built: see the README.)
    /// </summary>
    public class ShopTests
    {
        const int Gold = 50000001, Crystal = 50000002;

        [Fact]
        public void TheCatalogueComesFromTheServerAndALimitedOfferCountsAgainstItsLimit()
        {
            using Player kim = Player.ToLobby("7401", "Kim");
            CommonMethod.GoShop();
            Assert.True(kim.Until(() => StoreData.dic_store_item.ContainsKey(1)));
            Assert.Equal(new[] { 1001, 1002, 1003 }, StoreData.dic_store_item[1].Select(i => i.id));
            Assert.Equal("crystal_100", TableManager.instance.tableDataPurchaseID.GetData(StoreData.dic_store_item[1][2].purchase_id).Purchase_Code_AOS);
            Assert.Equal(1, StoreData.lst_limit_item.Single(l => l.m_nID == 1002).m_nBuyMaxQty);

            // The limited offer (10 crystals for 2000 gold), bought with the game's request: paid, and counted against its
            // limit (the next catalogue tells the store, which then refuses it before asking the server).
            GameServer.Hero hero = GameServer.State.HeroByName("Kim");
            lock (GameServer.Server.Gate)
            {
                hero.Goods[Gold] = 5000;
                hero.Goods[Crystal] = 10;
            }
            WorldMap_PacketManager.instance.SendPacket(new Request_Shop_Buy(WorldMap_CM_Protocol.CM_SHOP_BUY, (uint)StoreData.version, 1002, (byte)ShopType.NORMAL, 1));
            Assert.True(kim.Until(() => hero.Goods.GetValueOrDefault(Gold) == 3000));
            Assert.Equal(20, hero.Goods[Crystal]);
            Assert.Equal(1, hero.Part<GameServer.Purchases>().Bought[1002]);
        }
    }
}
