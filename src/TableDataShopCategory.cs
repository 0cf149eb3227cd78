/// <summary>
/// Reads one category row of ten cells, columns 0 to 9 in field order, and returns itself. Column 0
/// feeds both reference_code as text and reference_id as a number.
/// </summary>
public class TableDataShopCategory : ITableData
{
    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public string category_name;
    public int order;
    public string btn_image;
    public string btn_icon;
    public int category_id;
    public int goods_id;
    public int on_off;
    public int wealth_id;
    public int display_type;
    
    public override ITableData Parse(string[] node)
    {
        reference_code = TableParserUtility.GetString(node, 0);
        reference_id = TableParserUtility.GetInt(node, 0);
        category_name = TableParserUtility.GetString(node, 1);
        order = TableParserUtility.GetInt(node, 2);
        btn_image = TableParserUtility.GetString(node, 3);
        btn_icon = TableParserUtility.GetString(node, 4);
        // category_id has its own column (5), separate from the row key in column 0, so the two
        // values can differ.
        category_id = TableParserUtility.GetInt(node, 5);
        goods_id = TableParserUtility.GetInt(node, 6);
        on_off = TableParserUtility.GetInt(node, 7);
        wealth_id = TableParserUtility.GetInt(node, 8);
        display_type = TableParserUtility.GetInt(node, 9);

        return this;
    }
}
