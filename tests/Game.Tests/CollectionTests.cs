using Xunit;

namespace Game.Tests
{
    /// <summary>The monster collection book, from the start against the stand-in server.</summary>
    public class CollectionTests
    {
        [Fact]
        public void TheBookRegistersAMonstersPagesLevelsItUpAndGivesItsAreasReward()
        {
            using Player p = Player.ToLobby("8219", "Pager");
            const string Book = "SupportManager/UI_CollectionBook(Clone)";
            const string Wolf = Book + "/Monster/ScrollView/Grid/0";
            p.Do("click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20");
            // The pages held (MaterialItem's link to their Journal_Stat row) mark the menu's collection slot with its red dot.
            Assert.True(p.Active("UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_6/spt_dirty"));
            p.Do("click UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_6/btn_icon", "wait 40");
            // The first area's first sub-area opens with its monsters (the server's book info): the wolf, no page in yet.
            string wolf = p.Do("show " + Wolf);
            Assert.Contains("txt_Name \"Wolf (Wolf page)\"", wolf);
            Assert.Contains("txt_Value \"0/3\"", wolf);

            // Its button registers the pages held (the bag's five), then, the level's three in, levels it up to its last level.
            p.Do("click " + Wolf + "/btn_LevelUp", "wait 30");
            Assert.Contains("txt_Value \"5/3\"", p.Do("show " + Wolf));
            Assert.False(p.Active(Book + "/Area/ScrollView/Table/0/img_Dot"));
            p.Do("click " + Wolf + "/btn_LevelUp", "wait 30");
            Assert.Contains("txt_Level \"MAX\"", p.Do("show " + Wolf));

            // Every monster of the sub-area past level 1: its reward (Zone_Reward: 1,000 gold) is claimed.
            Assert.Contains("ValueLabel \"1/1\"", p.Do("show " + Book + "/MainGift"));
            long gold = NetworkData.UserInfo.instance.GetGoods(WealthType.Gold);
            p.Do("click " + Book + "/MainGift/btn_Gift");
            Assert.True(p.Until(() => NetworkData.UserInfo.instance.GetGoods(WealthType.Gold) == gold + 1000));
            // Claimed again: the server's refusal in its text.
            p.Do("click " + Book + "/MainGift/btn_Gift");
            Assert.True(p.Until(() => p.Do("show UI_Common/Tooltip").Contains("You have received this reward already.")));

            // A wolf's page picked up in the field marks the menu's collection slot again.
            p.Do("click " + Book + "/Top/btn_Close", "wait 10", "click LobbyUI/Btn_GoToField");
            Assert.True(p.Until(() => p.Scene == "Level_Field_A" && WorldMap_FieldManager.instance.GetLocalPlayerController() != null, 20000));
            const string Attack = "click UI_WorldMap/UI/Common/Bottom_Right/UI_Buttons/Btn_ATTACK";
            p.Do("wait 30", Attack, "wait 40", Attack, "wait 60", "click UI_WorldMap/UI/Common/Top_Right/btn_Menu", "wait 20");
            Assert.True(p.Until(() => p.Active("UI_WorldMap/UI/UI_MainCategory/Right/Step_Top/Frame/Slot/0/Top_6/spt_dirty")));
        }
    }
}
