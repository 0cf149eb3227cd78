/// <summary>
/// Holds one row of the random option table: an id, a base value range and a cost, read from fixed
/// column positions.
/// </summary>
public class TableDataRandomOption : ITableData
{
    public int basevalue_min;
    public int basevalue_max;
    public int add_randoption_cost;

    public TableDataRandomOption()
    {

    }

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public override ITableData Parse(string[] node)
    {
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID_CODE);
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID_CODE);
        basevalue_min = TableParserUtility.GetInt(node, (int)COLUMN.BASEVALUE_MIN);
        basevalue_max = TableParserUtility.GetInt(node, (int)COLUMN.BASEVALUE_MAX);
        add_randoption_cost = TableParserUtility.GetInt(node, (int)COLUMN.ADD_RANDOPTION_COST);

        return this;
    }

    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }

    /// <summary>
    /// Column 3 is skipped, so ADD_RANDOPTION_COST is pinned to 4 and COLUMN_MAX to 5. Inserting a
    /// column before it means updating both values.
    /// </summary>
    enum COLUMN
    {
        ID_CODE = 0,
        BASEVALUE_MIN = 1,
        BASEVALUE_MAX = 2,
        ADD_RANDOPTION_COST = 4,
        COLUMN_MAX = 5,
    }
}
