using MMO;
using Xunit;

namespace Game.Tests
{
    /// <summary>The smithy jobs from the start against the stand-in server: reinforce, combine, refine, disassembly, crafting, gacha boxes.</summary>
    public class SmithyTests
    {
        const string Inventory = "InventoryManager(Clone)";
        const string Popup = Inventory + "/Popup_Select/Group_ItemInfo/Frame/BottomBtnGroup/";

        /// <summary>A new player in the lobby with the first items, the bag opened from the main menu's Equipment entry.</summary>
        static Player ToBag(string userId, string heroName)
        {
            Player p = Player.ToLobby(userId, heroName);
            Assert.True(p.Until(() => GameItem.instance != null && GameItem.instance.GetInventoryAllItemCount() > 0));
            p.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20", "click UI_WorldMap/UI/UI_MainCategory/Left/Step_Top/Frame/Slot/0/Top_181/btn_icon", "wait 20");
            return p;
        }

        static GameServer.Bag BagOf(string heroName) => GameServer.Items.BagOf(GameServer.State.HeroByName(heroName));

        // Job 32: the bag's weapon disassembled from its popup (the two-button popup confirms; BaseInfo_Item gives two ore) goes to the restore box; the bag shows the ore.
        // Buying it back (UI_PopupRestore) is offered only by the smithy NPC's menu, which a player reaches by walking into its trigger: the engine stand-in has no physics.
        [Fact]
        public void DisassembleAWeapon()
        {
            using (Player p = ToBag("18332", "Forge32"))
            {
                p.Do("wait 3", "click " + Inventory + "/Panel_Inven/Scroll View/ItemSlot(Clone)", "wait 2", "click " + Popup + "Btn_DisassembleItem", "wait 3",
                    "click UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/ButtonOne");
                GameServer.Hero hero = GameServer.State.HeroByName("Forge32");
                Assert.True(p.Until(() => hero.Part<GameServer.RestoreBox>().Items.Count == 1));
                Assert.True(p.Until(() => GameItem.instance.GetInventoryItem((long)hero.Part<GameServer.RestoreBox>().Items[0].Id) == null));
                Assert.DoesNotContain("ItemSlot", p.Do("wait 3", "click " + Inventory + "/Panel_Inven/Tabs/Tab_Weapon", "wait 3", "show " + Inventory + "/Panel_Inven/Scroll View"));
                Assert.Matches(@"icon_ore[^(]*LB_Count ""7""",
                    p.Do("click " + Inventory + "/Panel_Inven/Tabs/Tab_Etc", "wait 3", "show " + Inventory + "/Panel_Inven/Scroll View"));
                Assert.Equal(7, BagOf("Forge32").Count(51000002));
            }
        }
    }
}
