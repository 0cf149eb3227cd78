using System;
using System.Collections.Generic;
using MMO;
using Xunit;

namespace Game.Tests
{
    /// <summary>Inventory jobs: server results reaching GameItem and the user's goods through the lobby's process.</summary>
    public class ItemInventoryTests : ItemDataTest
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

        [Fact]
        public void SaleRequestIsACountThenTheItemIndexes()
        {
            byte[] bytes = new Request_Inven_Equip_SellItem(WorldMap_CM_Protocol.CM_INVEN_EQUIP_SELLITEM, new List<long> { 11, 12 }).PacketEncoder();

            Assert.Equal(8 + 2 + 16, bytes.Length);
            Assert.Equal((uint)bytes.Length, BitConverter.ToUInt32(bytes, 0));
            Assert.Equal((uint)WorldMap_CM_Protocol.CM_INVEN_EQUIP_SELLITEM, BitConverter.ToUInt32(bytes, 4));
            Assert.Equal(2, BitConverter.ToUInt16(bytes, 8));
            Assert.Equal(new ulong[] { 11, 12 }, new[] { BitConverter.ToUInt64(bytes, 10), BitConverter.ToUInt64(bytes, 18) });
        }

        [Fact]
        public void EquippedItemJoinsItsSetReplacingTheSameKindAndUnequipEmptiesThePart()
        {
            ItemTestWorld.StartLobby();
            // 11 and 13 are both of table item 100001 (kind 1).
            ItemTestWorld.ReceiveEquipList(ItemTestWorld.EquipRecord(11, 100001, 1, 0, 0), ItemTestWorld.EquipRecord(13, 100001, 1, 0, 0));

            ItemTestWorld.Receive(WorldMap_SM_Protocol.SM_INVEN_EQUIP_EQUIP, EquipResult(11, 1, 1));
            Assert.Equal(new long[] { 11 }, GameItem.instance.GetQuickEquipList(1).ConvertAll(i => i.unique_id));
            Assert.True(GameItem.instance.GetInventoryItem(11L).isEquip);

            ItemTestWorld.Receive(WorldMap_SM_Protocol.SM_INVEN_EQUIP_EQUIP, EquipResult(13, 1, 1));
            Assert.Equal(new long[] { 13 }, GameItem.instance.GetQuickEquipList(1).ConvertAll(i => i.unique_id));
            Assert.False(GameItem.instance.GetInventoryItem(11L).isEquip);
            Assert.Empty(GameItem.instance.GetQuickEquipList(2));

            ItemTestWorld.Receive(WorldMap_SM_Protocol.SM_EQUIPITEM_UNEQUIP, new byte[] { 1, 1 });
            Assert.Empty(GameItem.instance.GetQuickEquipList(1));
            Assert.False(GameItem.instance.GetInventoryItem(13L).isEquip);
        }

        // CSPACKET_INVEN_EQUIP_EQUIP_RLT: item index (8), set (1), part (1).
        static byte[] EquipResult(ulong item, byte set, byte part)
        {
            var body = new List<byte>(BitConverter.GetBytes(item));
            body.Add(set);
            body.Add(part);
            return body.ToArray();
        }
    }
}
