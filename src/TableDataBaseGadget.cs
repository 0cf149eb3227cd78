/// <summary>
/// Holds one table row with an id, a name, a prefab name and a soul_use value, filled by
/// Parse(string[]) from the cells the private COLUMN enum locates; the XML overload reads nothing.
/// </summary>
public class TableDataBaseGadget : ITableData
{
    public TableDataBaseGadget()
    {

    }
    #region ITableData implement

    override public int reference_id { get; set; }
    override public string reference_code { get; set; }
    public int id { get; set; }
    public string name_kor { get; set; }
    public string prefabname { get; set; }
    public int soul_use {get; set;}

    override public ITableData Parse(string[] node)
    {
        // Cell 0 feeds reference_id, reference_code and id alike, so all three describe the same
        // key.
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID);

        id = TableParserUtility.GetInt(node, (int)COLUMN.ID);
        name_kor = TableParserUtility.GetString(node, (int)COLUMN.NAME_KOR);
        prefabname = TableParserUtility.GetString(node, (int)COLUMN.PREFAB_NAME);
        soul_use = TableParserUtility.GetInt(node, (int)COLUMN.SOUL_USE);
        return this;
    }

    override public ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }

    #endregion ITableData implement

    private enum COLUMN
    {
        ID = 0,
        NAME_KOR,
        PREFAB_NAME,
        SOUL_USE,
    }
}
