using System;
using System.Collections.Generic;
using MMO;
using Xunit;

namespace Game.Tests
{
    /// <summary>Inventory jobs: server results reaching GameItem and the user's goods through the lobby's process.</summary>
    public class ItemInventoryTests
    {
        [Fact]
        public void SoldItemsLeaveTheInventoryAndGoldBecomesTheServerTotal()
        {
            ItemTestWorld.StartLobby();
            NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, 1000L);
            ItemTestWorld.ReceiveEquipList(ItemTestWorld.EquipRecord(11, 100001, 1, 0, 0), ItemTestWorld.EquipRecord(12, 100002, 1, 0, 0));
            Assert.NotNull(GameItem.instance.GetInventoryItem(11L));

            var body = new List<byte>();
            body.AddRange(BitConverter.GetBytes(1500UL));
            body.AddRange(BitConverter.GetBytes((ushort)1));
            body.AddRange(BitConverter.GetBytes(11UL));
            ItemTestWorld.Receive(WorldMap_SM_Protocol.SM_INVEN_EQUIP_SELLITEM, body.ToArray());

            Assert.Equal(1500L, NetworkData.UserInfo.instance.GetGoods(WealthType.Gold));
            Assert.Null(GameItem.instance.GetInventoryItem(11L));
            Assert.NotNull(GameItem.instance.GetInventoryItem(12L));
        }
    }
}
