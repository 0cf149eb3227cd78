/// <summary>
/// Holds one notice row read from a delimited table row: a notice level, icon and description, a
/// shop category to move to, and an item on-flag with its name, icon and description.
/// Parse(string[]) fills every field from the fixed column position given by COLUMN and returns the
/// same instance. The XmlNode overload reads nothing and returns the object unchanged.
/// </summary>
public class TableDataProductNotice : ITableData
{
    public int noticeLevel;

    public string noticeIcon;

    public string noticeDesc;

    public int moveShopCategory;


    public int itemOn;

    public string itemName;

    public string itemIcon;

    public string itemDesc;

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }
    public override ITableData Parse(string[] node)
    {
        // Column 0 feeds both keys: reference_code gets the cell as text, and reference_id gets
        // the same cell read as an integer.
        this.reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID_CODE);
        this.reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID_CODE);

        this.noticeLevel         = TableParserUtility.GetInt(node, (int)COLUMN.NOTICE_LEVEL);
        this.noticeIcon       = TableParserUtility.GetString(node, (int)COLUMN.NOTICE_ICON);
        this.noticeDesc       = TableParserUtility.GetString(node, (int)COLUMN.NOTICE_DESC);
        this.moveShopCategory        = TableParserUtility.GetInt(node, (int)COLUMN.MOVE_SHOP_CATEGORY);



        this.itemOn         = TableParserUtility.GetInt(node, (int)COLUMN.ITEM_ON);
        this.itemName       = TableParserUtility.GetString(node, (int)COLUMN.ITEM_NAME);
        this.itemIcon    = TableParserUtility.GetString(node, (int)COLUMN.ITEM_ICON);
        this.itemDesc    = TableParserUtility.GetString(node, (int)COLUMN.ITEM_DESC);

        return this;
    }
    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }

    private enum COLUMN
    {
        ID_CODE = 0,

        NOTICE_LEVEL,
        NOTICE_ICON,
        NOTICE_DESC,
        MOVE_SHOP_CATEGORY,

        ITEM_ON,
        ITEM_NAME,
        ITEM_ICON,
        ITEM_DESC,

        COLUMN_MAX
    }
}
