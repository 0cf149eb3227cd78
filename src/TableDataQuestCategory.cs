/*
 * Describes one quest category row: its ids, UI depth, localized name key, group ordering indexes
 * and a visibility flag. Parse(string[]) fills these from the COLUMN positions and returns the
 * same instance; the XmlNode overload changes nothing.
 */
using System.Xml;

public class TableDataQuestCategory : ITableData
{
    public int group_down;

    public int group_upper;

    public int depthUI;

    public string localize_name;

    public int group_idx;

    public int group_sub_idx;

    public bool visible;

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }
    public override ITableData Parse(string[] node)
    {
        this.reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
        this.reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);

        // group_down comes from the CATEGORYID column (1), and group_upper comes from GROUP_ID
        // (2).
        this.group_down = TableParserUtility.GetInt(node, (int)COLUMN.CATEGORYID);
        this.group_upper = TableParserUtility.GetInt(node, (int)COLUMN.GROUP_ID);
        this.depthUI = TableParserUtility.GetInt(node, (int)COLUMN.DEPTH);
        this.localize_name = TableParserUtility.GetString(node, (int)COLUMN.LOCALIZE_NAME);
        this.group_idx = TableParserUtility.GetInt(node, (int)COLUMN.GROUP_IDX);
        this.group_sub_idx = TableParserUtility.GetInt(node, (int)COLUMN.GROUP_SUB_IDX);
        // visible is true only when the cell reads exactly 1; 0, 2 or any other value gives false.
        this.visible = (TableParserUtility.GetInt(node, (int)COLUMN.VISIBLE) == 1) ? true : false;

        return this;
    }
    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }

    private enum COLUMN
    {
        // 인덱스
        INDEX = 0,
        CATEGORYID,
        GROUP_ID,
        DEPTH,
        LOCALIZE_NAME,
        GROUP_IDX,
        GROUP_SUB_IDX,
        VISIBLE,
    }
}
