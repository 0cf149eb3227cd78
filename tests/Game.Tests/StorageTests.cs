using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The account storage, from the lobby: the hero walks with the stick into the storage keeper's trigger
    /// (MMO_NPC 90004), whose service button opens the storage; gold and a sword are kept and taken back and a storage
    /// slot is bought; the server keeps the goods.
    /// </summary>
    public class StorageTests
    {
        const string Button = "UI_Common/UI_CommonAnyButtons/SmithyButton";
        const string W = "SupportManager/UI_Storage(Clone)/";
        const string Count = W + "CountPopup/Frame/";

        [Fact]
        public void TheStorageKeepsAndGivesBackGoldAndAnItemAndSellsASlot()
        {
            using Player p = Player.ToLobby("7801", "Storer");
            GameServer.Hero me = GameServer.State.HeroByName("Storer");
            GameServer.Storage st = GameServer.State.SessionOf(me).Account.Part<GameServer.Storage>();
            p.Do("wait 10", "stick 1 0 40", "wait 20");
            // Inside the keeper's trigger the NPC's service button turns to the storage's (its icon, btn_action_09).
            Assert.True(p.Until(() => p.Do("show " + Button).Contains("btn_action_09")));
            p.Do("click " + Button);
            Assert.True(p.Until(() => p.Active(W + "Panel_Storage")));

            long gold = me.Goods.GetValueOrDefault(50000001);
            p.Do("click " + W + "Panel_Inven/Btn_GoldDeposit", "wait 2", "click " + Count + "Btn_Max", "wait 2", "click " + Count + "Btn_Confirm");
            Assert.True(p.Until(() => p.Do("show " + W + "Panel_Storage/LB_Gold").Contains(gold.ToString("N0"))));
            Assert.Equal(gold, st.Gold);
            Assert.Equal(0, me.Goods.GetValueOrDefault(50000001));
            Assert.Contains("LB_Gold \"0\"", p.Do("show " + W + "Top"));
            p.Do("click " + W + "Panel_Storage/Btn_GoldWithdrawal", "wait 2", "click " + Count + "Btn_Max", "wait 2", "click " + Count + "Btn_Confirm");
            Assert.True(p.Until(() => p.Do("show " + W + "Panel_Storage/LB_Gold").Contains("\"0\"")));
            Assert.Equal(gold, me.Goods.GetValueOrDefault(50000001));
            // Min keeps one gold, not a hundredth of it all.
            p.Do("click " + W + "Panel_Inven/Btn_GoldDeposit", "wait 2", "click " + Count + "Btn_Min", "wait 2", "click " + Count + "Btn_Confirm");
            Assert.True(p.Until(() => st.Gold == 1));
            Assert.Equal(gold - 1, me.Goods.GetValueOrDefault(50000001));

            // The sword: kept from the bag's list, given back from the storage's.
            p.Do("click " + W + "Panel_Inven/Scroll View/ItemObjectSlot_Big(Clone)");
            Assert.True(p.Until(() => p.Active(W + "Panel_Storage/Scroll View/ItemObjectSlot_Big(Clone)") && st.Equips.Count == 1));
            Assert.False(p.Active(W + "Panel_Inven/Scroll View/ItemObjectSlot_Big(Clone)"));
            p.Do("click " + W + "Panel_Storage/Scroll View/ItemObjectSlot_Big(Clone)");
            Assert.True(p.Until(() => p.Active(W + "Panel_Inven/Scroll View/ItemObjectSlot_Big(Clone)") && st.Equips.Count == 0));

            // A storage slot, for the table's crystals.
            long crystals = me.Goods.GetValueOrDefault(50000002);
            p.Do("click " + W + "Panel_Storage/Btn_Extend", "wait 2", "click " + W + "Panel_BuyInvenBag/Group_BuyInvenBag/Frame/BuyButton", "wait 5", "click UI_Common/Popup_TitleOneButton/Frame/SpriteFrame/ButtonOK");
            Assert.True(p.Until(() => p.Do("show " + W + "Panel_Storage/LB_Count").Contains("0/21")));
            Assert.Equal(21, st.Slots);
            Assert.Equal(crystals - 10, me.Goods.GetValueOrDefault(50000002));
        }

        // The sword worn (the bag's auto-equip) stays in the storage's bag list; touched, its keep is refused with the game's tooltip.
        [Fact]
        public void AWornSwordIsNotKept()
        {
            using Player p = Player.ToLobby("7803", "Wearer");
            GameServer.Bag bag = GameServer.Items.BagOf(GameServer.State.HeroByName("Wearer"));
            GameServer.Storage st = GameServer.State.SessionOf(GameServer.State.HeroByName("Wearer")).Account.Part<GameServer.Storage>();
            p.Do("wait 10", "click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_Armor", "wait 10",
                "click SupportManager/InventoryManager(Clone)/Body/Panel_Inven/Group_Btn_Equip/Btn_AutoEquip");
            Assert.True(p.Until(() => GameItem.instance.GetQuickEquipList(1).FindAll(i => i != null).Count == 4));
            p.Do("click SupportManager/InventoryManager(Clone)/Body/Panel_TopMenu/BackGroup/Btn_Back", "wait 5", "stick 1 0 40", "wait 20");
            Assert.True(p.Until(() => p.Do("show " + Button).Contains("btn_action_09")));
            p.Do("click " + Button);
            Assert.True(p.Until(() => p.Active(W + "Panel_Inven/Scroll View/ItemObjectSlot_Big(Clone)")));
            p.Do("click " + W + "Panel_Inven/Scroll View/ItemObjectSlot_Big(Clone)");
            Assert.True(p.Until(() => p.Do("show UI_Common/Tooltip").Contains("LabelContent \"A worn item cannot be kept.\"")));
            Assert.Empty(st.Equips);
            Assert.Equal(4, bag.Equips.FindAll(e => e.Set == 1).Count);
        }

        // The smith's button (MMO_NPC 90005, west of the start) first, then the storage keeper's: the NPC's picture of the
        // second is read from the first's atlas (UI/prefab/Conversation_npc_01), and the storage opens.
        [Fact]
        public void TheStorageKeepersButtonOpensTheStorageAfterTheSmithsButton()
        {
            using Player p = Player.ToLobby("7802", "Visitor");
            p.Do("wait 10", "stick -1 0 30", "wait 20");
            Assert.True(p.Until(() => p.Do("show " + Button).Contains("btn_action_02")));
            p.Do("click " + Button);
            Assert.True(p.Until(() => p.Do("show UI_Common/Popup_TitleTwoButton").Contains("Label \"Make\"")));
            p.Do("click UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/ButtonClose", "wait 5", "stick 1 0 70", "wait 50");
            Assert.True(p.Until(() => p.Do("show " + Button).Contains("btn_action_09")));
            Assert.Contains("SpriteNPC sprite=quest_npc_05", p.Do("show UI_Common/UI_CommonAnyButtons"));
            p.Do("click " + Button);
            Assert.True(p.Until(() => p.Active(W + "Panel_Storage")));
        }
    }
}
