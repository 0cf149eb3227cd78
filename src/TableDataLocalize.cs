/// <summary>
///  Excel파일 :localize.xlsx
/// </summary>
public class TableDataLocalize : ITableData
{
    public override string reference_code { get; set; }

    //KEY
    public override int reference_id { get; set; }

    // reference_value
    public string text { get; set; }



    /// <summary>
    /// The numeric id comes from column 2, while the string key sits in column 0. The table can
    /// therefore be looked up by either key.
    /// </summary>
    public override ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID_NUMBER);			// 번호 문자 형식
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID_STRING);		// 번역 문자열 KEY
        text = TableParserUtility.GetString(node, (int)COLUMN.TEXT);					// 본문

        return this;
    }
    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }

    /// <summary>
    /// Excel Column Depth
    /// </summary>
    private enum COLUMN
    {
        /// <summary>
        /// The declaration order fixes the sheet order: key, then text, then number.
        /// </summary>
        ID_STRING = 0,								// 번역 문자열 KEY
        TEXT,                                       // 본문
        ID_NUMBER,                                  // 번호 문자 형식
        MAX,
    }
}
