/// <summary>
/// Holds one row of three steps, each with an overall rate, an experience rate and a gold rate, all
/// read as integers. Parse(string[]) keys the row by column 0 and fills step n's three values from
/// column 1 + 3 × (n − 1) onward, so step 2 uses columns 4, 5 and 6. The XmlNode overload changes
/// nothing.
/// </summary>
public class TableDataQuestOverType : ITableData
{
    public int step1_rates;

    public int step1_exp_rates;

    public int step1_gold_rates;

    public int step2_rates;
    public int step2_exp_rates;
    public int step2_gold_rates;

    public int step3_rates;
    public int step3_exp_rates;
    public int step3_gold_rates;


    public override string reference_code { get; set; }
    public override int reference_id { get; set; }
    public override ITableData Parse(string[] node)
    {
        // Column 0 gives both reference_id and, as text, reference_code.
        this.reference_id = TableParserUtility.GetInt(node, (int)COLUMN.INDEX);
        this.reference_code = TableParserUtility.GetString(node, (int)COLUMN.INDEX);

        this.step1_rates = TableParserUtility.GetInt(node, (int)COLUMN.STEP1_RATES);
        this.step1_exp_rates = TableParserUtility.GetInt(node, (int)COLUMN.STEP1_EXP_RATES);
        this.step1_gold_rates = TableParserUtility.GetInt(node, (int)COLUMN.STEP1_GOLD_RATES);
        this.step2_rates = TableParserUtility.GetInt(node, (int)COLUMN.STEP2_RATES);
        this.step2_exp_rates = TableParserUtility.GetInt(node, (int)COLUMN.STEP2_EXP_RATES);
        this.step2_gold_rates = TableParserUtility.GetInt(node, (int)COLUMN.STEP2_GOLD_RATES);
        this.step3_rates = TableParserUtility.GetInt(node, (int)COLUMN.STEP3_RATES);
        this.step3_exp_rates = TableParserUtility.GetInt(node, (int)COLUMN.STEP3_EXP_RATES);
        this.step3_gold_rates = TableParserUtility.GetInt(node, (int)COLUMN.STEP3_GOLD_RATES);


        return this;
    }
    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }

    /// <summary>
    /// Members take positions 0 to 9 in declaration order, so reordering them changes which cell
    /// each rate reads.
    /// </summary>
    private enum COLUMN
    {
        // 인덱스
        INDEX = 0,
        STEP1_RATES,
        STEP1_EXP_RATES,
        STEP1_GOLD_RATES,

        STEP2_RATES,
        STEP2_EXP_RATES,
        STEP2_GOLD_RATES,

        STEP3_RATES,
        STEP3_EXP_RATES,
        STEP3_GOLD_RATES,
    }
}
