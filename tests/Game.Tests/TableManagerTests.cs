using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Table data: TableManager reads the CSV tables through the asset manager and Resources.</summary>
    public class TableManagerTests : ItemDataTest
    {
        [Fact]
        public void ItemTableRowsAreParsedAndIndexedByIdAndCode()
        {
            TableTestData.StartWorld();

            TableParser<TableDataBaseItem> items = TableManager.instance.tableBaseItemInfo;

            TableDataBaseItem sword = items.GetData(100001);
            Assert.NotNull(sword);
            Assert.Same(sword, items.GetData("100001"));
            Assert.Equal("Short Sword", sword.name_eng);
            Assert.Equal(1, sword.item_category);
            Assert.Equal(3, sword.grade);
            Assert.Equal(500, sword.price);
            Assert.Equal("icon_sword", sword.spriteName);
            // A grade below 1 is read as 1.
            Assert.Equal(1, items.GetData(100002).grade);
        }

        [Fact]
        public void RepeatedIdKeepsTheFirstRowButStaysInTheIndexedList()
        {
            TableTestData.StartWorld();

            TableParser<TableDataBaseItem> items = TableManager.instance.tableBaseItemInfo;

            Assert.Equal(2, items.GetCount());
            Assert.Equal("Short Sword", items.GetData(100001).name_eng);
            Assert.Equal("Repeated Sword", items.GetDataByIndex(2).name_eng);
            Assert.Null(items.GetDataByIndex(3));
        }

        [Fact]
        public void MissingTableLeavesAnEmptyTableAndTheOthersLoad()
        {
            TableTestData.StartWorld();

            TableManager tables = TableManager.instance;

            Assert.Equal(0, tables.tableDataOrbInfo.GetCount());
            Assert.Null(tables.tableDataOrbInfo.GetData(1));
            Assert.Equal(2, tables.tableBaseItemInfo.GetCount());
        }

        [Fact]
        public void LocalizedTextComesFromTheNationTableWithCaretsAsCommas()
        {
            TableTestData.StartWorld();

            Assert.Equal("Sold, gold added", CommonMethod.GetLocalText("IDS_Item_Sold"));
            Assert.Equal("Sold^ gold added", CommonMethod.GetLocalText(7001));
            Assert.Equal(string.Empty, CommonMethod.GetLocalText("IDS_Not_There"));
        }
    }
}
