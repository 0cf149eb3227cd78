/*
 * Parses one attack row into float fields and returns itself, addressing each cell through the
 * private COLUMN enum. Column 0 is read three times: as the text key, the numeric key and jobID.
 * jobID and reference_id come from the same GetInt call on column 0, so they hold the same value.
 */
using System.Xml;

public class TableDataSingleAtk : ITableData
{
    public override string reference_code{ get; set; }
    public override int reference_id		{ get; set; }
    
    public int jobID;
    public float atk_1;
	public float atk_2;
	public float atk_3;
	public float atk_4;
	public float chargeatk;
	public float batk_1;
	public float batk_2;
	public float batk_3;
	public float catchdam_1;
	public float catchdam_2;

    /// <summary>
    /// Positions of the row's cells. The casts in Parse turn each name into its column index, so
    /// the sheet layout is changed here instead of at every read.
    /// </summary>
    private enum COLUMN
    {
        INDEX     = 0 ,
        KORNAME   = 1 ,
        ATK_1     = 2 ,
        ATK_2     = 3 ,
        ATK_3     = 4 ,
        ATK_4     = 5 ,
        CHARGEATK = 6 ,
        BATK_1    = 7 ,
        BATK_2    = 8 ,
        BATK_3    = 9 ,
        BATK_4    = 10 ,
        CATCH_1   = 11 ,
        CATCH_2   = 12 ,
    }

    public override ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt( node, (int) COLUMN.INDEX);
        reference_code = TableParserUtility.GetString(node, (int) COLUMN.INDEX);

        jobID = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
        // GetFloat reads every value from column 2 onward, while column 0 is the only cell read
        // through GetInt.
        atk_1 = TableParserUtility.GetFloat(node, (int)COLUMN.ATK_1);
        atk_2 = TableParserUtility.GetFloat(node, (int)COLUMN.ATK_2);
        atk_3 = TableParserUtility.GetFloat(node, (int)COLUMN.ATK_3);
        atk_4 = TableParserUtility.GetFloat(node, (int)COLUMN.ATK_4);
        chargeatk = TableParserUtility.GetFloat(node, (int)COLUMN.CHARGEATK);
        batk_1 = TableParserUtility.GetFloat(node, (int)COLUMN.BATK_1);
        batk_2 = TableParserUtility.GetFloat(node, (int)COLUMN.BATK_2);
        batk_3 = TableParserUtility.GetFloat(node, (int)COLUMN.BATK_3);
        catchdam_1 = TableParserUtility.GetFloat(node, (int)COLUMN.CATCH_1);
        catchdam_2 = TableParserUtility.GetFloat(node, (int)COLUMN.CATCH_2);
        
        return this;
    }

    public override ITableData Parse(XmlNode node)
    {
        return this;
    }

}
