using System;
using System.Collections.Generic;
using MMO;
using Xunit;

namespace Game.Tests
{
    /// <summary>Smithy jobs: the enchant request the client sends and the server's result reaching the item.</summary>
    public class ItemSmithyTests : ItemDataTest
    {
        [Theory]
        [InlineData(ITEM_ENCHANT_RESULT.SUCCESS, 0, 4, true)]
        [InlineData(ITEM_ENCHANT_RESULT.FAIL, 0, 2, true)]
        [InlineData(ITEM_ENCHANT_RESULT.PERFECT_FAIL, 1, 3, true)]
        [InlineData(ITEM_ENCHANT_RESULT.PERFECT_FAIL, 0, 0, false)]
        public void EnchantResultSetsTheNewLevelAndAnUnguardedGreatFailureBreaksTheItem(ITEM_ENCHANT_RESULT result, byte guard, byte newLevel, bool kept)
        {
            ItemTestWorld.StartLobby();
            ItemTestWorld.ReceiveEquipList(ItemTestWorld.EquipRecord(21, 100001, 1, 3, 0));

            var body = new List<byte>(BitConverter.GetBytes(21UL));
            body.AddRange(new byte[] { 3, newLevel, (byte)result, guard, 0, 0 });
            ItemTestWorld.Receive(WorldMap_SM_Protocol.SM_INVEN_EQUIP_ENCHANT, body.ToArray());

            CommonClass.ItemInfo item = GameItem.instance.GetInventoryItem(21L);
            Assert.Equal(kept, item != null);
            Assert.Same(item, UI_CharManagement.instance.SelectedItem);
            if (kept)
                Assert.Equal(newLevel, item.equip_item.enchant_level);
        }

        [Fact]
        public void ReinforceResultSetsLevelAndExpUsesUpTheMaterialsAndSetsGold()
        {
            ItemTestWorld.StartLobby();
            ItemTestWorld.ReceiveEquipList(ItemTestWorld.EquipRecord(21, 100001, 1, 0, 0),
                ItemTestWorld.EquipRecord(22, 100002, 1, 0, 0), ItemTestWorld.EquipRecord(23, 100002, 1, 0, 0));

            // CSPACKET_INVEN_EQUIP_LEVELUP_RLT: item (8), level (1), exp (4), ten material indexes (8 each), gold (8).
            var body = new List<byte>(BitConverter.GetBytes(21UL));
            body.Add(3);
            body.AddRange(BitConverter.GetBytes(250u));
            foreach (ulong material in new ulong[] { 22, 23, 0, 0, 0, 0, 0, 0, 0, 0 })
                body.AddRange(BitConverter.GetBytes(material));
            body.AddRange(BitConverter.GetBytes(800UL));
            ItemTestWorld.Receive(WorldMap_SM_Protocol.SM_INVEN_EQUIP_LEVELUP, body.ToArray());

            CommonClass.ItemInfo item = GameItem.instance.GetInventoryItem(21L);
            Assert.Equal(3, item.level);
            Assert.Equal(250, item.item_exp);
            Assert.Null(GameItem.instance.GetInventoryItem(22L));
            Assert.Null(GameItem.instance.GetInventoryItem(23L));
            Assert.Equal(800L, NetworkData.UserInfo.instance.GetGoods(WealthType.Gold));
        }

        [Fact]
        public void EnchantRequestIsItemIndexThenFourMaterialIds()
        {
            byte[] bytes = new Request_Inven_Equip_Enchant(WorldMap_CM_Protocol.CM_INVEN_EQUIP_ENCHANT, 21L, new List<int> { 51000001, 51000002 }).PacketEncoder();

            Assert.Equal(32, bytes.Length);
            Assert.Equal(32u, BitConverter.ToUInt32(bytes, 0));
            Assert.Equal((uint)WorldMap_CM_Protocol.CM_INVEN_EQUIP_ENCHANT, BitConverter.ToUInt32(bytes, 4));
            Assert.Equal(21UL, BitConverter.ToUInt64(bytes, 8));
            Assert.Equal(new uint[] { 51000001, 51000002, 0, 0 },
                new[] { BitConverter.ToUInt32(bytes, 16), BitConverter.ToUInt32(bytes, 20), BitConverter.ToUInt32(bytes, 24), BitConverter.ToUInt32(bytes, 28) });
        }
    }
}
