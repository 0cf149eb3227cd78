/*
 * Describes one period quest row: period and quest type, icon, localize keys for title and
 * description, title color, a scene name, an active day value, five condition values and three
 * rewards. Parse(string[]) reads each field from its COLUMN position and returns the same
 * instance. Every field is read as int except the two localize keys and the scene name. The
 * XmlNode overload reads nothing and returns the object unchanged.
 */
using System.Xml;

public class TableDataQuestPeriod : ITableData
{
    public int questID;

    public int periodType;

    public int iconID;

    public int questType;

    public string localize_title;

    public string localize_description;

    public int title_color;

    public string sceneName;

    public int activeday;

    public int exception_condition;

    public int item_condition;

    public int count_condition;

    public int condition_1;

    public int condition_2;

    public int reward1_type;

    public int reward1_id;

    public int reward1_conunt;

    public int reward1_iconid;

    public int reward2_type;

    public int reward2_id;

    public int reward2_conunt;

    public int reward2_iconid;

    public int reward3_type;

    public int reward3_id;

    public int reward3_conunt;

    public int reward3_iconid;

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }
    public override ITableData Parse(string[] node)
    {
        // Column 0 is read as reference_id, as reference_code text, and again as questID, so the
        // key and questID share one cell.
        this.reference_id = TableParserUtility.GetInt(node, (int)COLUMN.QUESTID);
        this.reference_code = TableParserUtility.GetString(node, (int)COLUMN.QUESTID);

        this.questID = TableParserUtility.GetInt(node, (int)COLUMN.QUESTID);
        this.periodType = TableParserUtility.GetInt(node, (int)COLUMN.PERIODTYPE);
        this.iconID = TableParserUtility.GetInt(node, (int)COLUMN.ICONID);
        this.questType = TableParserUtility.GetInt(node, (int)COLUMN.QUESTTYPE);
        this.localize_title = TableParserUtility.GetString(node, (int)COLUMN.LOCALIZE_TITLE);
        this.localize_description = TableParserUtility.GetString(node, (int)COLUMN.LOCALIZE_DESCRIPTION);
        // title_color is read from COLOR_TITLE at position 6.
        this.title_color = TableParserUtility.GetInt(node, (int)COLUMN.COLOR_TITLE);
        // sceneName (7) and activeday (8) sit between the title color and the condition columns.
        this.sceneName = TableParserUtility.GetString(node, (int)COLUMN.SCENENAME);
        this.activeday = TableParserUtility.GetInt(node, (int)COLUMN.ACTIVEDAY);
        // Conditions run from column 9 to 13 in the order exception, item, count, condition_1 and
        // condition_2.
        this.exception_condition = TableParserUtility.GetInt(node, (int)COLUMN.EXCEPTION_CONDITION);
        this.item_condition = TableParserUtility.GetInt(node, (int)COLUMN.ITEM_CONDITION);
        this.count_condition = TableParserUtility.GetInt(node, (int)COLUMN.COUNT_CONDITION);
        this.condition_1 = TableParserUtility.GetInt(node, (int)COLUMN.CONDITION_1);
        this.condition_2 = TableParserUtility.GetInt(node, (int)COLUMN.CONDITION_2);
        // Each reward takes four consecutive columns: type, id, count and icon id. Reward N starts
        // at 14 + 4 × (N − 1), which gives 14, 18 and 22.
        this.reward1_type = TableParserUtility.GetInt(node, (int)COLUMN.REWARD1_PRODUCTTABLE_TYPE);
        this.reward1_id = TableParserUtility.GetInt(node, (int)COLUMN.REWARD1_PRODUCTTABLE_ID);
        this.reward1_conunt = TableParserUtility.GetInt(node, (int)COLUMN.REWARD1_COUNT);
        this.reward1_iconid = TableParserUtility.GetInt(node, (int)COLUMN.REWARD1_ICONID);
        this.reward2_type = TableParserUtility.GetInt(node, (int)COLUMN.REWARD2_PRODUCTTABLE_TYPE);
        this.reward2_id = TableParserUtility.GetInt(node, (int)COLUMN.REWARD2_PRODUCTTABLE_ID);
        this.reward2_conunt = TableParserUtility.GetInt(node, (int)COLUMN.REWARD2_COUNT);
        this.reward2_iconid = TableParserUtility.GetInt(node, (int)COLUMN.REWARD2_ICONID);
        this.reward3_type = TableParserUtility.GetInt(node, (int)COLUMN.REWARD3_PRODUCTTABLE_TYPE);
        this.reward3_id = TableParserUtility.GetInt(node, (int)COLUMN.REWARD3_PRODUCTTABLE_ID);
        this.reward3_conunt = TableParserUtility.GetInt(node, (int)COLUMN.REWARD3_COUNT);
        this.reward3_iconid = TableParserUtility.GetInt(node, (int)COLUMN.REWARD3_ICONID);

        return this;
    }
    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }

    /// <summary>
    /// Member values are column positions from QUESTID at 0 to REWARD3_ICONID at 25, 26 cells in
    /// all. Inserting or removing a member shifts every later field.
    /// </summary>
    private enum COLUMN
    {
        // 인덱스
        QUESTID = 0,
        PERIODTYPE,
        ICONID,
        QUESTTYPE,
        LOCALIZE_TITLE,
        LOCALIZE_DESCRIPTION,
        COLOR_TITLE,
        SCENENAME,
        ACTIVEDAY,
        EXCEPTION_CONDITION,
        ITEM_CONDITION,
        COUNT_CONDITION,
        CONDITION_1,
        CONDITION_2,
        REWARD1_PRODUCTTABLE_TYPE,
        REWARD1_PRODUCTTABLE_ID,
        REWARD1_COUNT,
        REWARD1_ICONID,
        REWARD2_PRODUCTTABLE_TYPE,
        REWARD2_PRODUCTTABLE_ID,
        REWARD2_COUNT,
        REWARD2_ICONID,
        REWARD3_PRODUCTTABLE_TYPE,
        REWARD3_PRODUCTTABLE_ID,
        REWARD3_COUNT,
        REWARD3_ICONID,
    }
}
