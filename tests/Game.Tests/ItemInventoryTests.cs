using MMO;
using Xunit;

namespace Game.Tests
{
    /// <summary>The bag the item tests rest on, from the start: what the server pushes after the lobby entry reaches the item store.</summary>
    public class ItemInventoryTests
    {
        // The warrior's equipment rows of BaseInfo_Item (its job column; the hat a costume, its id between 100000 and 999999), five of each stacked item, none worn.
        [Fact]
        public void TheLobbyEntryFillsTheBagWithTheClassesItems()
        {
            using (Player p = Player.ToLobby("18101", "Bagger"))
            {
                Assert.True(p.Until(() => GameItem.instance != null && GameItem.instance.GetInventoryItem((long)GameServer.Items.BagOf(GameServer.State.HeroByName("Bagger")).Equips[0].Id) != null));
                GameServer.Bag bag = GameServer.Items.BagOf(GameServer.State.HeroByName("Bagger"));
                Assert.All(bag.Equips, e => Assert.False(GameItem.instance.GetInventoryItem((long)e.Id).isEquip));
                Assert.Equal(new uint[] { 11000001, 11000002, 11000003, 11000004, 100003, 11000006, 11000007 }, bag.Equips.ConvertAll(e => e.ItemId));
                Assert.Equal(5, GameItem.instance.GetItemCount(ProductType.MaterialItem, 51000001));
            }
        }

        // The status tab's reset: the stat window's stats (base and spent) of an unspent hero are the class's base, so the reset button
        // is dimmed and a touch offers nothing; a point spent offers it at LevelUpInfo_Character's 1,000 gold.
        [Fact]
        public void AResetIsOfferedOnlyOnceAStatPointIsSpent()
        {
            using (Player p = Player.ToLobby("18104", "Resetter"))
            {
                const string Main = "SupportManager/InventoryManager(Clone)/Body/Panel_Status/MainStatus";
                const string Reset = Main + "/RemainPoint/Btn_RemainPoint";
                const string Cost = "UI_Common/Popup_TwoButton_Cost";
                p.Do("click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_Armor", "wait 20", "click SupportManager/InventoryManager(Clone)/Body/Panel_Inven/Btn_Status", "wait 3");
                Assert.True(p.Active(Reset + "/img_dimmed"));
                p.Do("click " + Reset, "wait 5");
                Assert.False(p.Active(Cost));

                p.Do("press " + Main + "/btn_plus_Str", "release " + Main + "/btn_plus_Str", "click " + Main + "/Btn_ReinforceStatus");
                Assert.True(p.Until(() => !p.Active(Reset + "/img_dimmed")));
                Assert.Contains("LabelCost \"1,000\"", p.Do("click " + Reset, "wait 5", "show " + Cost));
            }
        }

        // After a wear, the top menu's Back closes the bag: its body (UI_CharManagement.UIBody) is hidden, and the stick walks the hero
        // (its moves reach the server).
        [Fact]
        public void BackAfterAWearHidesTheBagAndTheHeroWalks()
        {
            using (Player p = Player.ToLobby("18105", "Closer"))
            {
                const string Body = "SupportManager/InventoryManager(Clone)/Body";
                Assert.True(p.Until(() => GameItem.instance != null && GameItem.instance.GetInventoryAllItemCount() > 0));
                p.Do("click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_Armor", "wait 20", "click " + Body + "/Panel_Inven/Scroll View/ItemSlot(Clone)", "wait 2",
                    "click " + Body + "/Popup_Select/Group_ItemInfo/Frame/BottomBtnGroup/Btn_Equip");
                Assert.True(p.Until(() => !p.Active(Body + "/Popup_Select/Group_ItemInfo")));

                p.Do("click " + Body + "/Panel_TopMenu/BackGroup/Btn_Back", "wait 5");
                Assert.False(p.Active(Body));
                float x;
                lock (GameServer.Server.Gate)
                    x = GameServer.State.HeroByName("Closer").X;
                p.Do("stick 1 0 40", "wait 40");
                Assert.True(p.Until(() => { lock (GameServer.Server.Gate) return GameServer.State.HeroByName("Closer").X > x + 1f; }));
            }
        }
    }
}
