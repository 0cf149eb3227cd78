/*
 * Parses one row of a main UI category table into position, name, icon, group, event, lock and
 * unlock fields.
 */
using System.Xml;

public class TableDataUIMainCategory : ITableData
{
    public int indexID;
    public int leftRight;
    public string name;
    public string icon_path;
    public int groupID;
    public int subID;
    public int event_delegate;
    public int locked;
    public int unlockLevel;

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public override ITableData Parse(string[] node)
    {
        // Column 0 is read three times, as reference_id, reference_code and indexID, so all three
        // describe the same row id.
        reference_id = TableParserUtility.GetInt(node, 0);
        reference_code = TableParserUtility.GetString(node, 0);
        indexID = TableParserUtility.GetInt(node, 0);
        leftRight = TableParserUtility.GetInt(node, 1);
        name = TableParserUtility.GetString(node, 2);
        icon_path = TableParserUtility.GetString(node, 3);
        groupID = TableParserUtility.GetInt(node, 4);
        subID = TableParserUtility.GetInt(node, 5);
        event_delegate = TableParserUtility.GetInt(node, 6);
        locked = TableParserUtility.GetInt(node, 7);
        // Column 8, named DESCRIPT in the COLUMN enum, is skipped, and unlockLevel comes from
        // column 9.
        unlockLevel = TableParserUtility.GetInt(node, 9);
        return this;
    }

    public override ITableData Parse(XmlNode node)
    {
        return this;
    }

    private enum COLUMN
    {
        INDEX = 0,
        LEFT_RIGHT = 1,
        NAME = 2,
        ICON_PATH = 3,
        GROUPID = 4,
        SUBID = 5,
        EVENT_DELEGATE = 6,
        LOCK = 7,
        DESCRIPT = 8,
        UNLOCK_LEVEL = 9,
    }
}
