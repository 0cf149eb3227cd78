/*
 * Parses one row of an unlock message table into a level, a localization string, and event,
 * dungeon type and quest ids. Each field comes from the column that its COLUMN enum value gives.
 */
using System.Xml;

public class TableDataUnlockMessage : ITableData
{
    public override string reference_code { get; set; }
    public override int reference_id { get; set; }
    public int level { get; set; }
    public string localize_str { get; set; }
    public int eventId { get; set; }
    public int single_dungeon_type { get; set; }
    public int questId { get; set; }

    public override ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, 0);
        reference_code = TableParserUtility.GetString(node, 0);
        level = TableParserUtility.GetInt(node, 1);
        localize_str = TableParserUtility.GetString(node, 2);
        eventId = TableParserUtility.GetInt(node, 3);
        single_dungeon_type = TableParserUtility.GetInt(node, 4);
        questId = TableParserUtility.GetInt(node, 5);
        return this;
    }

    /// <summary>
    /// Returns the instance unchanged, so XML input leaves every field at its default.
    /// </summary>
    public override ITableData Parse(XmlNode node)
    {
        return this;
    }

    private enum COLUMN
    {
        UNLOCKID = 0,
        LEVEL = 1,
        LOCALIZE_STRING = 2,
        EVENT_ID = 3,
        SINGLE_DUNGEON_TYPE = 4,
        QuestId = 5,
    }
}
