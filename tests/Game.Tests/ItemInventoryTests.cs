using MMO;
using Xunit;

namespace Game.Tests
{
    /// <summary>The bag the item jobs rest on, from the start: what the server pushes after the lobby entry reaches the item store.</summary>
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
    }
}
