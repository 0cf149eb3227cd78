/// <summary>
/// Holds one row of name fragments for RandomNicknameBuilder, which skips any fragment that is
/// empty or "0".
/// </summary>
public class TableDataRandomMakeNickname : ITableData
{
    public string fstName;
    public string sndName;
    public string trdName;

    public TableDataRandomMakeNickname()
    {

    }

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public override ITableData Parse(string[] node)
    {
        // Column 0 feeds both reference_code and reference_id.
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID_CODE);
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID_CODE);
        fstName = TableParserUtility.GetString(node, (int)COLUMN.FST_NAME);
        sndName = TableParserUtility.GetString(node, (int)COLUMN.SND_NAME);
        trdName = TableParserUtility.GetString(node, (int)COLUMN.TRD_NAME);

        return this;
    }

    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }

    /// <summary>
    /// Columns run consecutively from 0 to 3, and COLUMN_MAX equals the column count, 4.
    /// </summary>
    enum COLUMN
    {
        ID_CODE = 0,
        FST_NAME,
        SND_NAME,
        TRD_NAME,
        COLUMN_MAX,
    }
}
