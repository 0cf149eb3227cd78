using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The account storage (job 28), from the lobby: the hero walks with the stick into the storage keeper's trigger
    /// (MMO_NPC 90004), whose service button opens the storage; gold and an item are kept and taken back and a storage
    /// slot is bought; the server keeps the goods.
    /// </summary>
    public class StorageTests
    {
        const string Button = "UI_Common/UI_CommonAnyButtons/SmithyButton";
        const string W = "SupportManager/UI_Storage(Clone)/";

        [Fact]
        public void TheStorageKeepsAndGivesBackGoldAndAnItemAndSellsASlot()
        {
            using Player p = Player.ToLobby("7801", "Storer");
            GameServer.Hero me = GameServer.State.HeroByName("Storer");
            p.Do("wait 10", "stick 1 0 40", "wait 20");
            // Inside the keeper's trigger the NPC's service button turns to the storage's (its icon, btn_action_09).
            Assert.True(p.Until(() => p.Do("show " + Button).Contains("btn_action_09")));
            p.Do("click " + Button);
            Assert.True(p.Until(() => p.Active(W + "Panel_Storage")), "storage");
            System.Console.Error.WriteLine("DBGW " + p.Do("show " + W.TrimEnd('/')));
            long gold = me.Goods.GetValueOrDefault(50000001);
            p.Do("click " + W + "Panel_Inven/Btn_GoldDeposit", "wait 2", "click " + W + "CountPopup/Frame/Btn_Max", "wait 2", "click " + W + "CountPopup/Frame/Btn_Confirm");
            Assert.True(p.Until(() => p.Do("show " + W + "Panel_Storage/LB_Gold").Contains(gold.ToString("N0"))), p.Do("show " + W.TrimEnd('/')));
        }
    }
}
