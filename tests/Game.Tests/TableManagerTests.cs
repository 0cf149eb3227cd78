using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The tables as the game's start reads them from data/ (TableManager through the asset manager and
    /// Resources): rows by id and by code, a grade below 1 read as 1, a table data/ lacks stays empty, and the
    /// localize table's texts turn carets into commas where asked by key.
    /// </summary>
    public class TableManagerTests
    {
        [Fact]
        public void TheStartReadsTheTablesOfDataIntoRowsByIdAndCodeAndTheirTexts()
        {
            using Player p = Player.Launch("8301");
            Assert.True(p.Until(() => p.Scene == "Login"));
            TableManager tables = TableManager.instance;

            TableDataBaseItem sword = tables.tableBaseItemInfo.GetData(100001);
            Assert.Same(sword, tables.tableBaseItemInfo.GetData("100001"));
            Assert.Equal(("Short Sword", 1, 3, 500, "icon_sword"), (sword.name_eng, sword.item_category, sword.grade, sword.price, sword.spriteName));
            Assert.Equal(1, tables.tableBaseItemInfo.GetData(100002).grade);

            Assert.Equal(0, tables.tableDataGadgetStatus.GetCount());
            Assert.Null(tables.tableDataGadgetStatus.GetData(1));

            Assert.Equal("Sold, gold added", CommonMethod.GetLocalText("IDS_Item_Sold"));
            Assert.Equal("Sold^ gold added", CommonMethod.GetLocalText(7001));
            Assert.Equal(string.Empty, CommonMethod.GetLocalText("IDS_Not_There"));
        }

        // A region's scene row is found by its scene's name; the scene of another region finds none.
        [Fact]
        public void ARegionsSceneRowIsFoundByItsNameAndNoneForAnotherRegionsScene()
        {
            using Player p = Player.Launch("8302");
            Assert.True(p.Until(() => p.Scene == "Login"));
            Assert.Equal(2002, WorldMap_Area.GetFieldAreaSceneInfo(502, "Level_Field_A").reference_id);
            Assert.Null(WorldMap_Area.GetFieldAreaSceneInfo(502, "Level_ComLobby_A"));
        }
    }
}
