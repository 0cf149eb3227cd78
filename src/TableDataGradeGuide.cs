/// <summary>
/// Reads a grade guide row whose eight columns run in order: id, group, page type, two localize
/// ids, a base map object id, and a move ticket id and value.
/// </summary>
public class TableDataGradeGuide : ITableData
{
    public override int reference_id { get; set; }
    public override string reference_code { get; set; }

    public int id { get; set; }
    public int group_id { get; set; }
    public int page_type { get; set; }
    public string tab_localize_id { get; set; }
    public string desc_localize_id { get; set; }

    public int baseMapObject_id { get; set; }

    public int move_ticket_id { get; set; }
    public int move_ticket_value { get; set; }

    public override ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, 0);
        reference_code = TableParserUtility.GetString(node, 0);
        // id reads column 0 as well, so after Parse it equals reference_id.
        id = TableParserUtility.GetInt(node, 0);
        group_id = TableParserUtility.GetInt(node, 1);
        page_type = TableParserUtility.GetInt(node, 2);
        tab_localize_id = TableParserUtility.GetString(node, 3);
        desc_localize_id = TableParserUtility.GetString(node, 4);
        baseMapObject_id = TableParserUtility.GetInt(node, 5);
        move_ticket_id = TableParserUtility.GetInt(node, 6);
        move_ticket_value = TableParserUtility.GetInt(node, 7);

        return this;
    }
}
