/// <summary>
/// Holds one table row with a type, an attribute, a status id, a description and a regen time, all
/// filled by Parse(string[]) from the cells the private COLUMN enum locates. type and attribute are
/// kept as strings, and reference_id and reference_code both come from cell 0. The XML overload
/// returns the instance unchanged.
/// </summary>
public class TableDataBaseInfoWarUnit : ITableData
{
    const int max_level = 50;
    
    public TableDataBaseInfoWarUnit()
    {

    }

    #region ITableData implements
    override public string reference_code
    {
        get;
        set;
    }

    override public int reference_id
    {
        get;
        set;
    }

    public string type
    {
        get;
        set;
    }

    public string attribute
    {
        get;
        set;
    }

    public int status_id
    {
        get;
        set;
    }

    public string desc
    {
        get;
        set;
    }

    public int regen_time
    {
        get;
        set;
    }

    override public ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID);
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID);

        type = TableParserUtility.GetString(node, (int)COLUMN.TYPE);
        attribute = TableParserUtility.GetString(node, (int)COLUMN.ATTRIBUTE);
        status_id = TableParserUtility.GetInt(node, (int)COLUMN.STATUS_ID);
        desc = TableParserUtility.GetString(node, (int)COLUMN.DESC);
        regen_time = TableParserUtility.GetInt(node, (int)COLUMN.REGEN_TIME);

        return this;
    }


    override public ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }
    #endregion ITableData implements

    /// <summary>
    /// Members are cell positions counted from 0, ending with REGEN_TIME at 5.
    /// </summary>
    private enum COLUMN
    {
        ID = 0,
        TYPE,
        ATTRIBUTE,
        STATUS_ID,
        DESC,
        REGEN_TIME,
    }
}
