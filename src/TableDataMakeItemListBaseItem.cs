/// <summary>
/// Base-item types and ids for a recipe list. NUM fixes the array size.
/// </summary>
public class TableDataMakeItemListBaseItem : ITableData
{
    public const int NUM = 10;

    public override string reference_code { get; set; }
    
    //KEY
    public override int reference_id { get; set; }

    // reference_value
    public int[]       type = new int[NUM];
	public int[]       id = new int[NUM];

    public override ITableData Parse(string[] node)
    {
        reference_code      = TableParserUtility.GetString(node, 0);
        reference_id        = TableParserUtility.GetInt(node, 0);
        // Each pair takes two columns. With i = 2, the type is read from column 5 and the id from column
        // 6, and both are stored at array position 2.
        for (int i = 0; i < NUM; i++)
        {
            type[i] = TableParserUtility.GetInt(node, i * 2 + 1);
            id[i]   = TableParserUtility.GetInt(node, i * 2 + 2);
        }

        return this;
    }
    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }
}
