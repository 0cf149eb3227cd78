
/// <summary>
/// Holds one row of the rank result table: a result type, the rank tier type and condition it
/// applies to, a reset day, an item reward, gold, green ruby and red ruby amounts, and a
/// description. Parse reads them from consecutive columns starting at 0.
/// </summary>
public class TableDataResultRank : ITableData
{
    /// <summary>
    /// ID and ID_CODE share the value 0, so RESULT_TYPE follows at 1 and DESC at 11. MAX is 12,
    /// equal to the column count, and is not read.
    /// </summary>
    private enum COLUMN
    {
        ID,
        ID_CODE = 0,
        RESULT_TYPE,
        RANK_TIER_TYPE,
        RESULT_CONDITION,
        RESET_DAY,
        RESULT_ITEM_TYPE,
        RESULT_ITEM_ID,
        RESULT_ITEM_VALUE,
        RESULT_GOLD_VALUE,
        RESULT_GREEN_RUBY_VALUE,
        RESULT_RED_RUBY_VALUE,
        DESC,
        MAX
    };

    public TableDataResultRank()
    {

    }

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public int id { get; set; }
    public int resultType { get; set; }
    public int rankTierType { get; set; }
    public int resultCondition { get; set; }
    public int resetDay { get; set; }
    public int resultItemType { get; set; }
    public int resultItemId { get; set; }
    public int resultItemValue { get; set; }
    public int resultGoldValue { get; set; }
    public int resultGreenRubyValue { get; set; }
    public int resultRedRubyValue { get; set; }
    public string desc { get; set; }

    public override ITableData Parse(string[] node)
    {
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID_CODE);
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID_CODE);
        // reference_code, reference_id and id all come from column 0, so they always agree.
        id = TableParserUtility.GetInt(node, (int)COLUMN.ID_CODE);
        resultType = TableParserUtility.GetInt(node, (int)COLUMN.RESULT_TYPE);
        rankTierType = TableParserUtility.GetInt(node, (int)COLUMN.RANK_TIER_TYPE);
        resultCondition = TableParserUtility.GetInt(node, (int)COLUMN.RESULT_CONDITION);
        resetDay = TableParserUtility.GetInt(node, (int)COLUMN.RESET_DAY);
        resultItemType = TableParserUtility.GetInt(node, (int)COLUMN.RESULT_ITEM_TYPE);
        resultItemId = TableParserUtility.GetInt(node, (int)COLUMN.RESULT_ITEM_ID);
        resultItemValue = TableParserUtility.GetInt(node, (int)COLUMN.RESULT_ITEM_VALUE);
        resultGoldValue = TableParserUtility.GetInt(node, (int)COLUMN.RESULT_GOLD_VALUE);
        resultGreenRubyValue = TableParserUtility.GetInt(node, (int)COLUMN.RESULT_GREEN_RUBY_VALUE);
        resultRedRubyValue = TableParserUtility.GetInt(node, (int)COLUMN.RESULT_RED_RUBY_VALUE);
        desc = TableParserUtility.GetString(node, (int)COLUMN.DESC);

        return this;
    }

    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }
}
