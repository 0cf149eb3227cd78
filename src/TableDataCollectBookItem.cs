/// <summary>
/// Holds one collection-book category row. Column 0 keys it, columns 1 to 3 give category, depth
/// and name, and columns 4 to 6 give a starting item index and a grade range. Parse fills the
/// properties from those positions and returns the instance.
/// </summary>
public class TableDataCollectBookItem : ITableData
{
    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public int category { get; set; }
    public int categoryDepth { get; set; }
    public string categoryName { get; set; }

    public int startItemIdx { get; set; }
    public int gradeMin { get; set; }
    public int gradeMax { get; set; }

    private enum COLUMN
    {
        INDEX = 0,
        CATEGORY = 1,
        CATEGORY_DEPTH = 2,
        CATEGORY_NAME=3,
        START_ITEM_IDX = 4,
        GRADE_MIN = 5,
        /// <summary>
        /// GARDE_MAX is the grade maximum column, 6, and it feeds gradeMax.
        /// </summary>
        GARDE_MAX = 6,
    }

    public override ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);

        category = TableParserUtility.GetInt(node, (int)COLUMN.CATEGORY);
        categoryDepth = TableParserUtility.GetInt(node, (int)COLUMN.CATEGORY_DEPTH);
        categoryName = TableParserUtility.GetString(node, (int)COLUMN.CATEGORY_NAME);

        startItemIdx = TableParserUtility.GetInt(node, (int)COLUMN.START_ITEM_IDX);
        // gradeMin and gradeMax are stored as read, with no check that the minimum is at most the
        // maximum.
        gradeMin = TableParserUtility.GetInt(node, (int)COLUMN.GRADE_MIN);
        gradeMax = TableParserUtility.GetInt(node, (int)COLUMN.GARDE_MAX);

        return this;
    }

    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }
}
